namespace RENVENIX.Web.admin.other.memberCenter
{
    public partial class membergroupsetting_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlOrderType;
        protected global::System.Web.UI.WebControls.DropDownList dllCartype;
        protected global::System.Web.UI.WebControls.DropDownList ddlarea;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::System.Web.UI.WebControls.TextBox txtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
