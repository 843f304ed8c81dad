namespace RENVENIX.Web.admin.other
{
    public partial class dataSmsReportReg_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtOrderStar;

        protected global::System.Web.UI.WebControls.TextBox txtOrderEnd;

        protected global::System.Web.UI.WebControls.Button btnOrderSearch;
    }
}
