namespace RENVENIX.Web.admin.other.subjectCenter
{
    public partial class SubjectAreaSetting_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.HiddenField hfCarId;
        protected global::System.Web.UI.WebControls.HiddenField hfCar;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl subject;
        protected global::System.Web.UI.WebControls.DropDownList ddlOpenCity;
        protected global::System.Web.UI.WebControls.DropDownList ddlOpenCar;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl showlist;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::System.Web.UI.WebControls.TextBox txtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
