namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class enterpriseusersetting_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.TextBox txtTel;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
