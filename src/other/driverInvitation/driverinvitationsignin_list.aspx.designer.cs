namespace RENVENIX.Web.admin.other.driverInvitation
{
    public partial class driverinvitationsignin_list
    {
        protected global::System.Web.UI.WebControls.HiddenField hidValue;
        protected global::System.Web.UI.WebControls.DropDownList ddlBaseInfoStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlInviteStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlErrorType;
        protected global::System.Web.UI.WebControls.DropDownList ddlInviteUser;
        protected global::System.Web.UI.WebControls.DropDownList ddlCarType;
        protected global::System.Web.UI.WebControls.DropDownList ddLastUpdateType;
        protected global::System.Web.UI.WebControls.TextBox txtKey;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.CheckBox isCheckArea;
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.WebControls.TextBox txtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
