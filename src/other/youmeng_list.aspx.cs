/*
 * Page built on ManagePage with an empty load handler, so it runs none of its own code when
 * loaded.
 */
using System;
using System.Web;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;
using RENVENIX.Repository;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class youmeng_list : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
