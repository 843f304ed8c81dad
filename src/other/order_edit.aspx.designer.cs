namespace RENVENIX.Web.admin.other
{
    public partial class order_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox tbremark;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.TextBox txtSpecialTel;

        protected global::System.Web.UI.WebControls.DropDownList ddlReasonType;

        protected global::System.Web.UI.WebControls.DropDownList ddltousu;

        protected global::System.Web.UI.WebControls.DropDownList ddlmatch;

        protected global::System.Web.UI.WebControls.DropDownList ddlFollowOrder;

        protected global::System.Web.UI.WebControls.DropDownList ddlOffline;

        protected global::System.Web.UI.WebControls.DropDownList ddlReview;

        protected global::System.Web.UI.WebControls.TextBox txtChangeStatusNote;

        protected global::System.Web.UI.WebControls.TextBox txtSurvivalRemark;

        protected global::System.Web.UI.WebControls.TextBox txtBookTime;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;

        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected global::System.Web.UI.WebControls.TextBox txtPackageCount;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden driverTelStr;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden jobcheckStr;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
