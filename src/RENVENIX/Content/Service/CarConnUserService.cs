/*
 * Finds the contact row linked to a car by carId, taking the first match.
 */
using RENVENIX.Content.Model.Ext.CarManageMent;

namespace RENVENIX.Content.Service
{
    public class CarConnUserService : ServiceBase<C_CarConnUser>
    {
        public C_CarConnUser GetModelByCarId(string carId)
        {
            return FirstOrDefault("select * from C_CarConnUser where carId=@0", carId);
        }
    }
}
