/*
 * Describes a named bundle of coupons for some areas; its members are listed in
 * DisountGroupCorrelation rows whose groupId matches this id.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 优惠券组合
    /// </summary>
    public class DiscountGroup
    {
        public Guid id { get; set; }
        public string describe { get; set; }
        public string areas { get; set; }
        public string picture { get; set; }
        public DateTime createTime { get; set; }
    }
}
