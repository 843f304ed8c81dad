namespace RENVENIX.Web.admin.controls
{
    public partial class Order_SortType
    {
        protected global::System.Web.UI.WebControls.DropDownList dllOrderWay;
    }
}
