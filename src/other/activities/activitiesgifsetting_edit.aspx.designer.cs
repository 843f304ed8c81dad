namespace RENVENIX.Web.admin.other.activities
{
    public partial class activitiesgifsetting_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hidTotalAmount;
        protected global::System.Web.UI.WebControls.HiddenField hidDisAmount;
        protected global::System.Web.UI.WebControls.HiddenField hidCarType;
        protected global::System.Web.UI.WebControls.HiddenField hidStatTime;
        protected global::System.Web.UI.WebControls.HiddenField hidEndTime;
        protected global::System.Web.UI.WebControls.HiddenField hidDiscount;
        protected global::System.Web.UI.WebControls.HiddenField hidAction;
        protected global::System.Web.UI.WebControls.HiddenField hidMaxMoney;
        protected global::System.Web.UI.WebControls.TextBox txtPlatform;
        protected global::System.Web.UI.WebControls.TextBox txtDescribe;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.Button btnComplete;
        protected global::System.Web.UI.WebControls.RadioButtonList rbBageTypeSetting;
        protected global::System.Web.UI.WebControls.TextBox txtTimeoutDay;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
