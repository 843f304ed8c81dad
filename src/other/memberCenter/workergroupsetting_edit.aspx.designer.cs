namespace RENVENIX.Web.admin.other.memberCenter
{
    public partial class workergroupsetting_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.HiddenField hfCarId;
        protected global::System.Web.UI.WebControls.HiddenField hfCar;
        protected global::System.Web.UI.WebControls.HiddenField hfItem;
        protected global::System.Web.UI.WebControls.HiddenField hfItemId;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.TextBox txtAmount;
        protected global::System.Web.UI.WebControls.TextBox txtDiscountAmount;
        protected global::System.Web.UI.WebControls.TextBox txtServiceDay;
        protected global::System.Web.UI.WebControls.RadioButtonList rbLock;
        protected global::System.Web.UI.WebControls.RadioButtonList rbUserGroup;
        protected global::System.Web.UI.WebControls.TextBox tbaddOrderRemark;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.HiddenField hidvalue;
    }
}
