namespace RENVENIX.Web
{
    public partial class qr
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
