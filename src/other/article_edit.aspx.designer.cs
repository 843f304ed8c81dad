namespace RENVENIX.Web.admin.other
{
    public partial class article_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.DropDownList ddlDictionaryTypeDesc;
        protected global::System.Web.UI.WebControls.CheckBox cbShipper;
        protected global::System.Web.UI.WebControls.CheckBox cbDriver;
        protected global::System.Web.UI.WebControls.CheckBox cbWorker;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
