namespace RENVENIX.Web.admin.user
{
    public partial class sendMoneyLogListdeDetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
