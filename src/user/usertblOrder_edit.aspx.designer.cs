namespace RENVENIX.Web.admin.user
{
    public partial class usertblOrder_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.RadioButtonList rbZhuxiao;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialWorker;
        protected global::System.Web.UI.WebControls.HiddenField hidValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
