// Stand-in for WeChat Pay's SDK (WxPayAPI, not served here): the mini program payment of a page.
using System.Web.UI;

namespace WxPayAPI
{
    public class MiniProgramPay
    {
        public MiniProgramPay(Page page)
        {
        }
    }
}
