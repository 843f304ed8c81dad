namespace RENVENIX.Web
{
    public partial class a
    {
        protected global::System.Web.UI.WebControls.Literal litTxt;
    }
}
