/*
 * Edits a driver-school setting: title, picture, type, location, sort order, link text and body.
 * On the first request, the entry named by the id query value is loaded, and Show fills the form
 * only when action is edit. Saving validates the two dropdowns and parses the sort box. It deletes
 * any stored entry with that id, then adds the object again with the form values, so an edit is a
 * delete followed by an add.
 */
using RENVENIX.Common;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public class driverschoolsetting_edit : ManagePage
    {
        protected HtmlForm form1;
        protected TextBox txtTitle;
        protected TextBox txtContents;
        protected TextBox txtPictureId;
        protected DropDownList ddlType;
        protected DropDownList ddlLocation;
        protected TextBox txtSort;
        protected HtmlTextArea txtContent;
        protected TextBox txtLink;
        protected Button btnSubmit;

        #region 构造函数 ============开始
        public DriverSchoolSetting model = new DriverSchoolSetting();
        /// <summary>
        /// Holds the picture HTML that Show builds, for the markup to render.
        /// </summary>
        public string pictureDriverSchool = string.Empty;
        public string id = string.Empty;
        #endregion
        #region 窗口加载 ============开始
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                id = DTRequest.GetString("id");
                string action = DTRequest.GetString("action");
                model = new DriverSchoolSettingService().GetModel(StringExt.ToGuid(id));
                if (model == null)
                    model = new DriverSchoolSetting();

                if (action == "edit")
                {
                    Show();
                }
            }
        }
        #endregion
        #region 绑定视图 ============开始
        /// <summary>
        /// txtLink shows the content field and the textarea shows contents; SaveDriverSchoolSetting
        /// writes them back the same way. The dropdowns are set from the stored type and location
        /// numbers.
        /// </summary>
        public void Show()
        {
            this.txtTitle.Text = this.model.title;
            this.pictureDriverSchool = this.GetPictureHtml(this.model.picture, 0);
            this.txtPictureId.Text = this.model.picture;
            this.ddlType.SelectedValue = this.model.type.ToString();
            this.ddlLocation.SelectedValue = this.model.location.ToString();
            this.txtSort.Text = this.model.sortId.ToString();
            this.txtLink.Text = this.model.content;
            this.txtContent.Value = this.model.contents;
        }
        #endregion
        #region 数据查询与写入 ======开始
        protected void btnSubmit_Click1(object sender, EventArgs e) {
            SaveDriverSchoolSetting();
        }

        private void SaveDriverSchoolSetting()
        {
            string ID = DTRequest.GetString("id");
            // A dropdown value below zero counts as no choice, so the message is shown and nothing
            // is saved.
            if (StringExt.ToInt(ddlType.SelectedValue) < 0) { JscriptMsg("请选择所属类别！"); return; }
            if (StringExt.ToInt(ddlLocation.SelectedValue) < 0) { JscriptMsg("请选择所属位置！"); return; }
            // int.Parse throws if the sort box is empty or not a number.
            int sortId = int.Parse(this.txtSort.Text);
            // If the entry exists, its row is deleted, and the same object, with updateTime set,
            // is added again below. If it does not exist, a new object is built instead.
            DriverSchoolSetting m = new DriverSchoolSettingService().GetModel(StringExt.ToGuid(ID));
            if (m == null)
            {
                m = new DriverSchoolSetting();
            }
            else
            {
                m.updateTime = DateTime.Now;
                new DriverSchoolSettingService().DeleteById(StringExt.ToGuid(ID));
            }
            m.title = this.txtTitle.Text;
            m.picture = this.txtPictureId.Text;
            m.content = this.txtLink.Text;
                m.contents = this.txtContent.Value;
            m.type = int.Parse(ddlType.SelectedValue);
                m.location = int.Parse(ddlLocation.SelectedValue);
            m.sortId = sortId;
            // createTime is reset on every save, edits included, and remorks is always cleared.
            m.createTime = DateTime.Now;
            m.remorks = "";
            new DriverSchoolSettingService().Add(m);

            JscriptMsg("保存成功！", "driverschoolsetting_list.aspx");
        }
        #endregion
    }
}
