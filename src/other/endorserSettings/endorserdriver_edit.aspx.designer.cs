namespace RENVENIX.Web.admin.other.endorserSettings
{
    public partial class endorserdriver_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent1;
    }
}
