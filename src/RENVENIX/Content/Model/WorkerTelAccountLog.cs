/*
 * One paid purchase of a contact number by a worker, with the order number, the trade and transfer
 * numbers, the payment channel, the amount and the status.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人购买联系电话的付费记录；type 1 微信、2 支付宝、3 余额；status 1 已支付
    /// </summary>
    public class WorkerTelAccountLog
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string orderNo { get; set; }
        public string tradeNo { get; set; }
        public string outTransNo { get; set; }
        /// <summary>
        /// type holds the payment channel code listed on the class.
        /// </summary>
        public int type { get; set; }
        public decimal amount { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
