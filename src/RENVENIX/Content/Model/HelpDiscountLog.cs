/*
 * Logs one assisted coupon grant: the user, the helping user, the coupon id, the amount, a getType
 * code and the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 助力领券记录
    /// </summary>
    public class HelpDiscountLog
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public Guid helpUserId { get; set; }
        public Guid discountId { get; set; }
        /// <summary>
        /// amount is kept on the log row, not read from the coupon.
        /// </summary>
        public decimal amount { get; set; }
        public int getType { get; set; }
        public DateTime createTime { get; set; }
    }
}
