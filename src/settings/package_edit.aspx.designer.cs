namespace RENVENIX.Web.admin.settings
{
	public partial class package_edit
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.TextBox txtTitle;
		protected global::System.Web.UI.WebControls.HiddenField hfId;
		protected global::System.Web.UI.WebControls.HiddenField hfArea;
		protected global::System.Web.UI.WebControls.TextBox txtDesc2B;
		protected global::System.Web.UI.WebControls.TextBox txtDesc2C;
		protected global::System.Web.UI.WebControls.TextBox txtPrice;
		protected global::System.Web.UI.WebControls.TextBox txtSortId;
		protected global::System.Web.UI.HtmlControls.HtmlSelect controlType;
		protected global::System.Web.UI.WebControls.HiddenField hfControlType;
		protected global::System.Web.UI.HtmlControls.HtmlSelect orderShow;
		protected global::System.Web.UI.WebControls.HiddenField hfOrderShow;
		protected global::System.Web.UI.HtmlControls.HtmlSelect caltype;
		protected global::System.Web.UI.WebControls.HiddenField hfcaltype;
		protected global::System.Web.UI.WebControls.DropDownList ddlTarget;
		protected global::System.Web.UI.WebControls.TextBox txtUnitName;
		protected global::System.Web.UI.WebControls.TextBox txtGroupName;
		protected global::System.Web.UI.WebControls.TextBox txtGroupName2;
		protected global::System.Web.UI.WebControls.TextBox txtGroupNameDesc;
		protected global::System.Web.UI.WebControls.TextBox txtGroupDesc1;
		protected global::System.Web.UI.WebControls.TextBox txtGroupDesc2;
		protected global::System.Web.UI.WebControls.TextBox txtPictureId;
		protected global::System.Web.UI.WebControls.TextBox txtPictureId2;
		protected global::System.Web.UI.WebControls.TextBox txtPictureId3;
		protected global::System.Web.UI.WebControls.Button btnSubmit;
	}
}
