namespace RENVENIX.Web.admin.user
{
    public partial class senddiscount_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor agree;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor disagree;

        protected global::System.Web.UI.WebControls.TextBox txtPageNum;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
