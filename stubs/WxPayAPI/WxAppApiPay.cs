// Stand-in for WeChat Pay's SDK (WxPayAPI, not served here): the refund call of the app payments.
// No refund can be made here: every refund is answered refused (result_code FAIL) and logged.
using System.Collections.Generic;

namespace WxPayAPI
{
    public class WxAppApiPay
    {
        /// <summary>
        /// 申请退款：返回微信的应答参数（result_code、err_code_des...）
        /// </summary>
        public static SortedDictionary<string, object> WxRefund(string transactionId, string outTradeNo, string outRefundNo, string totalFee, decimal refundFee, WxPayConfig config)
        {
            Log.Info("WxAppApiPay", "refund refused: " + outTradeNo + " " + outRefundNo + " " + refundFee);
            return new SortedDictionary<string, object>
            {
                { "return_code", "SUCCESS" },
                { "result_code", "FAIL" },
                { "err_code", "NOTENOUGH" },
                { "err_code_des", "退款被拒绝：本地环境不办理退款" },
                { "out_refund_no", outRefundNo }
            };
        }

        /// <summary>
        /// 企业付款到零钱：返回微信的应答文本
        /// </summary>
        public static string WxTransfer(string partnerTradeNo, string openId, string realName, string amount)
        {
            Log.Info("WxAppApiPay", "transfer refused: " + partnerTradeNo + " " + amount);
            return "FAIL: 本地环境不办理转账";
        }
    }
}
