namespace RENVENIX.Web.admin.other
{
    public partial class cargrouporder_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.DropDownList ddlCar;

        protected global::System.Web.UI.WebControls.TextBox txtKey;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnAddOrder;

        protected global::System.Web.UI.WebControls.Button btnExport;

        protected global::System.Web.UI.WebControls.TextBox txtPageNum;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
