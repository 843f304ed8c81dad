/*
 * Finds the image details row linked to a car by carId, taking the first match.
 */
using RENVENIX.Content.Model.Ext.CarManageMent;

namespace RENVENIX.Content.Service
{
    public class CarImageDetailService : ServiceBase<C_CarImageDetail>
    {
        public C_CarImageDetail GetModelByCarId(string carId)
        {
            return FirstOrDefault("select * from C_CarImageDetail where carId=@0", carId);
        }
    }
}
