namespace RENVENIX.Web.admin.user.car_verify
{
    public partial class carverify_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.HiddenField hfCarId;
        protected global::System.Web.UI.WebControls.HiddenField hfCar;
        protected global::System.Web.UI.WebControls.HiddenField status;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea Instration;
        protected global::System.Web.UI.WebControls.TextBox txtPictureId;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea systemMessage;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea HuntMessage;
        protected global::System.Web.UI.WebControls.RadioButtonList rbLock;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
