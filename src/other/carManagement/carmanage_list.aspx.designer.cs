namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class carmanage_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
