/*
 * Creates or edits a customer-centre question, its answer, and the unsolved-reason options linked
 * to it. Page_Load loads the unsolved-reason list on every request. On first load it fetches the
 * question by the "id" query value, or uses an empty one. Only with action "edit" does Show fill
 * the controls and put the already linked reason ids into hidValue. On submit the question is
 * saved first. Its reason links are then rebuilt from the posted "chkReason" check boxes, and a
 * success message sends the user to the settings list.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.customerCenter
{
    public partial class customerquestionsetting_edit : ManagePage
    {
        public string id = string.Empty;
        public string action = string.Empty;
        public List<CustomerCenterUnsolved> CustomerUnsolvedList;
        public CustomerCenterQuestion model;
        protected void Page_Load(object sender, EventArgs e)
        {
            action = DTRequest.GetString("action");
            id = DTRequest.GetString("id");
            // Loaded on postbacks too; the page's own code does not read this list again after
            // loading it.
            CustomerUnsolvedList = new CustomerCenterUnsolvedService().GetListById(id.ToGuid());
            if (!IsPostBack)
            {
                this.model = new CustomerCenterQuestionService().GetModel(id.ToGuid());
                if (model == null)
                {
                    this.model = new CustomerCenterQuestion();
                }
                if (this.action == "edit")
                {
                    this.Show();
                }
            }
        }

        #region 显示编辑内容
        private void Show()
        {
            // Receive types "1" and "3" keep their question type in the B drop-down; every other
            // type uses the C drop-down.
            rbReciveType.SelectedValue = model.reciveType;
            if (model.reciveType == "1" || model.reciveType == "3")
            {
                ddlStarLevelB.SelectedValue = model.questionType.ToString();
            }
            else
            {
                ddlStarLevelC.SelectedValue = model.questionType.ToString();
            }
            this.txtDescribetion.Text = model.describe;
            this.txtContent.InnerText = model.answer;
            List<CustomerCenterUnsolvedCorrelation> listCCo = new CustomerCenterUnsolvedCorrelationService().GetListById(id.ToGuid());
            string str = "";
            // Builds a comma-separated id list; for two linked reasons A and B the loop gives
            // "A,B," and the trailing comma is trimmed to "A,B".
            foreach (CustomerCenterUnsolvedCorrelation correlation in listCCo)
            {
                if (correlation != null)
                {
                    str += correlation.customerCenterUnsolvedId.ToString() + ",";
                }
            }
            this.hidValue.Value = str.TrimEnd(new char[]
            {
                ','
            });
        }
        #endregion

        #region 保存问题答案
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            SaveQuestionAndAnswerOrUnsolved();
        }
        /// <summary>
        /// 保存问题答案
        /// </summary>
        private void SaveQuestionAndAnswerOrUnsolved()
        {
            //新增、查询对象
            CustomerCenterQuestion customerCenterQuestionModel = new CustomerCenterQuestionService().GetModel(id.ToGuid());
            // When no question matches the id, a new one is created with updateTime left null.
            if (customerCenterQuestionModel == null)
            {
                customerCenterQuestionModel = new CustomerCenterQuestion();
                customerCenterQuestionModel.updateTime = null;
            }
            // A receive type other than "1", "2" or "3" leaves questionType unchanged.
            if (this.rbReciveType.SelectedValue == "1" || this.rbReciveType.SelectedValue == "3")
            {
                customerCenterQuestionModel.questionType = Convert.ToInt32(this.ddlStarLevelB.SelectedValue);
            }
            else if (this.rbReciveType.SelectedValue == "2")
            {
                customerCenterQuestionModel.questionType = Convert.ToInt32(this.ddlStarLevelC.SelectedValue);
            }
            customerCenterQuestionModel.reciveType = this.rbReciveType.SelectedValue;
            // createTime is set to the current time on every save, including edits.
            customerCenterQuestionModel.createTime = DateTime.Now;
            customerCenterQuestionModel.describe = this.txtDescribetion.Text;
            customerCenterQuestionModel.answer = this.txtContent.InnerText;
            new CustomerCenterQuestionService().Save(customerCenterQuestionModel);

            // GetValues returns null when no chkReason box was posted, and then no links are
            // added.
            string[] chkClass = Request.Form.GetValues("chkReason");
            CustomerCenterUnsolvedCorrelation model = new CustomerCenterUnsolvedCorrelationService().GetModel(id.ToGuid());


            // In edit mode all existing links for this question are deleted before the checked
            // ones are added, so the saved set matches the form exactly.
            if (this.action == "edit")
            {
                new CustomerCenterUnsolvedCorrelationService().DeleteByQuestionId(id.ToGuid());
            }
            if (model == null)
            {
                model = new CustomerCenterUnsolvedCorrelation();
            }
            if (chkClass != null)
            {
                // The same correlation object is reused for each checked item; only its question
                // and reason ids change before each Add.
                foreach (string item in chkClass)
                {
                    model.customerCenterQuestionId = customerCenterQuestionModel.id;
                    model.customerCenterUnsolvedId = StringExt.ToGuid(item);
                    new CustomerCenterUnsolvedCorrelationService().Add(model);
                }
            }

            JscriptMsg("保存成功！", "customerquestionsetting_list.aspx");
        }
        #endregion
    }
}
