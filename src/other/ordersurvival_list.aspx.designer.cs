namespace RENVENIX.Web.admin.other
{
    public partial class ordersurvival_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList ddlSurvivalState;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.DropDownList ddlTerminalType;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ddlCar1;

        protected global::System.Web.UI.WebControls.DropDownList ddlCar;

        protected global::System.Web.UI.WebControls.DropDownList dllOrderWay;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ddlCancelStatus1;

        protected global::System.Web.UI.WebControls.DropDownList ddlCancelStatus;

        protected global::System.Web.UI.WebControls.CheckBox isCheckArea;

        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;

        protected global::System.Web.UI.WebControls.HiddenField hfCity;

        protected global::System.Web.UI.WebControls.HiddenField hfId;

        protected global::System.Web.UI.WebControls.TextBox txtKey;

        protected global::System.Web.UI.WebControls.DropDownList ddlCancelRemork;

        protected global::System.Web.UI.WebControls.TextBox txtStar;

        protected global::System.Web.UI.WebControls.TextBox txtEnd;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnExport;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl toggleDivData;

        protected global::System.Web.UI.WebControls.DropDownList ddltxtPageNum;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
