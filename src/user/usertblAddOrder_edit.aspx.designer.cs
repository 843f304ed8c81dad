namespace RENVENIX.Web.admin.user
{
    public partial class usertblAddOrder_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlWorkerType;
        protected global::System.Web.UI.WebControls.DropDownList ddlCity;
        protected global::System.Web.UI.WebControls.DropDownList ddlZgType;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.DropDownList ddlYgType;
        protected global::System.Web.UI.WebControls.TextBox txtRecruitTime;
        protected global::System.Web.UI.WebControls.TextBox txtPrice;
        protected global::System.Web.UI.WebControls.DropDownList ddlUnit;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.TextBox txtAddressTitle;
        protected global::System.Web.UI.WebControls.TextBox txtAddressDetail;
        protected global::System.Web.UI.WebControls.RadioButtonList rbZhuxiao;
        protected global::System.Web.UI.WebControls.TextBox txtLables;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialWorker;
        protected global::System.Web.UI.WebControls.HiddenField hidValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
