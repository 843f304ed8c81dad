/*
 * Area-selection control with two settable flags for showing the city and county levels; its load
 * handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.controls
{
    public partial class Pub_AreaSelect : System.Web.UI.UserControl
    {
        public bool ShowCity { get; set; }

        public bool ShowCounty { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
