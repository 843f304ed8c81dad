namespace RENVENIX.Web.admin.other.appUpdate
{
    public partial class applicationupdatesetting_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.TextBox txtSubTitle;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtDescribe;
        protected global::System.Web.UI.WebControls.TextBox txtApplyNote;
        protected global::System.Web.UI.WebControls.TextBox txtTarget;
        protected global::System.Web.UI.WebControls.RadioButtonList rblIsForce;
        protected global::System.Web.UI.WebControls.TextBox txtAppCode;
        protected global::System.Web.UI.WebControls.TextBox txtPreUpdateTime;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload;
        protected global::System.Web.UI.WebControls.Button btnUpload;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
