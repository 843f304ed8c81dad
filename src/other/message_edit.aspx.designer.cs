namespace RENVENIX.Web.admin.other
{
    public partial class message_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.TextBox txtContent;
        protected global::System.Web.UI.WebControls.CheckBox cbSendB;
        protected global::System.Web.UI.WebControls.CheckBox cbSendC;
        protected global::System.Web.UI.WebControls.CheckBox cbSendW;
        protected global::System.Web.UI.WebControls.CheckBox cbApp;
        protected global::System.Web.UI.WebControls.CheckBox cbMsg;
        protected global::System.Web.UI.WebControls.RadioButtonList rblBaseInfoType;
        protected global::System.Web.UI.WebControls.RadioButtonList rblTop;
        protected global::System.Web.UI.WebControls.TextBox tblink;
        protected global::System.Web.UI.WebControls.RadioButtonList rblSendType;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.HiddenField hfCarId;
        protected global::System.Web.UI.WebControls.HiddenField hfCar;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
