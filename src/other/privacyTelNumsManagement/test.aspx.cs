/*
 * A bare page that derives from Page rather than ManagePage and does nothing on load, so only its
 * markup is served.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace RENVENIX.Web.admin.other.privacyTelNumsManagement
{
    public partial class test : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
