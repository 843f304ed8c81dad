/*
 * Code-behind for the order-status drop-down; its load handler is empty, so nothing is bound here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.controls
{
    public partial class Order_Status : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
