/*
 * Exposes appSettings values as static read-only properties. Each getter reads the setting on
 * every access, and a missing key gives null.
 */
using System.Configuration;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 站点配置：取自 web.config 的 appSettings
    /// </summary>
    public static class ConfigService
    {
        /// <summary>
        /// 开发环境：验证码不校验、对象存储用测试空间
        /// </summary>
        public static bool IsDev
        {
            // This is an exact, case-sensitive match: a missing key, "True" or "1" all give false.
            get { return ConfigurationManager.AppSettings["IsDev"] == "true"; }
        }

        public static string WorkerWxPay_APPID { get { return ConfigurationManager.AppSettings["WorkerWxPay_APPID"]; } }
        public static string WorkerWxPay_MchId { get { return ConfigurationManager.AppSettings["WorkerWxPay_MchId"]; } }
        public static string WorkerWxPay_AppSecret { get { return ConfigurationManager.AppSettings["WorkerWxPay_AppSecret"]; } }
        public static string WxWorkerCertPath { get { return ConfigurationManager.AppSettings["WxWorkerCertPath"]; } }
        public static string SPBILL_CREATE_IP { get { return ConfigurationManager.AppSettings["SPBILL_CREATE_IP"]; } }
    }
}
