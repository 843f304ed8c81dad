/*
 * Lets an admin block a business user. For an existing, unblocked user, the click handler first
 * requires a reason and a duration, showing a message and stopping if either is missing. It then
 * calls AddToUserBloak and pushes the reason as both title and content. AddToUserBloak turns the
 * dropdown index into an end time and an hour count, resets earlier block records, saves the new
 * one, and calls UpdateIsBlock. It can also post a public notice.
 */
using RENVENIX.Common;
using static RENVENIX.Common.DTEnum;
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Ext;
using RENVENIX.Repository;
using RENVENIX.Web.service.admin;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public partial class promot_tip : ManagePage
    {
        private string id;

        public int result = 0;

        public static DateTime IntervalTime;
        public static float Interval;
        /// <summary>
        /// Static, so one instance is shared across all requests and users; only its id is written.
        /// </summary>
        public static UserBusiness model = new UserBusiness();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Trim throws when the id parameter is missing.
            id = Request.QueryString["id"].Trim();

            if (!IsPostBack)
            {
                
            }
        }
        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            var userInfo = RENVENIX.Content.Service.AppService.UserBusinessService.GetById(
                id.ToString());
            if (userInfo?.isBlock == false)
            {
                // Both checks come before any write, so the record and the push message are
                // created only with a reason and a duration.
                if (txtFreezResult.InnerText == "")
                {
                    JscriptMsg("请填写冻结原因！", "driver_list.aspx");
                    return;
                }
                if (FreezTimeSelect.SelectedIndex == 0)
                {
                    JscriptMsg("请选择冻结时间！", "driver_list.aspx");
                    return;
                }
                AddToUserBloak();
                sendSystemMsg();
            }
        }

        private void sendSystemMsg()
        {
            MessageService Messageservice = new MessageService();
            Messageservice.AddMsg(new RENVENIX.Content.Dto.AddMsgInput()
            {
                Title = txtFreezResult.InnerText.Trim(),
                Content = txtFreezResult.InnerText.Trim(),
                MessageType = RENVENIX.Common.DTEnum.MessageType.冻结和解冻消息,
                UserId = Guid.Parse(id),
                MsgGetType = MsgGetType.推送,
                SendType = MsgSendType.公告,
                OrderNo = "1"
            });
        }

        private void AddToUserBloak()
        {
            UserBlockRecord model = new UserBlockRecord();
            model.reason = txtFreezResult.InnerText;
            if (model.reason != "")
            {
                int selectindex = FreezTimeSelect.SelectedIndex;
                // Saved to the page field before the index is checked.
                result = FreezTimeSelect.SelectedIndex;
                if (selectindex != 0)
                {

                    model.createTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                    model.insertTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                    model.userid = Guid.Parse(id);

                    promot_tip.model.id = model.userid;
                    DateTime IntervalTime = default(DateTime);
                    float Interval = 0;
                    // Index 1 gives 3 days (72 hours), 2 gives 6 days (144 hours), 3 gives 100
                    // years (876000 hours), and any higher index gives 30 days (720 hours).
                    switch (selectindex)
                    {
                        case 0:
                            JscriptMsg("请选择冻结时间！", "driver_list.aspx");
                            break;
                        case 1:
                            IntervalTime = DateTime.Now.AddDays(3);
                            Interval = 3 * 24;
                            break;
                        case 2:
                            IntervalTime = DateTime.Now.AddDays(6);
                            Interval = 6 * 24;
                            break;
                        case 3:
                            IntervalTime = DateTime.Now.AddYears(100);
                            Interval = 100 * 365 * 24;
                            break;
                        default:
                            IntervalTime = DateTime.Now.AddDays(30);
                            Interval = 30 * 24;
                            break;
                    }
                    model.interval = Interval;
                    model.finishedTime = IntervalTime;
                    model.managerUser = this.GetAdminInfo().user_name;
                    // Runs before Save, so its changes cannot include the record being added.
                    new UserBlockRecordService().ResetUserBlockRecord(model.userid);
                    new UserBlockRecordService().Save(model);
                    // If the reread user still shows isBlock false, UpdateIsBlock is called once
                    // more.
                    int result = new UserBlockRecordService().UpdateIsBlock(model.userid);
                    UserBusiness model1 = new UserBusinessService().GetById(id);
                    if (model1.isBlock == false)
                    {
                        result = new UserBlockRecordService().UpdateIsBlock(model.userid);
                    }
                    // The notice is created only when selNote is "0".
                    if (selNote.Value == "0")
                    {
                        Noticetbl noticeModel = new Noticetbl();
                        noticeModel.title = model1.name + "师傅";
                        // Interval / 24 turns the hours back into days. Index 2 gives 144 / 24 =
                        // 6, so the text reads 6 days; index 3 replaces it with the permanent
                        // wording.
                        string intro = "因不遵守平台规定，被冻结" + (Interval / 24).ToString() + "天。";
                        if (selectindex == 3)
                        {
                            intro = "因不遵守平台规定，被永久冻结。";
                        }
                        noticeModel.intro = intro;
                        noticeModel.type = 1;
                        noticeModel.createTime = DateTime.Now;
                        noticeModel.userType = 2;
                        noticeModel.sortId = 0;
                        new NoticetblService().Insert(noticeModel);
                    }
                }
            }
        }

    }
}
