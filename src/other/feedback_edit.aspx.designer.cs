namespace RENVENIX.Web.admin.other
{
    public partial class feedback_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.RadioButtonList rbStatus;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtStatusMsg;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
