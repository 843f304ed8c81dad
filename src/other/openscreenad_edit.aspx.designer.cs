namespace RENVENIX.Web.admin.other
{
    public partial class openscreenad_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.RadioButtonList adType;
        protected global::System.Web.UI.WebControls.TextBox txtSecond;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.TextBox txtPictureId;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.TextBox txtAdCal;
        protected global::System.Web.UI.WebControls.DropDownList ddladLocation;
        protected global::System.Web.UI.WebControls.DropDownList ddlAdlink;
        protected global::System.Web.UI.WebControls.TextBox txtLink;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
