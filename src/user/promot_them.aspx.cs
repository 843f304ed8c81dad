/*
 * Lets an admin lift a business user's block. The click loads the user by the query-string id, and
 * ThemBlockStatus runs only for a user that exists and is blocked. It rejects an empty reason,
 * writes the finish time, remarks and manager names through UpdateUserBlockRecode, calls
 * UpdateThemBlock, and texts the user when rows changed. A push message carrying the reason
 * follows when the reason is not empty.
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
    public partial class promot_them : ManagePage
    {
        public List<UserBlockRecord> UserBlockList = new List<UserBlockRecord>();
        private string id;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request so the click handler has it. Guid.Parse throws on a missing or
            // malformed value.
            id = Request.QueryString["id"];
            if (!IsPostBack)
            {

            }
        }
        public bool result = false;
        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            var model = RENVENIX.Content.Service.AppService.UserBusinessService.GetById(id);
            // A null user or one that is not blocked ends the click with no change.
            if (model?.isBlock == true)
            {
                ThemBlockStatus();
                result = false;
                // The message is sent only when a reason was given.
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
                Title = "您的千百应司机端账号现已解冻，账号恢复使用权限；请您严格按照千百应平台标准对客户进行服务！",
                Content = txtThemResult.InnerText.Trim(),
                MessageType = RENVENIX.Common.DTEnum.MessageType.冻结和解冻消息,
                UserId = Guid.Parse(id),
                MsgGetType = MsgGetType.推送,
                SendType = MsgSendType.公告,
                OrderNo = "1"
            });
        }
        /// <summary>
        /// 管理员解冻司机
        /// </summary>
        private void ThemBlockStatus()
        {
            UserBlockRecord recode = new UserBlockRecord();
            recode.remarks = this.txtThemResult.InnerText;

            Guid userId = Guid.Parse(id);
            // The raw text is compared, so whitespace alone passes and the pushed content ends up
            // blank after Trim.
            if (recode.remarks == "")
            {
                JscriptMsg("解冻原因不能为空！", "driver_list.aspx");
            }
            else
            {
                List<UserBlockRecord> userList = new UserBlockRecordService().getManagerUser(userId);
                foreach (UserBlockRecord item in userList)
                {
                    // Only the last record from getManagerUser decides managerUser. For example,
                    // admin "b" with a last record of "a" gives "b,a". With no records it stays
                    // null.
                    if (item.managerUser == this.GetAdminInfo().user_name)
                    {
                        recode.managerUser = item.managerUser;
                    }
                    else
                    {
                        recode.managerUser = this.GetAdminInfo().user_name + "," + item.managerUser;
                    }
                }
                // Reparsing the formatted time drops fractions of a second.
                recode.finishedTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                new UserBlockRecordService().UpdateUserBlockRecode(recode.finishedTime, recode.remarks, recode.managerUser, userId);
                // This local is separate from the page field result; the text goes out only when
                // at least one row was updated.
                int result = new UserBlockRecordService().UpdateThemBlock(userId);
                if (result > 0)
                {
                    UserBlockRecordService recordService = new UserBlockRecordService();
                    // The user is reloaded to get the stored phone number for the text message.
                    var shipper = RENVENIX.Content.Service.AppService.UserBusinessService.GetById(userId.ToString());
                    recordService.SendUnfreezeMsg(shipper.tel);
                }
            }
        }
    }
}
