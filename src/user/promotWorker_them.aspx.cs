/*
 * Lets an admin lift a worker's block. btnTuresh_Click acts only on a worker that exists and is
 * blocked. It then runs ThemBlockStatus, which rejects an empty reason, writes the finish time,
 * remarks and manager names through UpdateUserBlockRecode, calls UpdateThemBlock, and sends a text
 * when that call reports changed rows. A push message carrying the reason follows when the reason
 * is not empty. btnTuresh2_Click takes another route: it sets isBlock false on the worker model,
 * deletes the record returned by getNewRecord and saves the worker.
 */
using RENVENIX.Common;
using static RENVENIX.Common.DTEnum;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Ext;
using RENVENIX.Repository;
using RENVENIX.Web.service.admin;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public partial class promotWorker_them : ManagePage
    {
        public List<WorkerBlockRecord> UserBlockList = new List<WorkerBlockRecord>();
        /// <summary>
        /// Read from the query string on every request, postbacks included, so both click handlers
        /// have it. Guid.Parse later throws if it is missing or not a Guid.
        /// </summary>
        private string id;
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];
            if (!IsPostBack)
            {
                
            }
        }
        /// <summary>
        /// The handlers here only ever set it to false.
        /// </summary>
        public bool result=false;
        /// <summary>
        /// 不解冻
        /// </summary>
        protected void btnTuresh2_Click(object sender, EventArgs e)
        {
            // This path checks neither the worker's current state nor a reason.
            ThemBlockStatusAndDeleteRecord();
            result = false;
        }
        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            // The raw query-string id is used here. A null result or an unblocked worker makes the
            // click do nothing.
            var model = RENVENIX.Content.Service.AppService.UserWorkerService.GetById(id);
            if (model?.isBlock == true)
            {
                ThemBlockStatus();
                result = false;
                // The app message goes out only when a reason was given, matching ThemBlockStatus.
                if (this.txtThemResult.InnerText != "")
                {
                    sendSystemMsg();
                }
            }
        }

        private void sendSystemMsg()
        {
            MessageService Messageservice = new MessageService();
            Messageservice.AddMsg(new AddMsgInput()
            {
                Title = "您的千百应工人端账号现已解冻，账号恢复使用权限；请您严格按照千百应平台标准对客户进行服务！",
                Content = txtThemResult.InnerText.Trim(),
                MessageType = RENVENIX.Common.DTEnum.MessageType.冻结和解冻消息,
                UserId = Guid.Parse(id),
                MsgGetType = MsgGetType.推送,
                SendType = MsgSendType.公告,
                OrderNo = "1",
                OrderTypes = (int)OrderType.货物预约
            });
        }
        /// <summary>
        /// 管理员解冻工人
        /// </summary>
        private void ThemBlockStatus()
        {
            WorkerBlockRecord recode = new WorkerBlockRecord();
            recode.remarks = this.txtThemResult.InnerText;

            Guid userId = Guid.Parse(id);
            // The raw text is compared, so whitespace alone counts as a reason.
            if (recode.remarks == "")
            {
                JscriptMsg("解冻原因不能为空！", "driver_list.aspx");
            }
            else
            {
                List<WorkerBlockRecord> userList = new WorkerBlockRecordService().getManagerUser(userId);
                foreach (WorkerBlockRecord item in userList)
                {
                    // Each pass overwrites managerUser, so only the last record from
                    // getManagerUser decides it. For example, admin "b" with a last record managed
                    // by "a" gives "b,a"; if that record is "b" it stays "b". With no records it
                    // stays null.
                    if (item.managerUser == this.GetAdminInfo().user_name)
                    {
                        recode.managerUser = item.managerUser;
                    }
                    else
                    {
                        recode.managerUser = this.GetAdminInfo().user_name + "," + item.managerUser;
                    }
                }
                // Formatting and reparsing drops the sub-second part of the current time.
                recode.finishedTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                new WorkerBlockRecordService().UpdateUserBlockRecode(recode.finishedTime, recode.remarks, recode.managerUser, userId);
                // This local is separate from the page field named result. The text message is
                // sent only when the update reports at least one row.
                int result = new WorkerBlockRecordService().UpdateThemBlock(userId);
                if (result > 0)
                {
                    WorkerBlockRecordService recordService = new WorkerBlockRecordService();
                    var worker = RENVENIX.Content.Service.AppService.UserWorkerService.GetById(userId.ToString());
                    // The worker is loaded again so the phone number comes from the stored record.
                    recordService.SendUnfreezeMsg(worker.tel);
                }
            }
        }

        /// <summary>
        /// 不解冻
        /// </summary>
        private void ThemBlockStatusAndDeleteRecord()
        {
            // Guid.Parse throws before anything is changed if id is not a Guid.
            Guid userId = Guid.Parse(id);
            UserWorker model = new UserWorkerService().GetById(userId.ToString());
            model.isBlock = false;
            // Only the record that getNewRecord returns is deleted. When it returns null, only the
            // worker is saved.
            WorkerBlockRecord newModel = new WorkerBlockRecordService().getNewRecord(userId);
            if (newModel != null)
            {
                new WorkerBlockRecordService().Delete("where id=@0", newModel.id);
            }
            // Saves the model loaded above, now carrying isBlock false.
            new UserWorkerService().Save(model);
        }
    }
}
