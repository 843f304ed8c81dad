namespace RENVENIX.Web.admin.user
{
    public partial class shipperSendMsg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtFreezResult;
        protected global::System.Web.UI.WebControls.Button btnTuresh;
        protected global::System.Web.UI.WebControls.Button btnFalseh;
    }
}
