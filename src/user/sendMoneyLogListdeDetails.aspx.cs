/*
 * Loads every money-sending log for the "orderno" request value, newest first, into
 * SendMoneyLogDetailslist for the markup to render. When the parameter is missing or empty the
 * list stays empty. The list is reloaded on every request, including postbacks.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Contexts;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public partial class sendMoneyLogListdeDetails : ManagePage
    {
        public List<SendMoneyLog> SendMoneyLogDetailslist = new List<SendMoneyLog>();
        public string orderNo = "";
        protected void Page_Load(object sender, EventArgs e)
        {
             orderNo = DTRequest.GetString("orderno");
            if(!string.IsNullOrEmpty(orderNo))
            {
                SendMoneyLogDetailslist = new SendMoneyLogService().GetByOrderno(orderNo, " order by createtime desc");
            }
        }
    }
}
