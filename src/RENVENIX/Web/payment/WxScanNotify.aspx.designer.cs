namespace RENVENIX.Web.payment
{
    public partial class WxScanNotify
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
