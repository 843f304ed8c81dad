/*
 * Decides whether a Baidu mini program payment callback is genuine. It hands the sorted parameters
 * and the RSA signature to the Baidu gateway's verify call.
 */
using System.Collections.Generic;
using PayGateway;

namespace RENVENIX.Common.BaiduMiniProgram
{
    /// <summary>
    /// 百度小程序支付回调
    /// </summary>
    public class BaiduMiniProgramPayHelper
    {
        /// <summary>
        /// 回调是否来自百度收银台：校验参数签名
        /// </summary>
        public bool verify(SortedDictionary<string, string> parameters, string rsaSign)
        {
            return BaiduPayGateway.Verify(parameters, rsaSign);
        }
    }
}
