/*
 * Fetches a C_CarType row by its id through the base service.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class CarTypeService : ServiceBase<C_CarType>
    {
        public C_CarType GetCarType(string id)
        {
            return GetModel(id);
        }
    }
}
