/*
 * Holds one reward payout for an order number: the amount and when it was recorded.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 按订单发放奖励金的记录
    /// </summary>
    public class SendMoneyLog
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public decimal amount { get; set; }
        public DateTime createTime { get; set; }
    }
}
