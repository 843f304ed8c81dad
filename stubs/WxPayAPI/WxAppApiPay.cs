// Stand-in for WeChat Pay's SDK (WxPayAPI, not served here): the refund call of the app payments.
// Refunds and transfers are granted only when the merchant key (appSetting WxPayKey) is set: it is empty in the
// shipped settings and set only by the tests; otherwise they are answered refused (result_code FAIL). Each is logged.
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
            if (!string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["WxPayKey"]))
            {
                Log.Info("WxAppApiPay", "refund granted: " + outTradeNo + " " + outRefundNo + " " + refundFee);
                return new SortedDictionary<string, object> { { "return_code", "SUCCESS" }, { "result_code", "SUCCESS" }, { "out_refund_no", outRefundNo }, { "refund_fee", refundFee } };
            }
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
            if (!string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["WxPayKey"]))
            {
                Log.Info("WxAppApiPay", "transfer granted: " + partnerTradeNo + " " + amount);
                return "SUCCESS";
            }
            Log.Info("WxAppApiPay", "transfer refused: " + partnerTradeNo + " " + amount);
            return "FAIL: 本地环境不办理转账";
        }
    }
}
