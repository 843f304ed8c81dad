/*
 * Requests a Douyin mini program refund, logs the raw answer and reads err_no and err_tips from
 * it. An answer that is not JSON, or that lacks err_no, makes the method throw.
 */
using Newtonsoft.Json.Linq;
using PayGateway;

namespace RENVENIX.Common.Qusay
{
    /// <summary>
    /// 抖音小程序支付
    /// </summary>
    public class DyHelper
    {
        public class RefundResult
        {
            public bool state { get; set; }
            public string msg { get; set; }
        }

        /// <summary>
        /// 退款（金额单位：分）；state 为退款申请是否被受理
        /// </summary>
        public RefundResult ReFund(string transactionNo, string outOrderNo, int amount, string reason, string orderNo, string notifyUrl)
        {
            // The refund number is orderNo and transactionNo joined by an underscore, so "A1" and
            // "T9" give "A1_T9".
            string answer = DouyinPayGateway.CreateRefund(outOrderNo, orderNo + "_" + transactionNo, amount, reason, notifyUrl);
            WxPayAPI.Log.Info("DyHelper.ReFund", answer);
            var json = JObject.Parse(answer);
            return new RefundResult { state = (int)json["err_no"] == 0, msg = (string)json["err_tips"] };
        }
    }
}
