/*
 * ASP.NET page code-behind whose Page_Load is empty, so the server does nothing for this page
 * beyond the standard page lifecycle and rendering.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Common.Aliyun.OSS;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using ThoughtWorks.QRCode.Codec;

namespace RENVENIX.Web.admin.qusay
{
    public partial class OrderViolationLog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
