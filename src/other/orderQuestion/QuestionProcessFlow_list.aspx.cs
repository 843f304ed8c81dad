/*
 * Shows one question record and its processing steps, both looked up by the request's no value
 * converted to a Guid, on the first GET only. The two helpers turn a category id into its name and
 * a status code into a label for display.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;

namespace RENVENIX.Web.admin.other.orderQuestion
{
    public partial class QuestionProcessFlow_list : ManagePage
    {
        public QuestionRecordLog QuestionLog =new QuestionRecordLog();
        public List<QuestionProcessFlow> QuestionFlow = new List<QuestionProcessFlow>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Show();
            }
        }
        public void Show()
        {
            string no = DTRequest.GetString("no");

            QuestionLog = new QuestionRecordLogService().GetModelByNo(StringExt.ToGuid(no));

            QuestionFlow = new QuestionProcessFlowService().GetListByNo(StringExt.ToGuid(no));
        }

        public string GetQuestionType(string id)
        {
            // Each call queries the category service, and an id with no category gives null
            // through ?.
            return new QuestionCategoryService().GetModelById(StringExt.ToGuid(id.ToString()))?.name;
        }
        public string GetQuestionStatus(int type)
        {
            string status = "";
            // Codes other than 0, 1 and 2 give an empty string.
            switch (type)
            {
                case 0:
                    status = "待解决";
                    break;
                case 1:
                    status = "已解决";
                    break;
                case 2:
                    status = "其他";
                    break;
            }
            return status;
        }
    }
}
