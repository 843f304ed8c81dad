namespace RENVENIX.Web.admin.other.subjectCenter
{
    public partial class subject_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl floatHead;
        protected global::System.Web.UI.WebControls.LinkButton btnDelete;
        protected global::System.Web.UI.WebControls.TextBox txtKey;
        protected global::System.Web.UI.WebControls.DropDownList ddlClient;
        protected global::System.Web.UI.WebControls.DropDownList ddlsubcate;
        protected global::System.Web.UI.WebControls.DropDownList ddlsubtype;
        protected global::System.Web.UI.WebControls.DropDownList ddlsubleavel;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::System.Web.UI.WebControls.TextBox txtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SubmitDiv;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
