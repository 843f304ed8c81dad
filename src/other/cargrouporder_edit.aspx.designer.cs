namespace RENVENIX.Web.admin.other
{
    public partial class cargrouporder_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox IsPayOrderRemorks;
        protected global::System.Web.UI.WebControls.Button btnPushOrder;
        protected global::System.Web.UI.WebControls.Button btnCancelOrder;
        protected global::System.Web.UI.WebControls.Button btnIsPayOrder;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
