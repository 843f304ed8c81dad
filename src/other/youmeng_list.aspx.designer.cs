namespace RENVENIX.Web.admin.other
{
    public partial class youmeng_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
