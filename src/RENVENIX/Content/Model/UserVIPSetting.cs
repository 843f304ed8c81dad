/*
 * Gives one privilege item its amount and status for a given city code and car type Guid.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 会员特权项在某城市、车型的价格与状态
    /// </summary>
    public class UserVIPSetting
    {
        public Guid id { get; set; }
        public Guid userVIPSettingItemId { get; set; }
        public string areaId { get; set; }
        public Guid carTypeId { get; set; }
        public decimal amount { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
