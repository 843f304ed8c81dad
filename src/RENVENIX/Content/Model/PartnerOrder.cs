/*
 * Ties an order, found by orderNo, to the partner who referred it and the user who placed it, with
 * a phone number, amount, brokerage and status.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 合伙人推荐订单：partnerId 推荐的合伙人，userId 下单人；status 1 已完成
    /// </summary>
    public class PartnerOrder
    {
        public Guid id { get; set; }
        public string partnerId { get; set; }
        public string userId { get; set; }
        public string tel { get; set; }
        public string orderNo { get; set; }
        public decimal amount { get; set; }
        /// <summary>
        /// brokerage is its own decimal, not worked out from amount in this class.
        /// </summary>
        public decimal brokerage { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
