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
    }
}
