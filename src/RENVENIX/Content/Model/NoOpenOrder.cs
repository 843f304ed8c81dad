namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 未开通城市的下单记录（字段同订单）
    /// </summary>
    public class NoOpenOrder : Order
    {
    }
}
