namespace RENVENIX.Web.admin.other.privacyTelNumsManagement
{
    public partial class privacyTelNums_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTelNum;
        protected global::System.Web.UI.WebControls.DropDownList ddlType;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.WebControls.TextBox txtPoolKey;
        protected global::System.Web.UI.WebControls.TextBox txtPayTime;
        protected global::System.Web.UI.WebControls.RadioButtonList rblIsStatus;
        protected global::System.Web.UI.WebControls.TextBox txtRemorks;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
