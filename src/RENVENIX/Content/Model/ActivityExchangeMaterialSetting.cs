/*
 * Describes one physical prize of a redeem-code activity, linked by activityExchangeSettingId.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 兑换码的实物：按间隔天数或最多兑换次数限制
    /// </summary>
    public class ActivityExchangeMaterialSetting
    {
        public Guid id { get; set; }
        public Guid activityExchangeSettingId { get; set; }
        public string name { get; set; }
        /// <summary>份数</summary>
        public int count { get; set; }
        public int intervalDays { get; set; }
        /// <summary>
        /// Together with intervalDays this holds the redemption limits the class summary names,
        /// while count is the number of units given.
        /// </summary>
        public int maxCount { get; set; }
        public DateTime createTime { get; set; }
    }
}
