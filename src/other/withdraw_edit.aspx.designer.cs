namespace RENVENIX.Web.admin.other
{
    public partial class withdraw_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
