namespace RENVENIX.Web.admin.other.subjectCenter
{
    public partial class subject_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hidValue;
        protected global::System.Web.UI.WebControls.DropDownList ddlsubcate;
        protected global::System.Web.UI.WebControls.DropDownList ddlsubtype;
        protected global::System.Web.UI.WebControls.DropDownList ddlClient;
        protected global::System.Web.UI.WebControls.DropDownList ddlsubleavel;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtQuestionsContent;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator2;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected global::System.Web.UI.WebControls.CheckBoxList checkItme;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator3;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
