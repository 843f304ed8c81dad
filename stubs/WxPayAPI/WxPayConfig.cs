// Stand-in for WeChat Pay's SDK (WxPayAPI, not served here): the merchant settings of one call.
namespace WxPayAPI
{
    public class WxPayConfig
    {
        public string AppId { get; set; }
        public string MchId { get; set; }
        public string Key { get; set; }
        public string CertPath { get; set; }
        public string Spbill_Create_IP { get; set; }
    }
}
