namespace RENVENIX.Web.admin.other
{
    public partial class orderdistinctdata_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList ddlTime;

        protected global::System.Web.UI.WebControls.TextBox txtTimeSpan;

        protected global::System.Web.UI.WebControls.DropDownList questionStatus;

        protected global::System.Web.UI.WebControls.DropDownList ddlOrderType;

        protected global::System.Web.UI.WebControls.DropDownList ddlCar;

        protected global::System.Web.UI.WebControls.DropDownList ddlCity;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
