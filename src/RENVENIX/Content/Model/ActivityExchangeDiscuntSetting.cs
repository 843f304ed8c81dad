/*
 * Holds a discount coupon of a redeem-code activity with the same car type, rate, cap and optional
 * window as the gift-package coupon, plus intervalDays; it links to its activity through
 * activityExchangeSettingId.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 兑换码的折扣券
    /// </summary>
    public class ActivityExchangeDiscuntSetting
    {
        public Guid id { get; set; }
        public Guid activityExchangeSettingId { get; set; }
        /// <summary>车型 CarTypeDictionary.id</summary>
        public Guid cartype { get; set; }
        public decimal discount { get; set; }
        public decimal maxDiscountAmount { get; set; }
        public DateTime? startTime { get; set; }
        public DateTime? endTime { get; set; }
        public int intervalDays { get; set; }
        public DateTime updateTime { get; set; }
    }
}
