namespace RENVENIX.Web.admin.manager
{
    public partial class sysRubbishWords_Edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtTel;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
