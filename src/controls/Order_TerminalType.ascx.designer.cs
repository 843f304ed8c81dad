namespace RENVENIX.Web.admin.controls
{
    public partial class Order_TerminalType
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlTerminalType;
    }
}
