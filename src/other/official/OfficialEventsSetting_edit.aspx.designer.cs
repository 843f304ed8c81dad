namespace RENVENIX.Web.admin.other.official
{
    public partial class OfficialEventsSetting_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.TextBox txtSorted;
        protected global::System.Web.UI.WebControls.DropDownList ddladLocation;
        protected global::System.Web.UI.WebControls.DropDownList ddType;
        protected global::System.Web.UI.WebControls.DropDownList ddOrderType;
        protected global::System.Web.UI.WebControls.Literal litPicture;
        protected global::System.Web.UI.WebControls.TextBox txtPictureId;
        protected global::System.Web.UI.WebControls.TextBox txtLink;
        protected global::System.Web.UI.WebControls.TextBox txtInfo;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
