/*
 * Wraps the gateway's App refund call and its single-transfer call. Each raw answer is written to
 * the info log under the method's name, then handed back unchanged. Callers look in the returned
 * text to tell success from failure.
 */
using PayGateway;

namespace RENVENIX.Common.AliPay.app
{
    /// <summary>
    /// 支付宝 App 支付接口
    /// </summary>
    public class AliAppApiPlay
    {
        /// <summary>
        /// 退款：返回支付宝的应答（成功时含 "Success"）
        /// </summary>
        public static string Refund(string outRequestNo, string tradeNo, string amount)
        {
            string result = AlipayGateway.Refund(outRequestNo, tradeNo, amount);
            WxPayAPI.Log.Info("AliAppApiPlay.Refund", result);
            return result;
        }

        /// <summary>
        /// 单笔转账到支付宝账户：返回支付宝的应答（成功时含 "Success"）
        /// </summary>
        public static string Transfer(string outBizNo, string payeeAccount, string payeeName, string amount)
        {
            string result = AlipayGateway.Transfer(outBizNo, payeeAccount, payeeName, amount);
            WxPayAPI.Log.Info("AliAppApiPlay.Transfer", result);
            return result;
        }
    }
}
