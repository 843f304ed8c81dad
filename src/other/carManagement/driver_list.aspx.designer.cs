namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class driver_list
    {
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.DropDownList ddlCarType;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity_2;
        protected global::System.Web.UI.WebControls.HiddenField hfCity_2;
        protected global::System.Web.UI.WebControls.CheckBox isCheckBedArea;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.WebControls.CheckBox isCheckArea;
        protected global::System.Web.UI.WebControls.TextBox txtShangyeTime;
        protected global::System.Web.UI.WebControls.TextBox txtKey;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.WebControls.TextBox txtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
