namespace RENVENIX.Web.admin.settings
{
	public partial class car_edit
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.TextBox txtPictureId;
		protected global::System.Web.UI.WebControls.TextBox txtName;
		protected global::System.Web.UI.WebControls.TextBox txtTel;
		protected global::System.Web.UI.WebControls.HiddenField hfId;
		protected global::System.Web.UI.WebControls.Button btnSubmit;
	}
}
