/*
 * Looks up, lists and deletes driver validation settings, and picks the newest setting whose
 * comma-separated areaId list (and, in the second overload, carTypeId list) contains a given city
 * or car type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverValidateSettingService : ServiceBase<DriverValidateSetting>
    {
        public IEnumerable<DriverValidateSetting> getDriverValidateSetttingList(Guid id)
        {
            return Fetch("select * from [DriverValidateSetting] where id=@0", id);
        }

        public int DeleteById(Guid id)
        {
            return Execute("delete from [DriverValidateSetting] where id=@0", id);
        }

        /// <summary>
        /// 含该城市编号的最新设置
        /// </summary>
        public DriverValidateSetting getModel(string cityId)
        {
            // Both sides are wrapped in commas so that only whole entries match. For example,
            // areaId "11,12,13" becomes ",11,12,13," and contains ",12,", while city "1" would
            // need ",1," and does not match. When several settings match, the latest createTime
            // wins; when none match, the result is null.
            return FirstOrDefault("select * from [DriverValidateSetting] where concat(',', areaId, ',') like @0 order by createTime desc limit 1", "%," + cityId + ",%");
        }

        /// <summary>
        /// 同时含该城市编号和车型 id 的最新设置
        /// </summary>
        public DriverValidateSetting getModel(string cityId, string carTypeId)
        {
            return FirstOrDefault("select * from [DriverValidateSetting] where concat(',', areaId, ',') like @0 and concat(',', carTypeId, ',') like @1 order by createTime desc limit 1",
                "%," + cityId + ",%", "%," + carTypeId + ",%");
        }
    }
}
