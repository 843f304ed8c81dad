namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class cost_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtStar;

        protected global::System.Web.UI.WebControls.DropDownList ddlCarType;

        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;

        protected global::System.Web.UI.WebControls.HiddenField hfCity;

        protected global::System.Web.UI.WebControls.HiddenField hfId;

        protected global::System.Web.UI.WebControls.CheckBox isCheckArea;

        protected global::System.Web.UI.WebControls.TextBox txtKey;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnExport;

        protected global::System.Web.UI.WebControls.TextBox txtPageNum;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
