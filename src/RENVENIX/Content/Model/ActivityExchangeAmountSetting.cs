/*
 * Describes one cash reward of a fixed amount that belongs to an ActivityExchangeSetting through
 * activityExchangeSettingId.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 兑换码的现金券（红包）
    /// </summary>
    public class ActivityExchangeAmountSetting
    {
        public Guid id { get; set; }
        public Guid activityExchangeSettingId { get; set; }
        public decimal amount { get; set; }
        /// <summary>发到微信</summary>
        public bool isMarkWx { get; set; }
        public DateTime createTime { get; set; }
    }
}
