/*
 * Admin popup that rejects a driver's uploaded verification photo. The query-string id identifies
 * the driver. The confirm button first sends that driver a message whose content is the admin's
 * textarea text. It then stores the same text as remarks on the driver's newest validation record.
 * Finally it registers a script that alerts and closes the window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Service;
using System.Security.Cryptography;
using static RENVENIX.Common.DTEnum;
using static RENVENIX.Content.Service.AppService;
using RENVENIX.Content.Model;
using RENVENIX.Content.Dto.driver_certify_view;

namespace RENVENIX.Web.admin.user.car_verify
{
    public partial class verify_disagree : ManagePage
    {
        /// <summary>
        /// Set on every request; serves as the message recipient's Guid and as the key for the
        /// validation record lookup.
        /// </summary>
        public string id;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The query string must carry "id"; ToString is called on its value.
            this.id = Request.QueryString["id"].ToString();    
        }

        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            // The message goes out first, so if it throws, for example when Guid.Parse rejects the
            // id, the remarks are not saved.
            SendMessageToDriver();
            //修改司机验证的记录
            SaveDisagreeReason();
            ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), "closeWin", "<script> window.alert('已将消息发送至司机！');this.close();</script>", false);
        }

        /// <summary>
        /// 保存司机未通过验证的原因
        /// </summary>
        private void SaveDisagreeReason()
        {
            DriverValidateHistoryRecordService driverValidateHistoryRecordService = new DriverValidateHistoryRecordService();
            // When no record is found, nothing is saved and no error is raised.
            Content.Model.DriverValidateHistoryRecord driverValidateHistoryRecord = driverValidateHistoryRecordService.GetDriverValidateNewRecordById(this.id);
            if (driverValidateHistoryRecord!=null)
            {
                driverValidateHistoryRecord.remorks = this.txtThemResult.InnerText.Trim();
                driverValidateHistoryRecordService.UpdateRemorksById(driverValidateHistoryRecord.remorks,this.id);
            }
        }
        /// <summary>
        /// 不同意司机上传的验证图片，发送消息至司机
        /// </summary>
        private void SendMessageToDriver()
        {
            MessageService messageService = new MessageService();
            // The title is fixed text, and the admin's trimmed textarea text becomes the content.
            messageService.AddMsg(new AddMsgInput()
            {
                Title = "司机师傅你好，您本月上传的车贴验证照片未按照样图示例拍照，审核暂不通过，请重新拍照上传，感谢您对畅途平台的支持！携手并进，让搬运更美好！",
                Content = txtThemResult.InnerText.Trim(),
                MessageType = RENVENIX.Common.DTEnum.MessageType.验证提醒,
                UserId = Guid.Parse(this.id),
                MsgGetType = MsgGetType.司机,
                SendType = MsgSendType.指定用户,
                OrderNo = "1",//消息不需要关联订单，随便填写一个订单号。
                OrderTypes = (int)OrderTypes.搬运订单
            }, "");
            return;
        }
    }
}
