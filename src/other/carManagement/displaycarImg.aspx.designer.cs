namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class displaycarImg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
