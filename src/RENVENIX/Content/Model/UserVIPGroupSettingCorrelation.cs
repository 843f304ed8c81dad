/*
 * Each row joins one membership package to a city code, a car type Guid and one privilege item
 * Guid, with a remark.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机会员套餐适用的城市、车型与特权
    /// </summary>
    public class UserVIPGroupSettingCorrelation
    {
        public Guid id { get; set; }
        public Guid userVIPGroupSettingId { get; set; }
        public string areaId { get; set; }
        public Guid carTypeId { get; set; }
        public Guid userVIPItemSettingId { get; set; }
        public string remorks { get; set; }
    }
}
