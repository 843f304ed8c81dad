/*
 * Defines one discount coupon inside a gift package, tied to the package by
 * ActivityGiftPackageSettingId and limited to one car type.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 优惠礼包的折扣券：限车型、限期，最多优惠 maxDiscountAmount
    /// </summary>
    public class ActivityDiscuntSetting
    {
        public Guid id { get; set; }
        public Guid ActivityGiftPackageSettingId { get; set; }
        /// <summary>车型 CarTypeDictionary.id</summary>
        public Guid cartype { get; set; }
        /// <summary>折扣，如 8.5</summary>
        public decimal discount { get; set; }
        public decimal maxDiscountAmount { get; set; }
        /// <summary>
        /// Both bounds are nullable, so a coupon can be stored without a start or an end time.
        /// </summary>
        public DateTime? startTime { get; set; }
        public DateTime? endTime { get; set; }
        public DateTime updateTime { get; set; }
    }
}
