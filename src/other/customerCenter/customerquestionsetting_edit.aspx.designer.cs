namespace RENVENIX.Web.admin.other.customerCenter
{
    public partial class customerquestionsetting_edit
    {
        protected global::System.Web.UI.WebControls.RadioButtonList rbReciveType;
        protected global::System.Web.UI.WebControls.DropDownList ddlStarLevelB;
        protected global::System.Web.UI.WebControls.DropDownList ddlStarLevelC;
        protected global::System.Web.UI.WebControls.TextBox txtDescribetion;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtContent;
        protected global::System.Web.UI.WebControls.HiddenField hidValue;
    }
}
