namespace RENVENIX.Web.admin.other.activities
{
    public partial class activityexchangerecord_edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::System.Web.UI.WebControls.Repeater rptList1;
        protected global::System.Web.UI.WebControls.Repeater rptList2;
        protected global::System.Web.UI.WebControls.Repeater rptList3;
    }
}
