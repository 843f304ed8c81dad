using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 货主充值金额档位
    /// </summary>
    public class UserShipperChargeAmountService : ServiceBase<UserShipperChargeAmount>
    {
    }
}
