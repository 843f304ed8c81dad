namespace RENVENIX.Web.admin.other
{
    public partial class comment_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtReason;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtContent;
        protected global::System.Web.UI.WebControls.TextBox txtstar;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
