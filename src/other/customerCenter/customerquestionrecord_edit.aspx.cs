/*
 * Shows one customer question record chosen by the "id" query value and saves an admin's handling
 * text for it. Page_Load reloads the record from CustomerCenterQuestionRecordService on every
 * request. On first load ShowInfo puts the stored reason into txtStatusMsg and hides the submit
 * button once the record's status is true. btnSubmit_Click sends the text, the current admin's
 * user name and the current time to UpdateOperateUser.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.customerCenter
{
    public partial class customerquestionrecord_edit : ManagePage
    {
        public CustomerCenterQuestionRecord model = new CustomerCenterQuestionRecord();
        public string id = string.Empty;
        public string dealTime = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            id = DTRequest.GetString("id");
            string action = DTRequest.GetString("action");
            // Runs on postbacks as well; GetModel's result is kept in model, and ShowInfo throws
            // when it is null.
            this.model = new CustomerCenterQuestionRecordService().GetModel(id.ToGuid());


            if (!IsPostBack)
            {
                ShowInfo();
            }
        }

        /// <summary>
        /// 反馈状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string GetFeedBackStatusName(string status)
        {
            string reuslt = "0";
            // status must not be null because ToLower is called on it; any value other than
            // "false" in any letter case, such as "True", counts as processed.
            if (status.ToLower() != "false")
            {
                reuslt = "1";
            }
            switch (reuslt)
            {
                case "1":
                    return "已处理";
                default:
                    return "待处理";
            }
        }
        #region 绑定数据
        private void ShowInfo()
        {
            if (this.model == null)
            {
                throw new BybExecptionExt("查看的内容不存在");
            }
            txtStatusMsg.InnerText = this.model.reason;
            // A record already marked processed cannot be submitted again, because the button is
            // hidden.
            if (this.model.status == true)
            {
                btnSubmit.Visible = false;
            }

        }
        #endregion

        #region 保存处理结果
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            CustomerCenterQuestionRecordService service = new CustomerCenterQuestionRecordService();
            // The record is addressed by the query-string id rather than model.id; if GetAdminInfo
            // returns null, a null user name is passed.
            service.UpdateOperateUser(id.ToGuid(), GetAdminInfo()?.user_name, DateTime.Now, txtStatusMsg.InnerText);
        }
        #endregion
    }
}
