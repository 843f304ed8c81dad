/*
 * Admin form for creating or editing an ad setting. On first load it lists active area names by
 * city id, loads the record named by the "id" query value and, when action is "edit", copies its
 * fields into the controls. On submit the record is reloaded by the hidden id and its title is
 * checked for duplicates only if changed. The form values are then copied onto it, it is saved and
 * the page returns to the list.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class openscreenad_edit : ManagePage
    {
        /// <summary>
        /// Replaced from the service on first load only; on a postback it stays a new empty
        /// AdSettings.
        /// </summary>
        public AdSettings model = new AdSettings();
        public List<string> areaList = new List<string>();
        /// <summary>
        /// Picture HTML for the markup, built only in Show, so it stays empty unless the action is
        /// "edit".
        /// </summary>
        public string pictureAdSetting=string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel("openscreenad_list", DTEnums.ActionEnum.View.ToString());
            // Runs on every request, postbacks included, so areaList is rebuilt each time; only
            // areas with status 1 are kept.
            var areaNames = new Content.Service.AreaService().GetList().Where(m => m.status == 1).OrderBy(m => m.cityId);
            foreach (var item in areaNames)
            {
                areaList.Add(item.name);
            }
            if (!IsPostBack)
            {
                string id = DTRequest.GetString("id");
                string action = DTRequest.GetString("action");
                model = new Content.Service.AdSettingsService().GetModel(id.ToGuid());
                if (model == null)
                {
                    // Falls back to a blank model so Show can read its fields when no record
                    // matches the id.
                    model = new AdSettings();
                }
                if (action == "edit")
                {
                    Show();
                }
            }
        }

        public void Show()
        {
            txtTitle.Text = model.title;
            hfArea.Value = model.areas;
            hfId.Value = model.id.ToString();
            pictureAdSetting = GetPictureHtml(model.picture, 0);
            txtPictureId.Text = model.picture;
            ddladLocation.SelectedValue = model.location.ToString();
            ddlAdlink.SelectedValue = model.type.ToString();
            txtStar.Text = model.effective_start.ToString();
            txtEnd.Text = model.effective_end.ToString();
            ddlAdlink.SelectedValue = model.type.ToString();
            adType.SelectedValue = model.adType.ToString();
            txtAdCal.Text = model.adCal;
            // Type 1 shows content in the text area, type 2 in the link box; any other type leaves
            // both empty.
            if (model.type == 1)
            {
                txtContent.InnerText = model.content;
            }
            else if (model.type == 2)
            {
                txtLink.Text = model.content;
            }
            txtSecond.Text = model.second.ToString();
        }

        protected void btnSubmit_Click1(object sender, EventArgs e)
        {
            SaveAdSetting();
        }

        private void SaveAdSetting()
        {
            AdSettingsService isRepeatTitleService = new Content.Service.AdSettingsService();
            // hfId is filled by Show, so a matching record means an update; no match creates a new
            // setting with status 1.
            var modelSetting = isRepeatTitleService.GetModel(hfId.Value.ToGuid());
            if (modelSetting == null)
            {
                modelSetting = new AdSettings();
                modelSetting.status = 1;
            }
            else
            {
                modelSetting.updateTime = DateTime.Now;
            }
            bool isExist = false;
            // Checking only a changed title keeps an unchanged record from being flagged as a
            // duplicate of itself.
            if (modelSetting.title != txtTitle.Text)
            {
                isExist = new Content.Service.AdSettingsService().IsRepeatTitle(txtTitle.Text);
            }

            if (isExist)
            {
                JscriptMsg("说明不能重复！", "");
            }
            else
            {
                modelSetting.adType = Convert.ToInt32(adType.SelectedValue);
                modelSetting.title = txtTitle.Text;
                // Overwritten on every save, edits included.
                modelSetting.createTime = DateTime.Now;
                modelSetting.id = hfId.Value.ToGuid();
                modelSetting.areas = hfArea.Value;
                modelSetting.picture = txtPictureId.Text;
                modelSetting.adCal = txtAdCal.Text;
                // "-1" is the unselected entry; in that case the stored location is kept.
                if (!ddladLocation.SelectedValue.Equals("-1"))
                {
                    modelSetting.location = Convert.ToInt32(ddladLocation.SelectedValue);
                }
                if (!ddlAdlink.SelectedValue.Equals("-1"))
                {
                    modelSetting.type = Convert.ToInt32(ddlAdlink.SelectedValue);
                    // Content is written only for types 1 and 2; other types keep the old content.
                    if (ddlAdlink.SelectedValue == "1")
                    {
                        modelSetting.content = txtContent.InnerText;
                    }
                    else if (ddlAdlink.SelectedValue == "2")
                    {
                        modelSetting.content = txtLink.Text;
                    }

                }
                // Convert throws FormatException on unparsable text, so Save is not reached.
                modelSetting.effective_start = Convert.ToDateTime(txtStar.Text);
                modelSetting.effective_end = Convert.ToDateTime(txtEnd.Text);
                modelSetting.second = Convert.ToInt32(txtSecond.Text);
                new Content.Service.AdSettingsService().Save(modelSetting);
                JscriptMsg("操作成功！", "openscreenad_list.aspx");
            }
        }
    }
}
