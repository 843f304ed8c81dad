namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class PhotoGraph
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden ImgPath;
    }
}
