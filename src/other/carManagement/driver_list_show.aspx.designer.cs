namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class driver_list_show
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtDriverName;

        protected global::System.Web.UI.WebControls.TextBox txtPhoneNumber;

        protected global::System.Web.UI.WebControls.TextBox txtIdNumber;

        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;

        protected global::System.Web.UI.WebControls.HiddenField hfCity;

        protected global::System.Web.UI.WebControls.HiddenField hfId;

        protected global::System.Web.UI.WebControls.HiddenField hfCity_2;

        protected global::System.Web.UI.WebControls.HiddenField hfId_2;

        protected global::System.Web.UI.WebControls.TextBox txtConnUserName;

        protected global::System.Web.UI.WebControls.DropDownList txtRelationShip;

        protected global::System.Web.UI.WebControls.TextBox txtConnUserTel;

        protected global::System.Web.UI.WebControls.TextBox txtCreateTime;

        protected global::System.Web.UI.WebControls.Label lblDriverStatus;

        protected global::System.Web.UI.WebControls.DropDownList txtCarType;

        protected global::System.Web.UI.WebControls.DropDownList txtCarBrand;

        protected global::System.Web.UI.WebControls.TextBox txtPlateNo;

        protected global::System.Web.UI.WebControls.TextBox txtEngineNo;

        protected global::System.Web.UI.WebControls.TextBox txtUnioCode;

        protected global::System.Web.UI.WebControls.TextBox txtCarNoCreateTime;

        protected global::System.Web.UI.WebControls.TextBox txtAssessTime;

        protected global::System.Web.UI.WebControls.TextBox txtCommericalTime;

        protected global::System.Web.UI.WebControls.TextBox txtCompulsoryTime;

        protected global::System.Web.UI.WebControls.TextBox txtServiceAmount;

        protected global::System.Web.UI.WebControls.TextBox txtBusinessAmount;

        protected global::System.Web.UI.WebControls.TextBox txtCompulsoryAmount;

        protected global::System.Web.UI.WebControls.TextBox txtTrafficeOneAmount;

        protected global::System.Web.UI.WebControls.TextBox txtTrafficeTwoAmount;

        protected global::System.Web.UI.WebControls.TextBox txtTrafficeThreeAmount;

        protected global::System.Web.UI.WebControls.TextBox txtTrafficeFourAmount;

        protected global::System.Web.UI.WebControls.TextBox txtDiscountAmunt;

        protected global::System.Web.UI.WebControls.TextBox txtArrearageAmount;

        protected global::System.Web.UI.WebControls.TextBox txtAllAmount;

        protected global::System.Web.UI.WebControls.TextBox txtChuxianDate;

        protected global::System.Web.UI.WebControls.TextBox txtChuxianContent;
    }
}
