/*
 * Re-sends the push notification for an order. The button handler loads the order by the
 * query-string id. Orders with OrderTypes 3 go through PushGrOrderMsgByCity, and all others go
 * through PushOrderMsgByDistance. Both calls pass the order's yhId, the order id and 4.
 * sendSystemMsg builds a manual personal notification from the text box.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using static RENVENIX.Common.DTEnum;
using RENVENIX.Content.Service;
using System.Web.Services;
using System.Data.Common;
using System.Web.Script.Serialization;
using RENVENIX.Common.JsonFormat;
using RENVENIX.Common.Log;
using System.Web.UI.WebControls;
using RENVENIX.Content.Dto;

namespace RENVENIX.Web.admin.user
{
    public partial class shipperSendMsg : ManagePage
    {
        /// <summary>
        /// Static, so one UserShipper instance is shared by all requests of this page.
        /// </summary>
        public static UserShipper model = new UserShipper();
        public static DateTime IntervalTime = new DateTime();//计时开始时间
        public static float Interval;//循环调用时间，单位为分钟
        string id;
        public int result = 0;//      0：手动接受  1：自动接受    2：手动拒绝  3：自动拒绝   4：申请撤销   5：订单结束
        public string sendtype;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Throws NullReferenceException if the id query value is missing. sendType may be
            // absent and then leaves sendtype null.
            id = Request.QueryString["id"].Trim();
            sendtype = Request.QueryString["sendType"]?.Trim();
            if (!Page.IsPostBack)
            {

            }
        }

        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            // The order is read fresh on every click, so the branch below follows the order's
            // current OrderTypes value.
            Order order = new OrderService().GetOrderInfo(id);
            if (order.OrderTypes == 3)
            {
                new OrderService().PushGrOrderMsgByCity(order.yhId, id, 4);
            }
            else
            {
                new OrderService().PushOrderMsgByDistance(order.yhId, id, 4);
            }
        }

        /// <summary>
        /// Title and content are both the trimmed txtFreezResult text. The query-string id is
        /// parsed as the recipient's Guid, and Guid.Parse throws FormatException if it is not one.
        /// </summary>
        private void sendSystemMsg()
        {
            new MessageService().AddMsg(new AddMsgInput()
            {
                Title = txtFreezResult.InnerText.Trim(),
                Content = txtFreezResult.InnerText.Trim(),
                MessageType = MessageType.通知消息,
                UserId = Guid.Parse(id),
                MsgGetType = MsgGetType.个人消息,
                SendType = MsgSendType.手动发送,
                OrderNo = "1"
            }, "");
        }
    }
}
