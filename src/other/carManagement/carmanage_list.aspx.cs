/*
 * Page code-behind for the car management list; its load handler is empty, so no server logic runs
 * here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace RENVENIX.Web.admin.other.carManagement
{
    public partial class carmanage_list : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        } 
    }
}
