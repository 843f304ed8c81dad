/*
 * Creates or edits an exam question together with its answers and answer links. Page_Load reads id
 * and action; on first load Show fills the form from the stored question and its answers, and show
 * mode hides submit. Saving writes the question row first, then answer rows built from the posted
 * txtAnswer fields and the checkItme ticks, then one Subject link row per stored answer of the
 * question.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;
namespace RENVENIX.Web.admin.other.subjectCenter
{
    public partial class subject_edit : ManagePage
    {
        public string id = string.Empty;
        public string action = string.Empty;
        public string[] questionAnswer;
        protected void Page_Load(object sender, EventArgs e)
        {
            id = DTRequest.GetString("id").ToString();
            action = DTRequest.GetString("action").ToString();
            if (!IsPostBack)
            {
                Show();
                DropDownListBind();

                if (action == "show")
                {
                    btnSubmit.Visible = false;
                }
            }
        }

        private void Show()
        {
            if (id != "")
            {
                // An empty id means a new question and leaves the form blank.
                List<V_SubjectInfo> listinfo = new V_SubjectInfoService().GetListById(id.ToGuid());
                if (listinfo != null)
                {
                    var ansList = new SubjetAnswerdService().GetListByQuestionId(id.ToGuid());
                    this.ddlsubcate.SelectedValue = listinfo[0].categoryId.ToString();
                    this.ddlsubtype.SelectedValue = listinfo[0].typeId.ToString();
                    this.ddlsubleavel.SelectedValue = listinfo[0].leavelId.ToString();
                    this.txtQuestionsContent.InnerText = listinfo[0].content;
                    // Answer i ticks checkbox i when it is the standard answer, so checkItme needs
                    // an item at every answer index. The answers are joined into hidValue with
                    // commas: answers A, B and C give "A,B,C".
                    int i = 0;
                    string ansid = "";
                    foreach (SubjetAnswerd subans in ansList)
                    {
                        if (subans.isStandard)
                        {
                            this.checkItme.Items[i].Selected = true;
                        }
                        ansid = ansid + subans.answerd + ",";
                        i++;
                    }
                    hidValue.Value = ansid.TrimEnd(',');
                    ddlClient.SelectedValue = listinfo[0].SubjectQuestion_remorks2;
                }
            }
        }


       
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
           
            SaveQuestionAndAnswer();
           
        }
        private void SaveQuestionAndAnswer()
        {
            // Guid.Empty is the placeholder that DropDownListBind puts at index 0, so leaving
            // either list on it stops the save. The level list is not checked.
            if (ddlsubcate.SelectedValue.Contains(Guid.Empty.ToString()) || ddlsubtype.SelectedValue.Contains(Guid.Empty.ToString()))
                {
                        JscriptMsg("你还有必选项没有选择,无法保存！", "subject_edit.aspx");
                        return;
                  
                    }
            // Holds all posted fields named txtAnswer, in form order. GetValues returns null when
            // none were posted, and the loop below needs at least one.
            string[] ansArray = Request.Form.GetValues("txtAnswer");

            var qModel = new SubjectQuestionService().GetModelById(id.ToGuid());
            if (qModel == null)
            {
                qModel = new SubjectQuestion();
            }
            qModel.categoryId = ddlsubcate.SelectedValue.ToGuid();
            qModel.typeId = ddlsubtype.SelectedValue.ToGuid();
            // The level comes from this fixed GUID, not from ddlsubleavel.
            qModel.leavelId = "dfb7675c-b3ed-4d51-871a-3bd081e69612".ToGuid();
            qModel.content = txtQuestionsContent.InnerText;
            qModel.createTime = DateTime.Now;
            qModel.remorks2 = ddlClient.SelectedValue;
            new SubjectQuestionService().Save(qModel);

            // Looks up an answer by the question's id. In edit mode the question's existing
            // answers are deleted before the new ones are added.
            var ansModel = new SubjetAnswerdService().GetModelById(id.ToGuid());
            if (action =="edit")
            {
                new SubjetAnswerdService().DeleteByQuestionId(id.ToGuid());
            } 
            if (ansModel == null)
            {
                ansModel=new SubjetAnswerd();
            }
            // i indexes both ansArray and checkItme. Example: posted answers x, blank and y store
            // x with checkbox 0 and y with checkbox 2.
            int i = 0;
            foreach (string item in ansArray)
            {
                // Blank answers are skipped; i still advances, so each answer reads its own checkbox.
                if (item!="")
                {
                    if (checkItme.Items[i].Selected)
                    {
                        ansModel.isStandard = true;
                    }
                    else
                    {
                        ansModel.isStandard = false;
                    }
                    ansModel.questiontId = qModel.id;
                    ansModel.createTime = DateTime.Now;
                    ansModel.answerd = item;
                    new SubjetAnswerdService().Add(ansModel);
                }
                i++;
            }
          

            // The Subject links are rebuilt: existing links for the question id are deleted, then
            // one row is added per answer now stored for qModel.id, reusing the same model
            // instance.
            var model = new SubjectService().GetModelById(id.ToGuid());
            if (model == null)
            {
                model = new Subject();
            }
            else
            {
                new SubjectService().DeleteByQuestionId(id.ToGuid());
            }
            var ansidList = new SubjetAnswerdService().GetListById(qModel.id);
            foreach (SubjetAnswerd dr in ansidList)
            {
                model.questionId = qModel.id;
                model.answerdId = dr.id;
                new SubjectService().Add(model);
            }
            JscriptMsg("保存成功！", "subject_list.aspx");
        }
        /// <summary>
        /// Each list gets a Guid.Empty placeholder at index 0, which the save check rejects for
        /// category and type.
        /// </summary>
        private void DropDownListBind()
        {
            var scList = new SubjectCategoryService().GetList().ToList();

            scList.Insert(0, new SubjectCategory() { id = Guid.Empty, name = "题目类型" });
            ddlsubcate.DataSource = scList;
            ddlsubcate.DataTextField = "name";
            ddlsubcate.DataValueField = "id";
            ddlsubcate.DataBind();


            var stList = new SubjectTypeService().GetList().ToList();
            stList.Insert(0, new SubjectType() { id = Guid.Empty, name = "题目归档" });
            ddlsubtype.DataSource = stList;
            ddlsubtype.DataTextField = "name";
            ddlsubtype.DataValueField = "id";
            ddlsubtype.DataBind();

            var slList = new SubjectLeavelService().GetList().ToList();
            slList.Insert(0, new SubjectLeavel() { id = Guid.Empty, name = "题目等级" });
            ddlsubleavel.DataSource = slList;
            ddlsubleavel.DataTextField = "name";
            ddlsubleavel.DataValueField = "id";
            ddlsubleavel.DataBind();
        }
    }
}
