/*
 * Checks whether an asynchronous Alipay notification is genuine. It does this by passing the
 * sorted parameters and their signature to the gateway's verify call.
 */
using System.Collections.Generic;
using PayGateway;

namespace RENVENIX.Common.AliPay
{
    /// <summary>
    /// 支付宝异步通知
    /// </summary>
    public class Notify
    {
        /// <summary>
        /// 通知是否来自支付宝：校验参数签名
        /// </summary>
        public bool Verify(SortedDictionary<string, string> inputPara, string notifyId, string sign)
        {
            return AlipayGateway.Verify(inputPara, sign);
        }
    }
}
