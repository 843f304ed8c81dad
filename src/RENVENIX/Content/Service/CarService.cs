using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 特殊车辆
    /// </summary>
    public class CarService : ServiceBase<Car>
    {
    }
}
