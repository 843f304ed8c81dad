namespace RENVENIX.Web.admin.other
{
    public partial class noopenorder_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    }
}
