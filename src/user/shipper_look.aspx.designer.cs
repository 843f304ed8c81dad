namespace RENVENIX.Web.admin.user
{
    public partial class shipper_look
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.RadioButtonList rbZhuxiao;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.TextBox txtPwd;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialBusiness;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialWorker;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
