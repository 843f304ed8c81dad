/*
 * Calls GetAdminInfo only on the first request to the admin center page, not on postbacks.
 */
using System;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Common;
namespace RENVENIX.Web.admin
{ 
    public partial class center : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                var info = GetAdminInfo();
            }
        }
    }
}
