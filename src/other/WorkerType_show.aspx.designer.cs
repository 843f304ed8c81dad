namespace RENVENIX.Web.admin.other
{
    public partial class workertype_show
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.CheckBoxList cartypenameslist;
        protected global::System.Web.UI.WebControls.Button btnTuresh;
        protected global::System.Web.UI.WebControls.Button btnFalseh;
    }
}
