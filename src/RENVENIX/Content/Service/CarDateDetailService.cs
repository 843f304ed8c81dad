/*
 * Finds the date details row linked to a car by carId, taking the first match.
 */
using RENVENIX.Content.Model.Ext.CarManageMent;

namespace RENVENIX.Content.Service
{
    public class CarDateDetailService : ServiceBase<C_CarDateDetail>
    {
        public C_CarDateDetail GetModelByCarId(string carId)
        {
            return FirstOrDefault("select * from C_CarDateDetail where carId=@0", carId);
        }
    }
}
