namespace RENVENIX.Web.admin.other
{
    public partial class orderDictionaryInfo_Statistics
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList dpTime;

        protected global::System.Web.UI.WebControls.TextBox txtStar;

        protected global::System.Web.UI.WebControls.TextBox txtEnd;

        protected global::System.Web.UI.WebControls.Button btnSearch;
    }
}
