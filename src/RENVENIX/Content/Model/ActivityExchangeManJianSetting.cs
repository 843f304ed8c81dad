/*
 * Holds a spend-threshold coupon of a redeem-code activity: reaching totalAmount earns
 * discountAmount off, as in ActivityManJianSetting, with an added intervalDays.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 兑换码的满减券
    /// </summary>
    public class ActivityExchangeManJianSetting
    {
        public Guid id { get; set; }
        public Guid activityExchangeSettingId { get; set; }
        public decimal totalAmount { get; set; }
        public decimal discountAmount { get; set; }
        public int intervalDays { get; set; }
        public DateTime updateTime { get; set; }
    }
}
