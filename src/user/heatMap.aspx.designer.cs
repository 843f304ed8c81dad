namespace RENVENIX.Web.admin.user
{
    public partial class heatMap
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.DropDownList selOrdertype;
        protected global::System.Web.UI.WebControls.DropDownList selCity;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit btnSearch;
    }
}
