namespace RENVENIX.Web.admin.user
{
    public partial class driver_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlQuality;
        protected global::System.Web.UI.WebControls.DropDownList ddlWorkStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlServiceStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlSettledStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlBaseInfoStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlBondStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlTrainStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlPass;
        protected global::System.Web.UI.WebControls.DropDownList ddlDriverLeavel;
        protected global::System.Web.UI.WebControls.DropDownList ddlDriverOrderCounts;
        protected global::System.Web.UI.WebControls.DropDownList ddlLock;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ddlCarType1;
        protected global::System.Web.UI.WebControls.DropDownList ddlCarType;
        protected global::System.Web.UI.WebControls.DropDownList ddValidateStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlInviteDriver;
        protected global::System.Web.UI.WebControls.DropDownList ddIsValidate;
        protected global::System.Web.UI.WebControls.DropDownList ddIsBlock;
        protected global::System.Web.UI.WebControls.CheckBox isCheckArea;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selProvince;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selVil;
        protected global::System.Web.UI.WebControls.HiddenField hfProvince;
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfVillage;
        protected global::System.Web.UI.WebControls.HiddenField hfVid;
        protected global::System.Web.UI.WebControls.TextBox txtKey;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.WebControls.Button btnExportAll;
        protected global::System.Web.UI.WebControls.Button btnReshedDriverLeavel;
        protected global::System.Web.UI.WebControls.DropDownList ddltxtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
