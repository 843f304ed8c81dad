/*
 * Reads car records, and saves a car together with its five dependent records in one call.
 */
using RENVENIX.Content.Model.Ext.CarManageMent;

namespace RENVENIX.Content.Service
{
    public class CarInfoService : ServiceBase<C_CarInfo>
    {
        /// <summary>
        /// 车辆档案（id 为档案 id）
        /// </summary>
        public C_CarInfo GetUserByUserId(string id)
        {
            return GetModel(id);
        }

        /// <summary>
        /// 保存车辆档案及其联系人、费用、出险记录、图片与日期（有 id 的更新，没有的新增）
        /// </summary>
        public void AddCarInfo(C_CarInfo carInfo, C_CarConnUser connUser, C_CarCostsDetails costs, C_CarInsuranceRecord insurance, C_CarImageDetail image, C_CarDateDetail date)
        {
            Save(carInfo);
            // The car is saved first so that its id can be copied as carId into all five
            // dependents. If any dependent argument is null, this line throws after the car has
            // already been saved.
            connUser.carId = costs.carId = insurance.carId = image.carId = date.carId = carInfo.id;
            new CarConnUserService().Save(connUser);
            new CarCostsDetailsService().Save(costs);
            new CarInsuranceRecordService().Save(insurance);
            new CarImageDetailService().Save(image);
            new CarDateDetailService().Save(date);
        }
    }
}
