namespace RENVENIX.Web.admin.user
{
    public partial class shipper_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.HiddenField hidValue;

        protected global::System.Web.UI.WebControls.Button btnSendDiscount;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    }
}
