/*
 * Turns a phone number into a salesman account. Page_Load reads the id and sendType query values
 * and, on first load only, fills txtManager with the logged-in admin's user_name. btnTuresh_Click
 * looks up a UserPartner by the phone in txtFreezResult. An existing partner is either refused
 * with a message or flagged channelUser = 1 with the typed name, manager and area. An unknown
 * phone gets a new partner row with the same fields. The static fields are shared by every request
 * of this page in the application.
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
    public partial class addUserService : ManagePage
    {
        /// <summary>
        /// Static, so one UserShipper instance is shared by all requests and all admins using this
        /// page.
        /// </summary>
        public static UserShipper model = new UserShipper();
        public static DateTime IntervalTime = new DateTime();//计时开始时间
        public static float Interval;//循环调用时间，单位为分钟
        string id;
        public int result = 0;//      0：手动接受  1：自动接受    2：手动拒绝  3：自动拒绝   4：申请撤销   5：订单结束
        public string sendtype;
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request without an id query value makes Trim throw NullReferenceException, while a
            // missing sendType just leaves sendtype null because of the ?. operator.
            id = Request.QueryString["id"].Trim();
            sendtype = Request.QueryString["sendType"]?.Trim();
            if (!Page.IsPostBack)
            {

                // Set only on the first GET so that a manager name edited by the admin survives
                // the postback of the button click.
                txtManager.Value = GetAdminInfo().user_name;


            }
        }

        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            string tel = txtFreezResult.Value;
            string name = txtName.Value;
            string manager = txtManager.Value;
            string area = txtArea.Value;



            // The phone number typed into txtFreezResult is the lookup key, and it is used as
            // typed, without trimming.
            UserPartner userp = new UserPartnerService().GetByTel(tel);
            if (userp != null)
            {
                // The account is refused only when both values are positive. For example,
                // orderAmount 2 with totalBalance 10 is refused, but orderAmount 0 with
                // totalBalance 10 passes on to the next checks.
                if (userp.orderAmount > 0 && userp.totalBalance > 0)
                {
                    JscriptMsg("该手机号账户下有余额，无法添加！");
                }
                else if (userp.channelUser == 1)
                {
                    JscriptMsg("该账户已经是业务员，无需添加！");
                }
                else
                {
                    // Promotes the existing partner in place, keeping its id, password and salt,
                    // and overwrites name, manager and area with the form values.
                    userp.channelUser = 1;
                    userp.name = name;
                    userp.managerUser = manager;
                    userp.marketArea = area;
                    new UserPartnerService().Save(userp);
                }
            }
            else
            {
                // A new partner gets a six-character code from Utils.GetCheckCode as its salt.
                string salt = Utils.GetCheckCode(6);
                UserPartner u = new UserPartner();
                u.tel = tel;
                u.salt = salt;
                u.pwd = "yw";
                u.userLevel = 1;
                u.name = name;
                u.managerUser = manager;
                u.marketArea = area;
                u.createTime = DateTime.Now;
                u.serviceInviteTime = DateTime.Now;
                u.isOldUser = 0;
                u.channelUser = 1;
                // Neither this insert nor the Save above shows a message; only the two refusal
                // branches call JscriptMsg.
                object k = new UserPartnerService().Insert(u);
            }
        }

        /// <summary>
        /// Sends a manual personal notification whose title and content are both the trimmed text
        /// of txtFreezResult, addressed to the query-string id. Guid.Parse throws FormatException
        /// if that id is not a GUID.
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
