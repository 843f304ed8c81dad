namespace RENVENIX.Web.admin.other.activities
{
    public partial class activityshare_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent1;
    }
}
