namespace RENVENIX.Web.admin.other.pushSettings
{
    public partial class pushorderRecord_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.LinkButton orderNo;
    }
}
