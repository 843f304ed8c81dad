namespace RENVENIX.Web.admin.settings
{
    public partial class cityqr_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater rptList;
    }
}
