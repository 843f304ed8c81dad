namespace RENVENIX.Web.admin.other.orderQuestion
{
    public partial class QuestionProcessFlow_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
