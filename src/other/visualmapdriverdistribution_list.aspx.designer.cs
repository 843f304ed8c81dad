namespace RENVENIX.Web.admin.other
{
    public partial class visualmapdriverdistribution_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList ddlOpenCity;

        protected global::System.Web.UI.WebControls.DropDownList ddlOpenCar;

        protected global::System.Web.UI.WebControls.Button btnSearch;
    }
}
