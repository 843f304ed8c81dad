/*
 * Add, edit and read-only view form for one article. Page_Load reads action and id from the query
 * string, ShowInfo fills the controls from ArticleService on the first GET, and btnSubmit_Click
 * sends the form through DoEdit, which validates and saves. The three client checkboxes are packed
 * into one category code (1 shipper, 2 driver, 4 worker, 3 all three) when saving and unpacked
 * again when showing. The model field lasts only one request, so DoEdit reloads the stored article
 * by id before applying the form.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Text;

namespace RENVENIX.Web.admin.other
{
    public partial class article_edit : ManagePage
    {
        private string code = "article_list";
        /// <summary>
        /// Replaced on every load by the query-string action; any value other than "edit" makes the
        /// submit an insert.
        /// </summary>
        public string action = DTEnums.ActionEnum.Add.ToString();
        public Guid id = Guid.Empty;
        public Content.Model.Article model=new Content.Model.Article();
        protected void Page_Load(object sender, EventArgs e)
        {
            action = DTRequest.GetQueryString("action");
            id = StringExt.ToGuid(DTRequest.GetString("id"));

            if (action == "edit")
            {
                id = StringExt.ToGuid(DTRequest.GetString("id"));
                // An edit whose id comes back as Guid.Empty stops here with an error message and
                // goes back.
                if (Guid.Empty.Equals(id))
                {
                    JscriptMsg("传输参数不正确！", "back");
                    return;
                }
            }
            if (!IsPostBack)
            {
                if (action == "edit")
                {
                    ShowInfo(id);
                }

                if(action=="look")
                {
                    // "look" shows the same data in read-only form.
                    ShowInfo(id,true);
                }
            }
        }

        #region 赋值操作=================================
        public void ShowInfo(Guid id,bool IsLook=false)
        {
            model = new ArticleService().GetModel(id);
             
            this.txtContent.Value = model.content;
            this.txtTitle.Text = model.title;
            this.ddlDictionaryTypeDesc.SelectedValue = model.location;

            // Read-only mode hides the submit button and disables the title, shipper, driver and
            // location controls.
            if (IsLook)
            {
                this.txtContent.Disabled = false;
                this.txtTitle.Enabled = false;
                this.cbShipper.Enabled = false;
                this.cbDriver.Enabled = false;
                this.btnSubmit.Visible = false;
                this.ddlDictionaryTypeDesc.Enabled = false;
            }
            
            // Decoding mirrors DoEdit: 1, 2 and 4 tick one box each, and 3 ticks all three.
            if (model.category == 1)
            {
                cbShipper.Checked = true;
            }
            if (model.category == 2)
            {
                cbDriver.Checked = true;
            }
            if (model.category == 4)
            {
                cbWorker.Checked = true;
            }
            if (model.category == 3)
            {
                cbShipper.Checked = true;
                cbDriver.Checked = true;
                cbWorker.Checked = true;
            }
        }
        #endregion

        #region 增加操作=================================
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (action == "edit")
            {//修改
                if (!DoEdit(id))
                {
                    return;
                }
                JscriptMsg("修改信息成功！", "article_list.aspx");
            }
            else
            {//添加
                // Guid.Empty keeps the new Article created by the field initializer instead of
                // loading one.
                if (!DoEdit(Guid.Empty))
                {
                    return;
                }
                 JscriptMsg("添加信息成功！", "article_list.aspx");
            }
        }

        public bool DoEdit(Guid id)
        {
            if (!Guid.Empty.Equals(id))
            {
                model = new ArticleService().GetModel(id);
            }
            // Uniqueness is checked only when the title changed, so re-saving an edit with its own
            // title does not clash with itself.
            var isRepeatTitle = false;
            if (model.title != this.txtTitle.Text.Trim())
            { //标题变化时判断不重复
                isRepeatTitle = new ArticleService().IsRepeatTitle(this.txtTitle.Text);
            }
            if (isRepeatTitle)
            {
                JscriptMsg("标题不能重复！", "");
                return false;
            }
            // Later checks overwrite earlier ones, so only a single box or all three get their own
            // code: shipper+driver ends as 2, shipper+worker as 4, and all three as 3.
            model.category = 0;
            if (cbShipper.Checked)
            {
                model.category = 1;
            }
            if (cbDriver.Checked)
            {
                model.category = 2;
            }
            if (cbWorker.Checked)
            {
                model.category = 4;
            }
            if (cbShipper.Checked && cbDriver.Checked && cbWorker.Checked)
            {
                model.category = 3;
            }
            model.content = this.txtContent.Value;
            model.title = this.txtTitle.Text;
            // The time is reset on every save, edits included.
            model.createTime = DateTime.Now;
            model.location =this.ddlDictionaryTypeDesc.SelectedValue;
            // These checks run before Save, so a missing client or empty content persists nothing.
            if (model.category == 0)
            {
                JscriptMsg("请选择客户端！", "");
                return false;
            }
            if (string.IsNullOrEmpty(model.content))
            {
                JscriptMsg("请填写内容！", "");
                return false;
            }
            // The same Save call serves both the new and the reloaded model.
            new ArticleService().Save(model);
            return true;
        }
        #endregion
    }
}
