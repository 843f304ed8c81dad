/*
 * Finds which vehicle types are open in a city. One query joins the settings to the type
 * dictionary and to Area by city code. The other reuses AreaSettingsService rows and reshapes them
 * into CarAreaSetting objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 车型开通地区
    /// </summary>
    public class CarAreaSettingService : ServiceBase<CarAreaSetting>
    {
        /// <summary>
        /// 城市（Area.id）里开通的同名车型的设置
        /// </summary>
        public CarAreaSetting GetModelByAreaIdAndName(Guid areaId, string name)
        {
            // The areaId argument is Area.id, which is mapped to a city code through Area.cityId
            // because that code is what CarAreaSetting.areaId stores.
            return FirstOrDefault("select s.* from [CarAreaSetting] s join [CarTypeDictionary] t on s.carTypeId=t.id join [Area] a on s.areaId=a.cityId where a.id=@0 and t.name=@1", areaId, name);
        }

        /// <summary>
        /// 城市（编码）设置里在该端展示的车型（location：1 C端，2 B端；3 两端都算），
        /// enabledOnly 时只取启用的，按排序号，带车型资料
        /// </summary>
        public List<CarAreaSetting> GetAreaByAreaId(string areaId, int location, bool enabledOnly)
        {
            // Filtering happens in memory. Location 3 passes for either side, so location 1 keeps
            // rows with location 1 or 3. When enabledOnly is false, the status check is skipped.
            return new AreaSettingsService().GetAreaSettingsInfo(areaId)
                .Where(s => (s.location == location || s.location == 3) && (!enabledOnly || s.status == 1))
                .Select(s => new CarAreaSetting { id = s.id, areaId = s.areaId, carTypeId = s.areaSettingsCarTypeId, sortId = s.sortId, status = s.status, insertTime = s.insertTime, carTypeData = s.carTypeData })
                .ToList();
        }
    }
}
