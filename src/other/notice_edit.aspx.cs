/*
 * Adds, edits or shows a notice, depending on the action query value. Page_Load reads action and
 * id, and ShowInfo fills the form from the stored notice. btnSubmit_Click hands the form to
 * DoEdit, which validates it and saves it through NoticetblService. The model field carries the
 * notice between loading and saving within a request.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using static RENVENIX.Common.DTEnums;

namespace RENVENIX.Web.admin.other
{
    public class notice_edit : ManagePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.DropDownList ddlDictionaryTypeDesc;
        protected System.Web.UI.WebControls.DropDownList ddlUsertype;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtContent;
        protected System.Web.UI.WebControls.Button btnSubmit;

        /// <summary>
        /// Overwritten from the query in Page_Load: "edit" and "look" load a notice, and any other
        /// value leaves the form empty for a new one.
        /// </summary>
        public string action = ActionEnum.Edit.ToString();
        public Noticetbl model = new Noticetbl();
        string code = "notice_list";
        /// <summary>
        /// new Guid() equals Guid.Empty until Page_Load parses the id query value.
        /// </summary>
        public Guid id = new Guid();


        protected void Page_Load(object sender, EventArgs e)
        {
            action = DTRequest.GetQueryString("action");
            id = DTRequest.GetString("id").ToGuid();

            // Editing needs a valid id; Guid.Empty (from a missing or unparsable id) calls
            // JscriptMsg and returns before any form binding. This check also runs on postbacks,
            // so a submit with a bad id is stopped too.
            if (action == "edit")
            {
                id = DTRequest.GetString("id").ToGuid();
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
                if (action == "look")
                {
                    ShowInfo(id, true);
                }
            }
        }

        #region 赋值操作=================================
        /// <summary>
        /// Fills the form from the notice with this id. In look mode the title and type controls
        /// are disabled and the submit button is hidden, so the form cannot be saved.
        /// </summary>
        public void ShowInfo(Guid id, bool IsLook = false)
        {
            model = (new NoticetblService()).GetModel(id);

            txtContent.Value = model.intro;
            txtTitle.Text = model.title;
            ddlDictionaryTypeDesc.SelectedValue = model.type.ToString();
            ddlUsertype.SelectedValue = model.userType.ToString();
            if (IsLook)
            {
                txtContent.Disabled = false;
                txtTitle.Enabled = false;
                btnSubmit.Visible = false;
                ddlDictionaryTypeDesc.Enabled = false;
            }
        }

        #endregion

        #region 保存操作=================================================
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (action == "edit")
            {
                if (!DoEdit(id))
                {
                    return;
                }
                JscriptMsg("修改信息成功！", "notice_list.aspx");
            }
            else {


                // Guid.Empty tells DoEdit to fill the blank model from the field initializer
                // instead of loading a stored notice.
                if (!DoEdit(Guid.Empty))
                {
                    return;
                }
                JscriptMsg("添加信息成功！", "notice_list.aspx");
            }
        }
        #endregion


        /// <summary>
        /// Copies the form into model and saves it only if a client type is chosen and content is
        /// filled in. On failure it calls JscriptMsg and returns false, so btnSubmit_Click shows no
        /// success message.
        /// </summary>
        public bool DoEdit(Guid id)
        {
            //判断参数是否正确
            if (!Guid.Empty.Equals(id))
            {
                model = (new NoticetblService()).GetModel(id);
            }

            model.type = ddlDictionaryTypeDesc.SelectedValue.ToInt();//类型
            model.intro = txtContent.Value;
            model.title = txtTitle.Text;
            // createTime is reset on every save, edits included, so an edited notice moves to the
            // top of notice_list's createtime-descending order.
            model.createTime = System.DateTime.Now; 
            model.userType = ddlUsertype.SelectedValue.ToInt();

            //验证信息
            if (model.userType == 0)
            {
                JscriptMsg("请选择客户端！", "");
                return false;
            } 
              
            else if (string.IsNullOrEmpty(model.intro))
            {
                JscriptMsg("请填写内容！", "");
                return false;
            }


            else
            {
                new NoticetblService().Save(model);

                return true;
            }
        }
    }
}
