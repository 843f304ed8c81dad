namespace RENVENIX.Web.admin.user
{
    public partial class shipperdatastatistics_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtStar;

        protected global::System.Web.UI.WebControls.TextBox txtEnd;

        protected global::System.Web.UI.WebControls.DropDownList ddlappType;

        protected global::System.Web.UI.WebControls.DropDownList ddlCity;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl totalCount;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl finishedPercentage;
    }
}
