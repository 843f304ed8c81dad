namespace RENVENIX.Common.Enum
{
    /// <summary>
    /// 订单推送方式
    /// </summary>
    public enum PushType
    {
        拼车推送 = 1
    }
}
