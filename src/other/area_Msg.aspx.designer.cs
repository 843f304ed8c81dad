namespace RENVENIX.Web.admin.other
{
    public partial class area_Msg
    {
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.WebControls.TextBox txtAllCityid;
    }
}
