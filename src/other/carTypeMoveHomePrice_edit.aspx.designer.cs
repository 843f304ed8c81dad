namespace RENVENIX.Web.admin.other
{
    public partial class carTypeMoveHomePrice_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtOver50;
        protected global::System.Web.UI.WebControls.TextBox txtOverTimeFee;
        protected global::System.Web.UI.WebControls.TextBox txtCarryFee;
        protected global::System.Web.UI.WebControls.TextBox txtDriverMoveFee;
        protected global::System.Web.UI.WebControls.TextBox txtHelpFee;
        protected global::System.Web.UI.WebControls.TextBox txtDrirun;
        protected global::System.Web.UI.WebControls.TextBox txtFloorPrice;
        protected global::System.Web.UI.WebControls.TextBox txtStopFee;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.TextBox txtCityArr;
        protected global::System.Web.UI.WebControls.TextBox txtSort;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
