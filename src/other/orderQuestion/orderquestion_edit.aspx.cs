/*
 * Shows and edits the problem record tied to an order number taken from the orderNo query value,
 * together with its history of processing steps. On first load it fills the controls from the
 * stored record and binds the category list. On submit it first creates or updates the record,
 * then appends one processing step that points to the record's id. Record content is stored
 * HTML-encoded and decoded for the text area, while step messages are stored as typed and encoded
 * when shown.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.orderQuestion
{
    public partial class orderquestion_edit : ManagePage
    {
        /// <summary>
        /// Set by SaveOrUpdateQsRecord to the record it saves.
        /// </summary>
        public QuestionRecordLog QuestionRecordlog;
        public string orderNumber = string.Empty;
        /// <summary>
        /// Processing steps for the record; the list stays empty when no record exists for the
        /// order number.
        /// </summary>
        public List<QuestionProcessFlow> QuestionFlow = new List<QuestionProcessFlow>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, because the save methods find the record
            // by this number.
            this.orderNumber = Common.DTRequest.GetString("orderNo").ToString();
            if (!IsPostBack)
            {
                // ShowData runs before DropBind, so the category it assigns to questionType is
                // applied when the list items are bound.
                ShowData();
                DropBind();
            }
        }
        private void ShowData()
        {
            QuestionRecordLog item = new QuestionRecordLogService().GetModelByNumber(orderNumber);
            if (item != null)
            {
                QuestionFlow = new QuestionProcessFlowService().GetListByNo(item.id);
            }
            QuestionFlow.ForEach(x =>
            {
                // Step messages are encoded here, just before display.
                x.statusMsg = Server.HtmlEncode(x.statusMsg);
            });
            this.orderNo.Text = orderNumber;
            var QuestionRecord = new QuestionRecordLogService().GetModelByNumber(orderNumber);
            if (QuestionRecord != null)
            {

                // The stored order number replaces the query value set just above.
                this.orderNo.Text = QuestionRecord.orderNo;
                this.questionType.SelectedValue = QuestionRecord.category.ToString();
                this.questionStatus.SelectedValue = QuestionRecord.status.ToString();
                this.txtQuestionsInstration.InnerText = Server.HtmlDecode(QuestionRecord.content);
                // A status of "1" hides the submit button, so a record in that state cannot be
                // resubmitted from this page.
                if (QuestionRecord.status == "1")
                {
                    btnSubmit.Visible = false;
                }
            }
        }


        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The record must be saved first: SaveQuestionProcessFlow looks it up by order number
            // to get its id, and for a new order it exists only after this call.
            SaveOrUpdateQsRecord();
            SaveQuestionProcessFlow();
        }

        private void SaveQuestionProcessFlow()
        {
            QuestionRecordLog log = new QuestionRecordLogService().GetModelByNumber(orderNumber);
            QuestionProcessFlow flow = new QuestionProcessFlow();
            flow.managerId = GetAdminInfo().user_name;
            flow.questionId = log.id;
            // A status of "-1" is not copied, so the step's status keeps whatever value a new
            // QuestionProcessFlow starts with.
            if (!this.questionStatus.SelectedValue.Equals("-1"))
            {
                flow.status = System.Convert.ToInt32(this.questionStatus.SelectedValue);
            }
            // The solution text is stored as entered; ShowData encodes it when it is displayed.
            flow.statusMsg = this.txtQuestionsSolve.InnerText;
            flow.remorks = string.Empty;
            flow.updateTime = System.DateTime.Now;
            new QuestionProcessFlowService().Add(flow);
        }

        private void SaveOrUpdateQsRecord()
        {
            QuestionRecordlog = new QuestionRecordLogService().GetModelByNumber(orderNumber);
            if (QuestionRecordlog == null)
            {
                QuestionRecordlog = new QuestionRecordLog();
                // A new record gets an insert time and no update time; an existing record only has
                // its update time refreshed.
                QuestionRecordlog.insertTime = System.DateTime.Now;
                QuestionRecordlog.updateTime = null;
            }
            else
            {
                QuestionRecordlog.updateTime = DateTime.Now;
            }
            QuestionRecordlog.status = this.questionStatus.SelectedValue;
            QuestionRecordlog.orderNo = orderNumber;
            // Encoded on save and decoded in ShowData, so the text area shows the text as it was
            // typed.
            QuestionRecordlog.content = Server.HtmlEncode(this.txtQuestionsInstration.InnerText);
            // Choosing the placeholder entry from DropBind gives the Guid.Empty value here.
            QuestionRecordlog.category = this.questionType.SelectedValue.ToGuid();
            new QuestionRecordLogService().Save(QuestionRecordlog);
        }

        private void DropBind()
        {
            var Dropdata = new QuestionCategoryService().GetList().ToList();
            Dropdata.ForEach(item =>
            {
                item.remorks = Server.HtmlEncode(item.remorks);
            });
            // A placeholder whose value is an empty Guid goes first, so the list opens on it.
            Dropdata.Insert(0, new QuestionCategory() { id = Guid.Empty, name = "问题类型" });
            this.questionType.DataSource = Dropdata;
            this.questionType.DataTextField = "name";
            this.questionType.DataValueField = "id";
            this.questionType.DataBind();
        }
        /// <summary>
        /// Maps step status 0, 1 and 2 to their labels; any other value returns an empty string.
        /// </summary>
        public string GetQuestionStatus(int type)
        {
            string title = "";
            switch (type)
            {
                case 0:
                    title = "待解决";
                    break;
                case 1:
                    title = "已解决";
                    break;
                case 2:
                    title = "其他";
                    break;
            }
            return title;
        }
    }
}
