namespace RENVENIX.Web.admin
{
    public partial class safeverify
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_content;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.Button btnSendCode;
        protected global::System.Web.UI.WebControls.Button btnCheck;
        protected global::System.Web.UI.WebControls.Label labMsg;
    }
}
