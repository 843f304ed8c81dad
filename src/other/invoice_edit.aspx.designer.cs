namespace RENVENIX.Web.admin.other
{
    public partial class invoice_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtname;
        protected global::System.Web.UI.WebControls.TextBox txtcode;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
