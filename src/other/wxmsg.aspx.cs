/*
 * Web page whose load handler is empty, so it adds no behavior to System.Web.UI.Page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace RENVENIX.Web.admin.other
{
    public partial class wxmsg : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
