namespace RENVENIX.Web.admin.other.endorserSettings
{
    public partial class endorser_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtEndorserName;

        protected global::System.Web.UI.WebControls.TextBox txtEndorserTotalAmount;

        protected global::System.Web.UI.WebControls.HiddenField hfId;

        protected global::System.Web.UI.WebControls.TextBox BondAccount;

        protected global::System.Web.UI.WebControls.Button btnRemoveAccount;

        protected global::System.Web.UI.WebControls.TextBox txtRemoveAccount;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl page2;
    }
}
