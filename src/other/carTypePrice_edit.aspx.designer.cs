namespace RENVENIX.Web.admin.other
{
    public partial class carTypePrice_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.TextBox txtDayPrice;
        protected global::System.Web.UI.WebControls.TextBox txtHourPrice;
        protected global::System.Web.UI.WebControls.TextBox txtPerPrice;
        protected global::System.Web.UI.WebControls.TextBox txtStartPrice;
        protected global::System.Web.UI.WebControls.TextBox txtStartKm;
        protected global::System.Web.UI.WebControls.TextBox txtOverDistance;
        protected global::System.Web.UI.WebControls.TextBox txtHelpFee;
        protected global::System.Web.UI.WebControls.TextBox txtHelpFee2;
        protected global::System.Web.UI.WebControls.TextBox txtDriverMove;
        protected global::System.Web.UI.WebControls.TextBox txtDriverMove2;
        protected global::System.Web.UI.WebControls.TextBox txtGiveHand;
        protected global::System.Web.UI.WebControls.TextBox txtGiveHand2;
        protected global::System.Web.UI.WebControls.TextBox txtDrirun;
        protected global::System.Web.UI.WebControls.TextBox txtSort;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
