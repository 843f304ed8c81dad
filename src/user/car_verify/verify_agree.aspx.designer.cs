namespace RENVENIX.Web.admin.user.car_verify
{
    public partial class verify_agree
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtThemResult;
        protected global::System.Web.UI.WebControls.Button btnTuresh;
        protected global::System.Web.UI.WebControls.Button btnFalseh;
    }
}
