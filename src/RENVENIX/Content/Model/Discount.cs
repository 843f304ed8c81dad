/*
 * Describes one coupon kind: its face amount, the minimum order amount, issue totals and taken
 * counts, the areas it covers and whether it is enabled.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 优惠券；getType 1 广告、2 分享、3 发放、8 购买（福利券）、9 兑换
    /// </summary>
    public class Discount
    {
        public Guid id { get; set; }
        public int no { get; set; }
        public string describe { get; set; }
        public int getType { get; set; }
        public int orderTypes { get; set; }
        public int maxGet { get; set; }
        public decimal amount { get; set; }
        public int totalCount { get; set; }
        public int getCount { get; set; }
        public int levelCount { get; set; }
        public decimal minAmount { get; set; }
        public bool enabled { get; set; }
        /// <summary>
        /// timeOutDay, maxGet and levelCount are plain ints with no bounds set here, so zero or
        /// negative values pass through unchecked.
        /// </summary>
        public int timeOutDay { get; set; }
        public string areas { get; set; }
        public string picture { get; set; }
        public bool isGroup { get; set; }
        public DateTime createTime { get; set; }
    }
}
