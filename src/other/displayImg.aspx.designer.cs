namespace RENVENIX.Web.admin.other
{
    public partial class displayImg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
