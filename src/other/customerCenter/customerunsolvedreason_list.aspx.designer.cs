namespace RENVENIX.Web.admin.other.customerCenter
{
    public partial class customerunsolvedreason_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtReason;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
