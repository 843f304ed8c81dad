/*
 * Defines a discount-coupon prize of a sweepstakes, with the same car type, rate, cap and optional
 * validity window as the gift-package discount coupon, plus a count.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 扫码抽奖的折扣券奖项
    /// </summary>
    public class ActivitySweepstakesDiscuntSetting
    {
        public Guid id { get; set; }
        public Guid ActivitySweepstakesSettingId { get; set; }
        /// <summary>车型 CarTypeDictionary.id</summary>
        public Guid cartype { get; set; }
        public decimal discount { get; set; }
        public decimal maxDiscountAmount { get; set; }
        public DateTime? startTime { get; set; }
        public DateTime? endTime { get; set; }
        public int count { get; set; }
        public DateTime updateTime { get; set; }
    }
}
