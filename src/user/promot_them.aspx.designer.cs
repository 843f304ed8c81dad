namespace RENVENIX.Web.admin.user
{
    public partial class promot_them
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtThemResult;

        protected global::System.Web.UI.WebControls.Button btnTuresh;

        protected global::System.Web.UI.WebControls.Button btnFalseh;
    }
}
