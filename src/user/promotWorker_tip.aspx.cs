/*
 * Lets an admin block a worker. The click acts only on a worker that exists and is not blocked.
 * AddToUserBloak builds a block record from the reason text and the duration dropdown, resets
 * earlier records, saves the new one, and calls UpdateIsBlock, calling it again if the worker
 * still reads unblocked. It can also post a public notice. A push message with the reason goes out
 * only when a reason and a duration were both given. With no reason, or with the first dropdown
 * entry, nothing is written.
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
    public partial class promotWorker_tip : ManagePage
    {
        /// <summary>
        /// Trim throws when the id parameter is absent, so the page needs ?id= on every request.
        /// </summary>
        private string id;

        /// <summary>
        /// Set to the selected dropdown index once a reason has been entered.
        /// </summary>
        public int result = 0;

        public static DateTime IntervalTime;
        public static float Interval;
        /// <summary>
        /// Static, so a single instance is shared by every request to this page for all users.
        /// AddToUserBloak sets its id to the worker being blocked.
        /// </summary>
        public static UserWorker model = new UserWorker();
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"].Trim();

            if (!IsPostBack)
            {

            }
        }
        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            var userInfo = RENVENIX.Content.Service.AppService.UserWorkerService.GetById(id.ToString());
            // The comparison is false for a null worker as well as for a blocked one, so both
            // cases do nothing.
            if (userInfo?.isBlock == false)
            {
                AddToUserBloak();
                // The message is sent only when a reason and a duration were given.
                if (txtFreezResult.InnerText != "" && FreezTimeSelect.SelectedIndex != 0)
                {
                    sendSystemMsg();
                }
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
                OrderNo = "1",
                OrderTypes = (int)OrderType.货物预约,
            });
        }

        private void AddToUserBloak()
        {
            WorkerBlockRecord model = new WorkerBlockRecord();
            model.reason = txtFreezResult.InnerText;
            if (model.reason != "")
            {
                // Index 0 means no duration was chosen, and the record is skipped.
                int selectindex = FreezTimeSelect.SelectedIndex;
                result = FreezTimeSelect.SelectedIndex;
                if (selectindex != 0)
                {

                    // Formatting and reparsing drops the sub-second part of the time.
                    model.createTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                    model.insertTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                    model.userid = Guid.Parse(id);

                    promotWorker_tip.model.id = model.userid;
                    DateTime IntervalTime = default(DateTime);
                    float Interval = 0;
                    // Index 1 gives 3 days, Interval 3*24 = 72 hours. Indexes 2 and 3 both give
                    // 100 years, 100*365*24 = 876000 hours. Any higher index falls back to 3 days.
                    switch (selectindex)
                    {
                        case 0:
                            JscriptMsg("情选择冻结时间！", "worker_list.aspx");
                            break;
                        case 1:
                            IntervalTime = DateTime.Now.AddDays(3);
                            Interval = 3 * 24;
                            break;
                        case 2:
                            IntervalTime = DateTime.Now.AddYears(100);
                            Interval = 100 * 365 * 24;
                            break;
                        case 3:
                            IntervalTime = DateTime.Now.AddYears(100);
                            Interval = 100 * 365 * 24;
                            break;
                        default:
                            IntervalTime = DateTime.Now.AddDays(3);
                            Interval = 3 * 24;
                            break;
                    }
                    model.interval = Interval;
                    model.finishedTime = IntervalTime;
                    model.managerUser = this.GetAdminInfo().user_name;
                    // Runs before Save, so whatever it changes among the worker's records cannot
                    // include the record being added.
                    new WorkerBlockRecordService().ResetWorkerBlockRecord(model.userid);
                    new WorkerBlockRecordService().Save(model);
                    int result = new WorkerBlockRecordService().UpdateIsBlock(model.userid);
                    // The worker is read back after UpdateIsBlock; if it still shows isBlock
                    // false, UpdateIsBlock is called a second time.
                    UserWorker model1 = new UserWorkerService().GetById(id);
                    if (model1.isBlock == false)
                    {
                        result = new WorkerBlockRecordService().UpdateIsBlock(model.userid);
                    }
                    // The notice is posted only when selNote is "0". Its title is the worker's
                    // name plus a suffix. Index 2 switches the text to the permanent wording, and
                    // every other index keeps the temporary wording.
                    if (selNote.Value == "0")
                    {
                        Noticetbl noticeModel = new Noticetbl();
                        noticeModel.title = model1.name + "师傅";
                        string intro = "账户因" + model.reason + "，被系统暂时冻结。请主动联系平台客服解决，24小时内请注意接听客服来电。";
                        if (selectindex == 2)
                        {
                            intro = "账户因多次" + model.reason + "被系统永久冻结。感谢您对平台的支持和理解！";
                        }
                        noticeModel.intro = intro;
                        noticeModel.type = 1;
                        noticeModel.createTime = DateTime.Now;
                        noticeModel.userType = 3;
                        noticeModel.sortId = 0;
                        new NoticetblService().Insert(noticeModel);
                    }
                }
            }
        }

    }
}
