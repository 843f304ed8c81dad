namespace RENVENIX.Web.admin.other.customerCenter
{
    public partial class customerquestionrecord_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtStatusMsg;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
