/*
 * Shows the push records kept for one order, named by the orderNo query value. On the first
 * request ShowData fetches them, keeps the list and its first entry in public fields, and points
 * the order link at the order edit page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;

namespace RENVENIX.Web.admin.other.pushSettings
{
    public partial class pushorderRecord_edit : ManagePage
    {
        public string orderNumber = string.Empty;
        public List<PushOrderRecordLog> PushOrderRecordLogList=new List<PushOrderRecordLog>();
        public PushOrderRecordLog PushOrderRecordLog;
        protected void Page_Load(object sender, EventArgs e)
        {
            orderNumber = DTRequest.GetString("orderNo").ToString();
            if (!IsPostBack)
            {
                ShowData();
            }
        }


        private void ShowData()
        {
            PushOrderRecordLogList = new PushOrderRecordLogService().GetListByOrderNo(orderNumber);
            // Null when the order has no push records; on a postback ShowData doesn't run, so the
            // list stays empty and this stays null.
            PushOrderRecordLog = PushOrderRecordLogList.FirstOrDefault();
            orderNo.Text = orderNumber;
            orderNo.PostBackUrl = "../order_edit.aspx?no=" + orderNumber;


        }
    }
}
