/*
 * Admin edit page whose Page_Load does nothing, so the request only renders the page's markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;


namespace RENVENIX.Web.admin.other
{
    public partial class withdraw_edit : ManagePage
    {
       
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
    }
}
