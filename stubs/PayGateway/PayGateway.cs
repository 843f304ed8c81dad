// Stand-in for the payment platforms other than WeChat Pay (Alipay, Baidu mini program pay, Douyin pay),
// which are not reachable here, and whose notification signatures need the platforms' RSA keys.
// - A notification is verified by an MD5 signature instead: the parameters sorted by name (empty ones and
//   sign, sign_type, rsaSign left out), joined as k=v&..., then "&key=" and the platform's local key
//   (appSettings AlipayKey, BaiduPayKey), lower-case hex. Anything not signed so is not verified.
// - Refunds and transfers are granted only when the platform's merchant key is set (appSettings AlipayKey,
//   DouyinPayKey: empty in the shipped settings, set only by the tests); otherwise answered refused, in the
//   platform's own answer format.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace PayGateway
{
    public static class LocalSign
    {
        public static string Sign(IDictionary<string, string> parameters, string key)
        {
            string text = string.Join("&", parameters.Where(p => !string.IsNullOrEmpty(p.Value) && p.Key != "sign" && p.Key != "sign_type" && p.Key != "rsaSign")
                .OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value)) + "&key=" + key;
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
            }
        }

        public static bool HasKey(string keySetting)
        {
            return !string.IsNullOrEmpty(ConfigurationManager.AppSettings[keySetting]);
        }

        /// <summary>
        /// sign was made with the key of appSetting keySetting (never when that key is empty)
        /// </summary>
        public static bool Check(IDictionary<string, string> parameters, string sign, string keySetting)
        {
            string key = ConfigurationManager.AppSettings[keySetting];
            return !string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(sign) && Sign(parameters, key).Equals(sign, StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class AlipayGateway
    {
        public static bool Verify(IDictionary<string, string> parameters, string sign)
        {
            return LocalSign.Check(parameters, sign, "AlipayKey");
        }

        /// <summary>
        /// alipay.trade.refund: granted only with the merchant key
        /// </summary>
        public static string Refund(string outRequestNo, string tradeNo, string amount)
        {
            if (LocalSign.HasKey("AlipayKey"))
            {
                return JsonConvert.SerializeObject(new { alipay_trade_refund_response = new { code = "10000", msg = "Success", trade_no = tradeNo, out_request_no = outRequestNo, refund_fee = amount } });
            }
            return JsonConvert.SerializeObject(new
            {
                alipay_trade_refund_response = new { code = "40004", msg = "Business Failed", sub_code = "ACQ.TRADE_NOT_ALLOW_REFUND", sub_msg = "本地环境不办理退款", trade_no = tradeNo, out_request_no = outRequestNo, refund_amount = amount }
            });
        }

        /// <summary>
        /// alipay.fund.trans.uni.transfer: granted only with the merchant key
        /// </summary>
        public static string Transfer(string outBizNo, string payeeAccount, string payeeName, string amount)
        {
            if (LocalSign.HasKey("AlipayKey"))
            {
                return JsonConvert.SerializeObject(new { alipay_fund_trans_uni_transfer_response = new { code = "10000", msg = "Success", out_biz_no = outBizNo, status = "SUCCESS" } });
            }
            return JsonConvert.SerializeObject(new
            {
                alipay_fund_trans_uni_transfer_response = new { code = "40004", msg = "Business Failed", sub_code = "PAYER_BALANCE_NOT_ENOUGH", sub_msg = "本地环境不办理转账", out_biz_no = outBizNo, trans_amount = amount }
            });
        }
    }

    public static class BaiduPayGateway
    {
        public static bool Verify(IDictionary<string, string> parameters, string rsaSign)
        {
            return LocalSign.Check(parameters, rsaSign, "BaiduPayKey");
        }
    }

    public static class DouyinPayGateway
    {
        /// <summary>
        /// create_refund: granted (err_no 0) only with the merchant key, else refused
        /// </summary>
        public static string CreateRefund(string outOrderNo, string outRefundNo, int refundAmount, string reason, string notifyUrl)
        {
            if (LocalSign.HasKey("DouyinPayKey"))
            {
                return JsonConvert.SerializeObject(new { err_no = 0, err_tips = "", refund_no = outRefundNo });
            }
            return JsonConvert.SerializeObject(new { err_no = 2008, err_tips = "本地环境不办理退款", out_order_no = outOrderNo, out_refund_no = outRefundNo, refund_amount = refundAmount });
        }
    }
}
