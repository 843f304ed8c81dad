namespace RENVENIX.Web.admin.controls
{
    public partial class Ctrl_SurvivalState
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlSurvivalState;
    }
}
