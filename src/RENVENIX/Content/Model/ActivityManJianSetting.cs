/*
 * Holds one spend-threshold coupon of a gift package; for example totalAmount 100 and
 * discountAmount 10 means 10 off once an order reaches 100.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 优惠礼包的满减券：满 totalAmount 减 discountAmount
    /// </summary>
    public class ActivityManJianSetting
    {
        public Guid id { get; set; }
        public Guid ActivityGiftPackageSettingId { get; set; }
        public decimal totalAmount { get; set; }
        public decimal discountAmount { get; set; }
        public DateTime updateTime { get; set; }
    }
}
