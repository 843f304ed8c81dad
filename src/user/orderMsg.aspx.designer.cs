namespace RENVENIX.Web.admin.user
{
    public partial class orderMsg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtFreezResult;
    }
}
