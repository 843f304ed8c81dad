/*
 * Approves a driver's monthly car-sticker check; id is the driver's user id from the query. The
 * confirm button sends the driver a message with the text typed in txtThemResult. It stores that
 * same text as the remark on the driver's newest validation record and may create a bond award
 * record. A script then shows an alert and closes the window.
 */
using RENVENIX.Common;
using RENVENIX.Common.Dto;
using static RENVENIX.Common.DTEnum;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user.car_verify
{
    public partial class verify_agree : ManagePage
    {
        /// <summary>
        /// The driver's user id, read again on every request, including the button postback.
        /// </summary>
        public string id;
       
        protected void Page_Load(object sender, EventArgs e)
        {
            

            id = Request.QueryString["id"].ToString();
        }

        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            // The message is sent first and parses id as a Guid, so an id that is not a Guid
            // throws before the remark or award steps run.
            SendMessageToDriver();
            SaveAgreeReason();
            SaveVerityBond();
            System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), "closeWin", "<script>window.alert('已将消息发送至司机！');this.close();</script>", false);
        }
        /// <summary>
        /// 保存申请意见
        /// </summary>
        private void SaveAgreeReason()
        {
            // Only the newest record for this id is changed, and nothing happens when there is
            // none.
            var record= new DriverValidateHistoryRecordService().GetDriverValidateNewRecordById(id);
            if (record != null)
            {
                record.remorks = txtThemResult.InnerText.Trim();
                new DriverValidateHistoryRecordService().UpdateRemorksById(record.remorks,id);
            }

        }
        /// <summary>
        /// 发送消息给司机
        /// </summary>
        private void SendMessageToDriver()
        {

            new MessageService().AddMsg(new AddMsgInput()
            {
                Title = $"司机师傅你好，您本月的车贴验证现已通过，感谢您对捷运达平台的支持！携手并进，让搬运更美好！",
                Content = txtThemResult.InnerText.Trim(),
                MessageType = MessageType.CarPastePop,
                UserId = Guid.Parse(id),
                MsgGetType = MsgGetType.CarPasteMessage,
                SendType = MsgSendType.PersonnelApprove,
                OrderNo = "1",
                OrderTypes = 1,

            },"");
        }
        /// <summary>
        /// 验证通过，给与保证金
        /// </summary>
        private void SaveVerityBond()
        {
            var model = new UserBusinessService().GetById(id);
            // An award is considered only for an existing user whose baseInfoStatus is 1.
            if (model != null && model.baseInfoStatus == 1)
            {
                //根据车型编码，查车型id
                Guid carId = new CarTypeDictionaryService().GetModelByCarCode(model.carType.ToString()).id;
                //城市
                string cityId = new AreaService().GetIdByName(model.city)?.cityId.ToString();
                // The car code has been mapped to a car-type id and the city name to a city id;
                // this pair must have a validation setting.
                var setting = new DriverValidateSettingService().getModel(cityId, carId.ToString());
                var record = new DriverValidateHistoryRecordService().GetDriverValidateNewRecordById(id);
                //验证通过，是要在该城市有开通车型时（1页面配置了车型，并且配置在有效车贴时间段2本次提交时间在配置的车贴有效时间段中），给与保证金
                if (setting != null && record != null)
                {
                   
                    // Both bounds are inclusive. End times saved by carverify_edit are already
                    // midnight after the chosen end day, so a record inserted on that end day
                    // still qualifies.
                    if (record.insertTime <= setting.endValidateTime && record.insertTime >= setting.startValidateTime)
                    {
                        
                        //获取保证金
                        var Award = new DriverAwardSetttingService().GetModelByAreaIdAndCarTypeId(cityId, carId);
                        // Nothing is paid when there is no award setting for this city and car
                        // type.
                        if (Award != null)
                        {
                            //验证是否获取过保证金
                            int count = new DriverAwardRecordService().IsRepeat(id);
                            // Continues only when IsRepeat returns zero or less for this user.
                            if (count <= 0)
                            {
                                decimal rewardMoney = Award.awardAmount;//获取的奖励
                                /*如果是第一次制作车贴*/
                                var check = new DriverAwardRecordService().GetDriverAwardRecordByUserId(id);
                                /*如果之前没有领取过，需要计算日期*/
                                if (check == null)
                                {
                                    // Days left in the current month. The first of the month at
                                    // midnight, plus one month, minus one second, gives the
                                    // month's last second; subtracting now and taking whole Days
                                    // truncates. At noon on the 10th of a 30-day month that is 20
                                    // days 11:59:59, so 20.
                                    int day = (DateTime.Now.AddDays(-DateTime.Now.Day + 1).Date.AddMonths(1).AddSeconds(-1) - DateTime.Now).Days;
                                    // A first award is prorated on a 30-day basis whatever the
                                    // month's length: an amount of 300 with 20 days left gives 300
                                    // / 30 * 20 = 200.
                                    rewardMoney = (rewardMoney / 30) * day;
                                }
                                // The record copies the user's tel, name, totalBalance and city
                                // name as they are at this moment.
                                DriverAwardRecord awardrecord = new DriverAwardRecord
                                {
                                    userId = StringExt.ToGuid(id),
                                    createTime = DateTime.Now,
                                    awardAmount = rewardMoney,
                                    tel = model.tel,
                                    dealTime = null,
                                    name = model.name,
                                    totalBalance = model.totalBalance,
                                    applyStatus = 1,
                                    reason = "",
                                    remark = model.city
                                };
                                new DriverAwardRecordService().Add(awardrecord);
                            }
                        }
                    }
                }
            }
        }
    }
}
