namespace RENVENIX.Web.admin.user
{
    public partial class workerpic_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlBaseInfoStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlBondStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlWorkertype;
        protected global::System.Web.UI.WebControls.DropDownList ddlTrainStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlPass;
        protected global::System.Web.UI.WebControls.DropDownList ddlSkillPass;
        protected global::System.Web.UI.WebControls.DropDownList ddlWorkerLeavel;
        protected global::System.Web.UI.WebControls.DropDownList ddlWorkerOrderCounts;
        protected global::System.Web.UI.WebControls.DropDownList ddlLock;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ddlCarType1;
        protected global::System.Web.UI.WebControls.DropDownList ddlCarType;
        protected global::System.Web.UI.WebControls.DropDownList ddValidateStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddIsValidate;
        protected global::System.Web.UI.WebControls.DropDownList ddIsBlock;
        protected global::System.Web.UI.WebControls.DropDownList ddIsVipUser;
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
        protected global::System.Web.UI.WebControls.DropDownList ddlRecentDay;
        protected global::System.Web.UI.WebControls.TextBox txtNum;
        protected global::System.Web.UI.WebControls.CheckBox cbvip;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.WebControls.Button btnExportAll;
        protected global::System.Web.UI.WebControls.Button btnReshedWorkerLeavel;
        protected global::System.Web.UI.WebControls.DropDownList ddltxtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
