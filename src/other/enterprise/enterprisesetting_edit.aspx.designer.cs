namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class enterprisesetting_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Dl1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl img;
        protected global::System.Web.UI.WebControls.TextBox txtPictureId;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Label labName;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.Label labCode;
        protected global::System.Web.UI.WebControls.TextBox txtAmount;
        protected global::System.Web.UI.WebControls.Label labAmount;
        protected global::System.Web.UI.WebControls.TextBox txtPeopleCount;
        protected global::System.Web.UI.WebControls.Label labPeopleCount;
        protected global::System.Web.UI.WebControls.TextBox txtOrderCount;
        protected global::System.Web.UI.WebControls.Label labOrderCount;
        protected global::System.Web.UI.WebControls.TextBox txtAdminName;
        protected global::System.Web.UI.WebControls.Label labAdminName;
        protected global::System.Web.UI.WebControls.TextBox txtChargeName;
        protected global::System.Web.UI.WebControls.Label labChargeName;
        protected global::System.Web.UI.WebControls.TextBox txtAdminTel;
        protected global::System.Web.UI.WebControls.Label labAdminTel;
        protected global::System.Web.UI.WebControls.TextBox txtChargeTel;
        protected global::System.Web.UI.WebControls.Label labChargeTel;
        protected global::System.Web.UI.WebControls.TextBox txtInviteCode;
        protected global::System.Web.UI.WebControls.Label labInviteCode;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageUser;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ddlCar1;
        protected global::System.Web.UI.WebControls.DropDownList ddlCar;
        protected global::System.Web.UI.WebControls.CheckBox isCheckArea;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.TextBox txtKey;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
