namespace RENVENIX.Content.Enum
{
    /// <summary>
    /// 拼车（车队）订单状态
    /// </summary>
    public enum OrderStatus
    {
        未处理 = 0,
        已确认 = 4,
        等待支付 = 5,
        订单完成 = 7
    }
}
