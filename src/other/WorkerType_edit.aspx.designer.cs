namespace RENVENIX.Web.admin.other
{
    public partial class workertype_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtPictureId;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.TextBox txtCardName;
        protected global::System.Web.UI.WebControls.TextBox txtCardName2;
        protected global::System.Web.UI.WebControls.TextBox txtCardName3;
        protected global::System.Web.UI.WebControls.TextBox txtCardName4;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtServerInstration;
        protected global::System.Web.UI.WebControls.RadioButtonList rbServerJobPic;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtstandardContent;
        protected global::System.Web.UI.WebControls.CheckBoxList remarksCont;
        protected global::System.Web.UI.WebControls.CheckBoxList specialNorms;
        protected global::System.Web.UI.WebControls.TextBox txtMinPerson;
        protected global::System.Web.UI.WebControls.TextBox txtMaxPerson;
        protected global::System.Web.UI.WebControls.TextBox txtStandPerson;
        protected global::System.Web.UI.WebControls.CheckBoxList serverContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
