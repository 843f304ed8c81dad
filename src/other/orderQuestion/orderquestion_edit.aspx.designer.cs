namespace RENVENIX.Web.admin.other.orderQuestion
{
    public partial class orderquestion_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label orderNo;
        protected global::System.Web.UI.WebControls.DropDownList questionType;
        protected global::System.Web.UI.WebControls.DropDownList questionStatus;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtQuestionsInstration;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtQuestionsSolve;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
