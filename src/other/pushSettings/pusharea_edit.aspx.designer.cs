namespace RENVENIX.Web.admin.other.pushSettings
{
    public partial class pusharea_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.CheckBox IsOpenFullCity;
        protected global::System.Web.UI.WebControls.Label lblOpenNationalCity;
        protected global::System.Web.UI.WebControls.Label LblOpenFullCityTips;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.WebControls.RadioButtonList rblCheckBondStatus_1;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerPrice_1;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerTimeOutPrice_1;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice1_1;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice2_1;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice3_1;
        protected global::System.Web.UI.WebControls.RadioButtonList rblCheckBondStatus_2;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerPrice_2;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerTimeOutPrice_2;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice1_2;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice2_2;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice3_2;
        protected global::System.Web.UI.WebControls.RadioButtonList rblCheckBondStatus_3;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerPrice_3;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerTimeOutPrice_3;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice1_3;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice2_3;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice3_3;
        protected global::System.Web.UI.WebControls.RadioButton rbQiyong;
        protected global::System.Web.UI.WebControls.RadioButton rbJinyong;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
