namespace RENVENIX.Web.admin.other
{
    public partial class orderSetDictionaryInfo_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtTitle;

        protected global::System.Web.UI.WebControls.HiddenField hfId;

        protected global::System.Web.UI.WebControls.HiddenField hfArea;

        protected global::System.Web.UI.WebControls.HiddenField hfValue;

        protected global::System.Web.UI.WebControls.TextBox txtPercentage;

        protected global::System.Web.UI.WebControls.DropDownList ddlDictionaryTypeDesc;

        protected global::System.Web.UI.WebControls.DropDownList ddlStarLevel;

        protected global::System.Web.UI.WebControls.DropDownList ddlReasonType;

        protected global::System.Web.UI.WebControls.DropDownList ddlOrderTypes;

        protected global::System.Web.UI.WebControls.TextBox txtSort;

        protected global::System.Web.UI.WebControls.TextBox txtRemorks;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
