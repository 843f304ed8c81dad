/*
 * The estimate stored for an order through orderNo: distance, amount, minutes, a content string
 * and the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 下单时的费用预估
    /// </summary>
    public class OrderEstimate
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public decimal estimateDistance { get; set; }
        public decimal estimateAmount { get; set; }
        /// <summary>
        /// estimateMinutes is a whole number, while the distance and amount are decimals.
        /// </summary>
        public int estimateMinutes { get; set; }
        public string content { get; set; }
        public DateTime createTime { get; set; }
    }
}
