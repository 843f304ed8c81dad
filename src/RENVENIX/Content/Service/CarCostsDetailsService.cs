/*
 * Finds the cost details row linked to a car by carId, taking the first match.
 */
using RENVENIX.Content.Model.Ext.CarManageMent;

namespace RENVENIX.Content.Service
{
    public class CarCostsDetailsService : ServiceBase<C_CarCostsDetails>
    {
        public C_CarCostsDetails GetModelByCarId(string carId)
        {
            return FirstOrDefault("select * from C_CarCostsDetails where carId=@0", carId);
        }
    }
}
