/*
 * Shows one feedback entry with its pictures and processing history, and lets a manager record a
 * processing step. Page_Load runs on every request, including the postback from the submit button,
 * so id and model are already loaded when btnSubmit_Click runs. That handler adds a history row,
 * marks the feedback when status 1 is chosen, and sends the reply text to the user as a system
 * message.
 */
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
using RENVENIX.Common;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace RENVENIX.Web.admin.other
{
    public partial class feedback_edit : ManagePage
    {
        public Feedback model = new Feedback();
        public string id = string.Empty;
        public List<string> PictureList;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.id = DTRequest.GetString("id");//id
            string action = DTRequest.GetString("action");
            this.model = new FeedbackService().GetModel(id.ToGuid());//模型
            // A missing record throws rather than rendering an empty page.
            if (model == null)
            {
                throw new BybExecptionExt("查看的内容不存在");
            }
            //拆分图片
            PictureList = string.IsNullOrWhiteSpace(model.contentPicture) ? new List<string>() : new List<string>(model.contentPicture.Split(','));
            // Processing steps recorded for this feedback id fill the repeater.
            List<FeedBackProcessDetail> pstaionList = new FeedBackProcessDetailService().GetListById(id.ToGuid());
            rptList.DataSource = pstaionList;
            rptList.DataBind();
            // action=show makes the page read-only by hiding the submit button and both input
            // controls.
            if (action == "show")
            {
                btnSubmit.Visible = false;
                rbStatus.Visible = false;
                txtStatusMsg.Visible = false;
            }
        }
        /// <summary>
        /// Maps status "1" to the handled label and any other value, including null, to pending.
        /// </summary>
        public string GetFeedBackStatusName(string status)
        {
            switch (status)
            {
                case "1":
                    return "已处理";
                default:
                    return "待处理";
            }
        }
        /// <summary>
        /// 提交处理意见
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The new history row records the admin user name, the reply text and the chosen
            // status, stamped with the server's local time.
            FeedBackProcessDetail m = new FeedBackProcessDetail();
            m.managerId = GetAdminInfo().user_name;
            m.feedbackId = id.ToGuid();
            m.statusMsg = txtStatusMsg.InnerText;
            // status stores the position of the chosen radio item, while the check below uses the
            // item's value.
            m.status = Convert.ToInt32(rbStatus.SelectedIndex);
            m.remorks = "";
            m.updateTime = DateTime.Now;
            new FeedBackProcessDetailService().Add(m);
            // Only value 1 calls Edit on the feedback itself; any other choice only adds the
            // history row.
            if (rbStatus.SelectedValue == "1")
            {
                new FeedbackService().Edit(id.ToGuid());
            }
            // The reply is routed by userType: 1 as a customer message, 2 and 3 as driver messages
            // with appType 2 or 3. Any other type sends nothing.
            if(model.userType==1)
            {
                new OrderService().SendSysMsg(model.userId, "", txtStatusMsg.InnerText, DTEnum.MsgGetType.Customer);
            }
            else if(model.userType==2)
                new OrderService().SendSysMsg(model.userId, "", txtStatusMsg.InnerText, DTEnum.MsgGetType.Driver,appType:2);
            else if(model.userType==3)
                new OrderService().SendSysMsg(model.userId, "", txtStatusMsg.InnerText, DTEnum.MsgGetType.Driver, appType: 3);
        }
    }
}
