/*
 * Deletes city moving-vehicle price rows by id and returns the result of the base Remove.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 城市搬家用车价格
    /// </summary>
    public class CityCarPriceService : ServiceBase<CityCarPrice>
    {
        public bool Delete(string id)
        {
            return Remove(id);
        }
    }
}
