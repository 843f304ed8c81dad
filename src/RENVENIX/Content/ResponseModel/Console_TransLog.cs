/*
 * One payment record row for the console: ids and times as text, the amount as a decimal, the
 * status as an int code, and a refund flag.
 */
namespace RENVENIX.Content.ResponseModel
{
    /// <summary>
    /// 后台支付流水行
    /// </summary>
    public class Console_TransLog
    {
        public string id { get; set; }
        public string orderNo { get; set; }
        public string transactionNo { get; set; }
        public decimal payAmount { get; set; }
        public int status { get; set; }
        public bool isRefund { get; set; }
        public string insertTime { get; set; }
        public string refundTime { get; set; }
    }
}
