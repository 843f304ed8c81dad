/*
 * One payment record: the order, the merchant number sent to the channel and the channel's own
 * number, status, amount, flag, payer type ids, order type, size, and refund state and time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 支付流水：transactionNo 为发给支付渠道的商户单号，status 1 已支付
    /// </summary>
    public class OrderTransactionLog
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public string transactionNo { get; set; }
        /// <summary>
        /// 渠道交易号
        /// </summary>
        public string outno { get; set; }
        public int status { get; set; }
        /// <summary>
        /// payAmount is nullable, so a record can exist with no amount set.
        /// </summary>
        public decimal? payAmount { get; set; }
        public string flag { get; set; }
        /// <summary>
        /// cartypeIds is a string, and WorkClothesOrder.UserType takes its values from it.
        /// </summary>
        public string cartypeIds { get; set; }
        public int ordertypes { get; set; }
        public string sku { get; set; }
        public bool isRefund { get; set; }
        /// <summary>
        /// isRefund and refundTime are separate fields, so refundTime stays null until it is set.
        /// </summary>
        public DateTime? refundTime { get; set; }
        public DateTime insertTime { get; set; }
    }
}
