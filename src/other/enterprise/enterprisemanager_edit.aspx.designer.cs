namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class enterprisemanager_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.TextBox txtBalance;
        protected global::System.Web.UI.WebControls.TextBox txtRecharge;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageRecharge;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageCost;
    }
}
