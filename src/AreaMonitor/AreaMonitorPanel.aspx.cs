/*
 * ASP.NET page code-behind with an empty Page_Load; no page-specific server logic runs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.AreaMonitor
{
    public partial class AreaMonitorPanel : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
