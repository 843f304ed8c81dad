/*
 * Holds one coupon a user received: the amount, how it was obtained, its use status, the city, and
 * its creation, use and expiry times. The User and Discount objects sit alongside these columns.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用户领到的优惠券；status 0 未使用、1 已使用
    /// </summary>
    public class UserDiscount
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public Guid discountId { get; set; }
        public decimal amount { get; set; }
        public int getType { get; set; }
        public int status { get; set; }
        public string city { get; set; }
        public DateTime createTime { get; set; }
        /// <summary>
        /// Nullable, so an unused coupon can carry no use date, while timeOutDate cannot be null.
        /// </summary>
        public DateTime? useDate { get; set; }
        public DateTime timeOutDate { get; set; }
        /// <summary>
        /// 领券的货主（列表查询时填入）
        /// </summary>
        public UserShipper User { get; set; }
        /// <summary>
        /// 所属优惠券（列表查询时填入）
        /// </summary>
        public Discount Discount { get; set; }
    }
}
