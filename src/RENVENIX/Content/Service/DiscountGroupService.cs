using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 优惠券组合
    /// </summary>
    public class DiscountGroupService : ServiceBase<DiscountGroup>
    {
    }
}
