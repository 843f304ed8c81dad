/*
 * Code-behind class Ctrl_SurvivalState for a drop-down; its load handler is empty and binds
 * nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.controls
{
    public partial class Ctrl_SurvivalState : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
