namespace RENVENIX.Web.admin.other
{
    public partial class addorder_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.TextBox txtStartAdress;
        protected global::System.Web.UI.WebControls.HiddenField txtStartAdressJson;
        protected global::System.Web.UI.WebControls.TextBox txtStopAdress;
        protected global::System.Web.UI.WebControls.TextBox txtEndAdress;
        protected global::System.Web.UI.WebControls.HiddenField txtEndAdressJson;
        protected global::System.Web.UI.WebControls.RadioButtonList rbCarType;
        protected global::System.Web.UI.WebControls.TextBox txtCarCount;
        protected global::System.Web.UI.WebControls.TextBox txtOrderAmounts;
        protected global::System.Web.UI.WebControls.DropDownList ddlAmountDesc;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.TextBox txtClientUser;
        protected global::System.Web.UI.WebControls.LinkButton linkButton;
        protected global::System.Web.UI.WebControls.TextBox txtRemorks;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
