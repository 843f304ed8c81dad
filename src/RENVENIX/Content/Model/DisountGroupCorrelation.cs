/*
 * Each row puts one Discount into one DiscountGroup by matching groupId and discountId to their
 * ids.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 优惠券组合包含的优惠券
    /// </summary>
    public class DisountGroupCorrelation
    {
        public Guid id { get; set; }
        public Guid groupId { get; set; }
        public Guid discountId { get; set; }
    }
}
