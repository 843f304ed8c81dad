namespace RENVENIX.Web.admin.other
{
    public partial class carTypeCapatity_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlSelect selArea;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.TextBox txtCapacity;
        protected global::System.Web.UI.WebControls.TextBox txtLength;
        protected global::System.Web.UI.WebControls.TextBox txtHeight;
        protected global::System.Web.UI.WebControls.TextBox txtWidth;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selOrderTypes;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selShowLength;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtServerInstration;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
    }
}
