/*
 * Writes the msg query-string value, HTML-encoded, as the whole response and ends it, so none of
 * the page markup is rendered.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RENVENIX.Web
{
    public partial class error : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string msg = Request.QueryString["msg"];
            Response.Write(HttpUtility.HtmlEncode(msg));
            Response.End();
        }
    }
}
