namespace RENVENIX.Web.admin.user
{
    public partial class senddiscount
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList sendDiscountSelect;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtResult;

        protected global::System.Web.UI.WebControls.Button btnTuresh;

        protected global::System.Web.UI.WebControls.Button btnFalseh;
    }
}
