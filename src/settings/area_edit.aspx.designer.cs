namespace RENVENIX.Web.admin.settings
{
    public partial class area_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.CheckBox IsOpenFullCity;
        protected global::System.Web.UI.WebControls.Label lblOpenNationalCity;
        protected global::System.Web.UI.WebControls.Label LblOpenFullCityTips;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.WebControls.TextBox txt_startMileagePrice_1;
        protected global::System.Web.UI.WebControls.TextBox txt_startMileage_1;
        protected global::System.Web.UI.WebControls.TextBox txt_overStartMileagePrice_1;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerPrice_1;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerTimeOutPrice_1;
        protected global::System.Web.UI.WebControls.TextBox txt_loadUnloadFreeTime_1;
        protected global::System.Web.UI.WebControls.TextBox txt_loadUnloadTimeOutPrice_1;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkStartTime_1;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkEndTime_1;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkPrice_1;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkPriceByMin_1;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice1_1;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice2_1;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice3_1;
        protected global::System.Web.UI.WebControls.TextBox txt_startMileagePrice_2;
        protected global::System.Web.UI.WebControls.TextBox txt_startMileage_2;
        protected global::System.Web.UI.WebControls.TextBox txt_overStartMileagePrice_2;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerPrice_2;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerTimeOutPrice_2;
        protected global::System.Web.UI.WebControls.TextBox txt_loadUnloadFreeTime_2;
        protected global::System.Web.UI.WebControls.TextBox txt_loadUnloadTimeOutPrice_2;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkStartTime_2;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkEndTime_2;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkPrice_2;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkPriceByMin_2;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice1_2;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice2_2;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice3_2;
        protected global::System.Web.UI.WebControls.TextBox txt_startMileagePrice_3;
        protected global::System.Web.UI.WebControls.TextBox txt_startMileage_3;
        protected global::System.Web.UI.WebControls.TextBox txt_overStartMileagePrice_3;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerPrice_3;
        protected global::System.Web.UI.WebControls.TextBox txt_manpowerTimeOutPrice_3;
        protected global::System.Web.UI.WebControls.TextBox txt_loadUnloadFreeTime_3;
        protected global::System.Web.UI.WebControls.TextBox txt_loadUnloadTimeOutPrice_3;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkStartTime_3;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkEndTime_3;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkPrice_3;
        protected global::System.Web.UI.WebControls.TextBox txt_outWorkPriceByMin_3;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice1_3;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice2_3;
        protected global::System.Web.UI.WebControls.TextBox txt_SysCommissionPrice3_3;
        protected global::System.Web.UI.WebControls.RadioButton rbQiyong;
        protected global::System.Web.UI.WebControls.RadioButton rbJinyong;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.TextBox txtUnifyCity;
        protected global::System.Web.UI.WebControls.CheckBox cbShipper;
        protected global::System.Web.UI.WebControls.CheckBox cbDriver;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
