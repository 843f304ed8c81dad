namespace RENVENIX.Web.admin.settings
{
    public partial class areaWorker_settings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.CheckBox IsOpenFullCity;

        protected global::System.Web.UI.WebControls.Label lblOpenNationalCity;

        protected global::System.Web.UI.WebControls.Label LblOpenFullCityTips;

        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;

        protected global::System.Web.UI.WebControls.HiddenField hfId;

        protected global::System.Web.UI.WebControls.HiddenField hfCity;

        protected global::System.Web.UI.WebControls.DropDownList rbRuleSetStatus;

        protected global::System.Web.UI.WebControls.RadioButtonList rbZiying;

        protected global::System.Web.UI.WebControls.RadioButtonList rbMoveHouse;

        protected global::System.Web.UI.WebControls.RadioButtonList rbFreight;

        protected global::System.Web.UI.WebControls.RadioButtonList rbWorker;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.Table tableDivide;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDivBT;

        protected global::System.Web.UI.WebControls.Button btAddRow;

        protected global::System.Web.UI.WebControls.RadioButtonList pushFirstLeavel;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidFiveLevel;

        protected global::System.Web.UI.WebControls.DropDownList PushTurn1;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidFourLevel;

        protected global::System.Web.UI.WebControls.DropDownList PushTurn2;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidThreeLevel;

        protected global::System.Web.UI.WebControls.DropDownList PushTurn3;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidTwoLevel;

        protected global::System.Web.UI.WebControls.DropDownList PushTurn4;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidOneLevel;

        protected global::System.Web.UI.WebControls.DropDownList PushTurn5;

        protected global::System.Web.UI.WebControls.TextBox txtTitle;

        protected global::System.Web.UI.WebControls.CheckBox cbShipper;

        protected global::System.Web.UI.WebControls.CheckBox cbDriver;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtContent;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
