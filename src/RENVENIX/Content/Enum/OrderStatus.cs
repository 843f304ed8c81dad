namespace RENVENIX.Content.Enum
{
    /// <summary>
    /// 拼车（车队）订单状态（旧编号：2-7 进行中，7 支付完成，8 订单完成）
    /// </summary>
    public enum OrderStatus
    {
        未处理 = 0,
        已确认 = 5,
        等待支付 = 6,
        订单完成 = 8
    }
}
