namespace RENVENIX.Content.Enum
{
    /// <summary>
    /// 订单取消状态
    /// </summary>
    public enum OrderCancelStatus
    {
        未取消 = 0
    }
}
