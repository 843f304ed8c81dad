/*
 * Code-behind for a plain Page, not ManagePage, whose load handler does nothing, so no server-side
 * binding happens here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using RENVENIX.Common;
using RENVENIX.Repository.TPEntity;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.qusay
{
    public partial class BigMoveLog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
