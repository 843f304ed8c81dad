/*
 * Finds the insurance record linked to a car by carId, taking the first match.
 */
using RENVENIX.Content.Model.Ext.CarManageMent;

namespace RENVENIX.Content.Service
{
    public class CarInsuranceRecordService : ServiceBase<C_CarInsuranceRecord>
    {
        public C_CarInsuranceRecord GetModelByCarId(string carId)
        {
            return FirstOrDefault("select * from C_CarInsuranceRecord where carId=@0", carId);
        }
    }
}
