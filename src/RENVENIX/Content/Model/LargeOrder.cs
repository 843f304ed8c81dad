namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 大件运输订单（字段同订单）
    /// </summary>
    public class LargeOrder : Order
    {
    }
}
