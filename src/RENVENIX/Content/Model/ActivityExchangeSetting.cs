/*
 * Defines a redeem-code activity; its cash, discount, spend-threshold and material reward rows
 * refer back to its id through activityExchangeSettingId, and redemptions are logged in
 * ActivityExchangeRecordLog.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 兑换码活动
    /// </summary>
    public class ActivityExchangeSetting
    {
        public Guid id { get; set; }
        public string code { get; set; }
        public string link { get; set; }
        /// <summary>兑换后有效天数</summary>
        public int intervalDays { get; set; }
        /// <summary>1 启用，0 停用</summary>
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
