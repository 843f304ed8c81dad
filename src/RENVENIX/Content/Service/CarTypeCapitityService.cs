using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 车型载重容量说明
    /// </summary>
    public class CarTypeCapitityService : ServiceBase<CarTypeCapitity>
    {
    }
}
