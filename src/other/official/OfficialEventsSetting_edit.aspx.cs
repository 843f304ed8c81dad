/*
 * Creates or edits one official event setting. Page_Load always rebuilds areaList from areas with
 * status 1, ordered by city. On the first GET it loads the record named by the id query value, or
 * a blank one, and copies it into the controls. The record's id travels in hfId, and the submit
 * reloads by that id, checks the title for duplicates when it has changed, copies the controls
 * back and saves.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System.Linq;

namespace RENVENIX.Web.admin.other.official
{
    public partial class OfficialEventsSetting_edit : ManagePage
    {
        public OfficialEventsSetting model = new OfficialEventsSetting();
        public List<string> areaList = new List<string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            //绑定商圈
            List<Area> areaCollection = new AreaService().GetList().Where(m => m.status == 1).OrderBy(m => m.cityId).ToList();
            foreach (Area item in areaCollection)
            {
                areaList.Add(item.name);
            }
            if (!IsPostBack)
            {
                string _id = DTRequest.GetString("id");
                model = new OfficialEventsSettingService().GetModel(StringExt.ToGuid(_id));
                if (model == null)
                {
                    model = new OfficialEventsSetting();
                }
                Show();
            }
        }

        public void Show()
        {
            this.txtTitle.Text = model.title;
            this.txtLink.Text = model.link;
            // The info box is bound to link2, and the submit writes it back there.
            this.txtInfo.Text = model.link2;
            this.hfArea.Value = model.areas;
            this.hfId.Value = model.id.ToString();
            this.litPicture.Text = GetPictureHtml(model.picture, 0);
            this.txtPictureId.Text = model.picture;
            // SelectedValue must match an item in the list, so the stored location, type and order
            // type each need a matching option.
            this.ddladLocation.SelectedValue = model.location.ToString();
            this.ddType.SelectedValue = model.type.ToString();
            this.txtSorted.Text = model.sorted.ToString();
            this.ddOrderType.SelectedValue = model.ordertypes.ToString();

        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            OfficialEventsSetting _model = new OfficialEventsSettingService().GetModel(StringExt.ToGuid(hfId.Value));
            if (_model == null)
            {
                _model = new OfficialEventsSetting();
                // New records start with status 1; an existing record's status is left as it is.
                _model.status = 1;
            }
            //判断说明，标题是否重复
            bool isRepeat = false;
            // An unchanged title skips the check, so resaving a record does not trip over its own
            // title.
            if (_model.title != this.txtTitle.Text)
            {
                isRepeat = new OfficialEventsSettingService().IsRepeatTitle(this.txtTitle.Text);
            }
            if (isRepeat)
            {
                JscriptMsg("说明不能重复！", "");
            }
            else
            {
                _model.title = this.txtTitle.Text;
                _model.link = this.txtLink.Text;
                _model.link2 = txtInfo.Text;
                _model.createTime = DateTime.Now;
                _model.id = StringExt.ToGuid(hfId.Value);
                _model.areas = this.hfArea.Value;
                _model.picture = txtPictureId.Text;
                // Type defaults to 1 and is replaced only when ddType holds a choice other than
                // -1; location and order type keep their stored values when set to -1.
                _model.type = 1;
                // Sort order must be a whole number; Convert.ToInt32 throws on empty or other
                // text.
                _model.sorted = Convert.ToInt32(txtSorted.Text);
                if (!ddladLocation.SelectedValue.Equals("-1"))
                {
                    _model.location = Convert.ToInt32(ddladLocation.SelectedValue);
                }
                if (!ddOrderType.SelectedValue.Equals("-1"))
                {
                    _model.ordertypes = Convert.ToInt32(ddOrderType.SelectedValue);
                }
                if (!ddType.SelectedValue.Equals("-1"))
                {
                    _model.type = Convert.ToInt32(ddType.SelectedValue);
                }
                new OfficialEventsSettingService().Save(_model);
                JscriptMsg("操作成功！", "OfficialEventsSetting_list.aspx");
            }
        }

    }
}
