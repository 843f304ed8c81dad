namespace RENVENIX.Web.admin.other
{
    public partial class cartype_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtPictureId;
        protected global::System.Web.UI.WebControls.TextBox txtPictureId2;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.TextBox txtCapacity;
        protected global::System.Web.UI.WebControls.TextBox txtLength;
        protected global::System.Web.UI.WebControls.TextBox txtWidth;
        protected global::System.Web.UI.WebControls.TextBox txtHeight;
        protected global::System.Web.UI.WebControls.TextBox txtMinValue;
        protected global::System.Web.UI.WebControls.TextBox txtMaxValue;
        protected global::System.Web.UI.WebControls.TextBox txtCapatityDesc;
        protected global::System.Web.UI.WebControls.TextBox txtSizeDesc;
        protected global::System.Web.UI.WebControls.TextBox txtHeightDesc;
        protected global::System.Web.UI.WebControls.TextBox txtLengthDesc;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtServerInstration;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtstandardContent;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.HiddenField hfArea;
        protected global::System.Web.UI.WebControls.CheckBoxList remarksCont;
        protected global::System.Web.UI.WebControls.CheckBoxList specialNorms;
        protected global::System.Web.UI.WebControls.TextBox txtMinPerson;
        protected global::System.Web.UI.WebControls.TextBox txtMaxPerson;
        protected global::System.Web.UI.WebControls.TextBox txtStandPerson;
        protected global::System.Web.UI.WebControls.CheckBoxList serverContent;
        protected global::System.Web.UI.WebControls.DropDownList ddlNeedCarNo;
        protected global::System.Web.UI.WebControls.DropDownList ddlShowLen;
        protected global::System.Web.UI.WebControls.DropDownList ddlCarGoup;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialGroup;
        protected global::System.Web.UI.WebControls.TextBox txtMoveHomeLenth;
        protected global::System.Web.UI.WebControls.TextBox txtCardName;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialTitle;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialDesc;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialTitle2;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialDesc2;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
