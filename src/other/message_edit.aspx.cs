/*
 * Admin page that writes a public message, lets the admin choose recipient groups, cities and car
 * types, and then either queues the message for a timed send or saves it and pushes it to app
 * clients at once. Page_Load checks the admin's view right on "message_list" and fills the active
 * city names and the car type list, which the page markup reads through the public fields.
 * btnSubmit_Click builds one Message from the form and checks that a recipient group and an area
 * were chosen. It then either stores a TimingMessage, or collects device ids for each chosen
 * group, saves the Message and sends the ids in batches through Jpush. Both success paths end by
 * showing a message and redirecting to message_list.aspx.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static RENVENIX.Common.DTEnums;

namespace RENVENIX.Web.admin.other
{
    public partial class message_edit : ManagePage
    {
        /// <summary>
        /// Public so the .aspx markup can read it; it is refilled on every load, postbacks
        /// included.
        /// </summary>
        public List<CarTypeDictionary> carDataInfo = new List<CarTypeDictionary>();
        /// <summary>
        /// Holds the names of active cities only, in cityId order; the local areaList in Page_Load
        /// hides this field, so the loop has to use this. when adding.
        /// </summary>
        public List<string> areaList = new List<string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before any data is loaded, so a caller without the view right never reaches the
            // queries below.
            ChkAdminLevel("message_list", DTEnums.ActionEnum.View.ToString());
            var service = new AreaService();
            // Keeps only rows with status 1 and sorts them by cityId, so the list follows city id
            // order, not name order.
            var areaList = service.GetList().Where(d=>d.status==1).OrderBy(d=>d.cityId).ToList();
            foreach (var item in areaList)
            {
                this.areaList.Add(item.name);
            }
            
            carDataInfo = new CarTypeDictionaryService().GetCarListByStatus();
        }

        /// <summary>
        /// Handles the submit; the area and car values come from the hidden fields hfArea and
        /// hfCarId and are passed on unchanged as strings.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Message model = new Message();
            model.title = this.txtTitle.Text;
            model.content = this.txtContent.Text;          
            // Every message sent from this page is stored with the Public type.
            model.messageType = (int)Content.Model.DTEnums.MessageTypeEnum.Public;
            model. createTime = DateTime.Now;
            model.carcodes = hfCarId.Value;
            model.citys = hfArea.Value;
            model.link = tblink.Text;
            model.topMsg = StringExt.ToInt(rblTop.SelectedValue);
           
            // These checks overwrite getType in turn, so when two boxes are ticked the later one
            // wins: B and W gives W, and B and C gives C. Only all three ticked gives ALLClient.
            if (this.cbSendB.Checked)
            {
                model.getType = (int)Content.Model.DTEnums.MessageGetTypeEnum.B;//司机 

            }
            if (this.cbSendC.Checked)
            {
                model.getType = (int)Content.Model.DTEnums.MessageGetTypeEnum.C;//C端   
            }
            if (this.cbSendW.Checked)
            {
                model.getType = (int)Content.Model.DTEnums.MessageGetTypeEnum.W;//工人端   
            }
            if (this.cbSendB.Checked && this.cbSendC.Checked && this.cbSendW.Checked)
            {
                model.getType = (int)Content.Model.DTEnums.MessageGetTypeEnum.ALLClient;
            }
            // Works the same way: one box gives APP or Sms, and both give APPandSMS; with neither
            // ticked, this code leaves sendType unset.
            if (this.cbApp.Checked) { model.sendType = (int)Content.Model.DTEnums.MessageSendTypeEnum.APP; }
            if (this.cbMsg.Checked) { model.sendType = (int)Content.Model.DTEnums.MessageSendTypeEnum.Sms; }
            if (this.cbApp.Checked && this.cbMsg.Checked) { model.sendType = (int)Content.Model.DTEnums.MessageSendTypeEnum.APPandSMS; }
            
                // Validation runs only after the model is built; a failure shows an alert and
                // nothing is saved.
                if (!this.cbSendB.Checked && !this.cbSendC.Checked && !this.cbSendW.Checked)
                {
                    JscriptMsg("请选择接收方！");
                }
                else if (string.IsNullOrEmpty(hfArea.Value))
                {
                    JscriptMsg("请选择面向区域！");

                }
                else
                {
                // Holds the result of the most recent push call only.
                var flag = false;
                //1 定时
                if (rblSendType.SelectedValue == "1")
                {
                    // Timed sending stores the message for later; on this path no Message row is
                    // saved and nothing is pushed. The queued row gets status 0 and the current
                    // time as insertTime.
                    TimingMessage model1 = new TimingMessage();
                    model1.content =this.txtTitle.Text;
                    model1.getType = model.getType;
                    model1.sendType = model.sendType;
                    model1.insertTime = DateTime.Now;
                    // Convert.ToDateTime throws FormatException for text it cannot parse,
                    // including empty text, which aborts the handler before Add runs.
                    model1.sendTime = Convert.ToDateTime(this.txtStar.Text);
                    model1.areaName = hfArea.Value;
                    model1.carCode = hfCarId.Value;
                    model1.status = 0;
                    model1.remorks = "";
                    new TimingMessageService().Add(model1);
                    JscriptMsg("发送信息成功！", "message_list.aspx");
                }
                else
                {
                    //APP推送
                    if (model.sendType == (int)MessageSendTypeEnum.APP || model.sendType == (int)MessageSendTypeEnum.APPandSMS)
                    {
                        // liveOff is true outside dev and false when ConfigService.IsDev; both it
                        // and appm are passed straight to each push call.
                        bool liveOff = true;
                        long appm = 120;

                        if (ConfigService.IsDev)
                        {
                            liveOff = false;
                        }
                        // Reused by every group block; only IntPushClient collects the ids.
                        string[] strArray7 = null;
                        List<string> IntPushClient = new List<string>();

                        if (this.cbSendC.Checked)
                        {
                            List<UserShipper> list = new List<UserShipper>();
                            if (!string.IsNullOrEmpty(this.hfArea.Value))
                            {
                                list = new UserShipperService().GetUserListByCity(this.hfArea.Value);
                                // Drops empty, literal "null" and null mobileIds and removes
                                // duplicates within this group only. Ids that appear in more than
                                // one group are added once per group. Example: shippers with ids
                                // a, a, "" and null give [a].
                                strArray7 = (from s in Enumerable.Distinct<string>(from p in list where (p.mobileId != "") && (p.mobileId != "null") select p.mobileId).ToArray<string>()
                                             where s != null
                                             select s).ToArray<string>();
                                IntPushClient.AddRange(strArray7);
                            }
                        }

                        if (this.cbSendW.Checked)
                        {
                            List<UserWorker> list = new List<UserWorker>();
                            if (!string.IsNullOrEmpty(this.hfArea.Value))
                            {
                                // The worker lookup also filters by the chosen car codes, while
                                // the shipper lookup above uses only the city.
                                list = new UserWorkerService().GetUserListByCity(this.hfArea.Value, this.hfCarId.Value);
                                strArray7 = (from s in Enumerable.Distinct<string>(from p in list where (p.mobileId != "") && (p.mobileId != "null") select p.mobileId).ToArray<string>()
                                             where s != null
                                             select s).ToArray<string>();
                                IntPushClient.AddRange(strArray7);
                            }
                        }

                        if (this.cbSendB.Checked)
                        {
                            List<UserBusiness> list = new List<UserBusiness>();
                            if (!string.IsNullOrEmpty(this.hfArea.Value))
                            {
                                // The business lookup also passes the value selected in
                                // rblBaseInfoType.
                                list = new UserBusinessService().GetUserListByCity(this.hfArea.Value, this.hfCarId.Value, this.rblBaseInfoType.SelectedValue);
                                strArray7 = (from s in Enumerable.Distinct<string>(from p in list where (p.mobileId != "") && (p.mobileId != "null") select p.mobileId).ToArray<string>()
                                             where s != null
                                             select s).ToArray<string>();
                                IntPushClient.AddRange(strArray7);
                            }
                        }
                        // The message is saved before pushing when at least one device id was
                        // found; otherwise it is still saved, but nothing is pushed.
                        if (IntPushClient.Any())
                        {
                            //保存到数据库
                            new MessageService().Save(model);
 
                            // Logging errors are swallowed so they cannot stop the push.
                            try
                            {
                                StringBuilder sb = new StringBuilder();
                                sb.Append("推送后台系统消息：\r\n");
                                sb.AppendFormat("推送内容:{0}\r\n", model.title);
                                sb.AppendFormat("推送端:{0}\r\n", model.getType== (int)Content.Model.DTEnums.MessageGetTypeEnum.C?"c端": 
                                    model.getType == (int)Content.Model.DTEnums.MessageGetTypeEnum.W ? "工人端" :
                                    model.getType == (int)Content.Model.DTEnums.MessageGetTypeEnum.B ? "司机端" : "三端");
                                sb.AppendFormat("推送数量:{0}\r\n", IntPushClient.Count());
                                sb.AppendFormat("client:{0}\r\n", string.Join(",", IntPushClient));
                                WxPayAPI.Log.Debug("message_edit",sb.ToString(),"");
                            }
                            catch { }

                            //推送的编号分批推送
                            var clientList = new JpushFilter().GetPushItemList(IntPushClient.ToArray());
                            // Each item is one batch that JpushFilter builds from all collected
                            // ids; every batch is sent with the same title.
                            foreach (var item in clientList)
                            {
                                // The second argument picks the target client: "1" for C, "2" for
                                // B and "3" for W. A getType that matches no case, such as one
                                // left unset, sends nothing for that batch.
                                switch (model.getType)
                                {
                                    case (int)MessageGetTypeEnum.C:
                                        flag = Jpush.PushMessageToAll(model.title, "1", null, appm, liveOff, item);
                                        break;
                                    case (int)MessageGetTypeEnum.B:
                                        flag = Jpush.PushMessageToAll(model.title, "2", null, appm, liveOff, item);
                                        break;
                                    case (int)MessageGetTypeEnum.W:
                                        flag = Jpush.PushMessageToAll(model.title, "3", null, appm, liveOff, item);
                                        break;
                                    // All three clients get the same batch, and flag ends up
                                    // holding the result of the last call, the "3" push.
                                    case (int)MessageGetTypeEnum.ALLClient:
                                        flag = Jpush.PushMessageToAll(model.title, "2", null, appm, liveOff, item);
                                        flag = Jpush.PushMessageToAll(model.title, "1", null, appm, liveOff, item);
                                        flag = Jpush.PushMessageToAll(model.title, "3", null, appm, liveOff, item);
                                        break;
                                }


                                // Only batches whose push succeeded are logged.
                                if (flag)
                                {
                                    //记录日志
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append("推送后台系统消息：\r\n");
                                    sb.AppendFormat("推送内容:{0}\r\n", model.title);
                                    sb.AppendFormat("是否推送成功{0}\r\n", flag);
                                    WxPayAPI.Log.Debug("message_edit", sb.ToString(), "");
                                }
                            }
                        }
                        else
                        {
                            //保存到数据库
                            new MessageService().Save(model);
                        }
                    }
                    else
                    {
                        //保存到数据库
                        new MessageService().Save(model);
                    }

                    //短信推送
                    if (model.sendType == (int)MessageSendTypeEnum.Sms || model.sendType == (int)MessageSendTypeEnum.APPandSMS)
                    {
    
                    }

                    // Reached at the end of the immediate path whether or not any push succeeded.
                    JscriptMsg("发送信息成功！", "message_list.aspx");
                }
            
               
            }
        }
     
       
    }
}
