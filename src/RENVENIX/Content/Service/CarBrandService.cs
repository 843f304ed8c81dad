/*
 * Fetches a C_CarBrand row by its id through the base service.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class CarBrandService : ServiceBase<C_CarBrand>
    {
        public C_CarBrand GetCarBrand(string id)
        {
            return GetModel(id);
        }
    }
}
