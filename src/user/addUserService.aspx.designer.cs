namespace RENVENIX.Web.admin.user
{
    public partial class addUserService
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtFreezResult;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtName;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtManager;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtArea;
        protected global::System.Web.UI.WebControls.Button btnTuresh;
        protected global::System.Web.UI.WebControls.Button btnFalseh;
    }
}
