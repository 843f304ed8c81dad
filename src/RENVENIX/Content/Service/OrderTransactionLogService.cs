/*
 * Looks up payment logs by merchant number or by business order number, newest first, and records
 * the channel's transaction number from payment callbacks.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderTransactionLogService : ServiceBase<OrderTransactionLog>
    {
        /// <summary>
        /// 按商户单号（发给支付渠道的单号）取流水
        /// </summary>
        public OrderTransactionLog GetTransaction(string transactionNo)
        {
            return FirstOrDefault("select * from OrderTransactionLog where transactionNo=@0 order by insertTime desc", transactionNo);
        }

        /// <summary>
        /// 按业务单号取最新流水
        /// </summary>
        public OrderTransactionLog GetTransactionByOrderNo(string orderNo)
        {
            return FirstOrDefault("select * from OrderTransactionLog where orderNo=@0 order by insertTime desc", orderNo);
        }

        /// <summary>
        /// 支付回调把渠道交易号 outNo 记到商户单号 transactionNo（末尾逗号不计）的流水上；已记过这一交易号（重复的通知）或无此流水返回 false
        /// </summary>
        public bool RecordOutNo(string transactionNo, string outNo)
        {
            // Both sides are trimmed of trailing commas before they are compared. The coalesce
            // test makes a repeated callback with the same outNo update no row, so the method
            // returns false.
            return Execute("update OrderTransactionLog set outno=@1 where trim(trailing ',' from transactionNo)=trim(trailing ',' from @0) and coalesce(outno,'')<>@1", transactionNo, outNo) > 0;
        }
    }
}
