namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单类型（order.OrderTypes）：1 搬家（司机搬运），2 货运，3 工人
    /// </summary>
    public enum OrderTypes
    {
        搬运订单 = 1
    }

    /// <summary>
    /// 订单支付方式（order.payType）
    /// </summary>
    public enum eOrderPayType
    {
        微信支付 = 1,
        支付宝支付 = 2
    }

    /// <summary>
    /// 是否拼车（车队）订单（order.isCarGroupOrder）
    /// </summary>
    public enum CarGroupOrderEnum
    {
        拼车订单 = 1
    }
}
