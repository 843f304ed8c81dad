namespace RENVENIX.Web.admin.settings
{
    public partial class discountWelfare_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtDescribe;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.TextBox txtMaxGetCount;
        protected global::System.Web.UI.WebControls.RadioButtonList rbGetType;
        protected global::System.Web.UI.WebControls.TextBox txtAmount;
        protected global::System.Web.UI.WebControls.TextBox txtCount;
        protected global::System.Web.UI.WebControls.TextBox txtMinAmount;
        protected global::System.Web.UI.WebControls.Literal litPicture;
        protected global::System.Web.UI.WebControls.TextBox txtPictureId;
        protected global::System.Web.UI.WebControls.RadioButtonList rbStatus;
        protected global::System.Web.UI.WebControls.TextBox txtTimeoutDay;
        protected global::System.Web.UI.WebControls.Label isGroup;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
