namespace RENVENIX.Web.admin.other
{
    public partial class orderanduserreport_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlUserType;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.TextBox txtOrderStar;
        protected global::System.Web.UI.WebControls.TextBox txtOrderEnd;
        protected global::System.Web.UI.WebControls.Button btnOrderSearch;
        protected global::System.Web.UI.WebControls.DropDownList ddlTopAreaType;
        protected global::System.Web.UI.WebControls.Button btnTopSearch;
        protected global::System.Web.UI.WebControls.Button btnCarAreaDistrcut;
    }
}
