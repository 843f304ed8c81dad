/*
 * Edit form for one ad record. Page_Load collects active area names on every request. On a first
 * load it fetches the ad named by the "id" query value, or a blank Ad, and Show copies it into the
 * controls. On submit the record is re-read by the id kept in hfId, checked, overwritten from the
 * controls and saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class ad_edit : ManagePage
    {
        public Ad model = new Ad();
        /// <summary>
        /// Names of areas with status Ok, ordered by cityId; rebuilt on postbacks too.
        /// </summary>
        public List<string> areaList = new List<string>();

        protected void Page_Load(object sender, EventArgs e)
        {


            var list = (new AreaService()).GetList().Where(m => m.status == (int)RENVENIX.Common.DTEnums.StatusEnum.Ok)
               .OrderBy(m => m.cityId);

            foreach (RENVENIX.Content.Model.Area item in list)
            {
                areaList.Add(item.name);
            }


            if (!IsPostBack)
            {
                string id = DTRequest.GetString("id");
                // An unknown id falls back to a blank Ad, so the same page serves both create and
                // edit.
                model = (new AdService()).GetModel(id.ToGuid()) ?? new Ad();
                Show();
            }
        }

        public void Show()
        {
            txtTitle.Text = model.title;
            txtSort.Text = model.sortId.ToString();
            txtLink.Text = model.link;
            hfArea.Value = model.areas;
            // hfId carries the record's id across the postback for btnSubmit_Click.
            hfId.Value = model.id.ToString();

            litPicture.Text = GetPictureHtml(model.picture);
            txtPictureId.Text = model.picture;
            ddladLocation.SelectedValue = model.location.ToString();
            ddlordertypes.SelectedValue = model.ordertypes.ToString();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Ad info = (new AdService()).GetModel(hfId.Value.ToGuid());
            // No stored record means a new ad, which starts with status Ok; an existing one keeps
            // its status.
            if (info == null)
            {
                info = new Ad();
                info.status = (int)DTEnums.StatusEnum.Ok;
            }

            // Repeats are only looked up when the title changed, so saving an ad under its own
            // title passes.
            bool isTitle = txtTitle.Text != info.title;



            bool isRepeatTitle = false;

            if (isTitle)
            {
                isRepeatTitle = new AdService().IsRepeatTitle(txtTitle.Text);
            }

            if (isRepeatTitle)
            {
                JscriptMsg("说明不能重复！", "");

                return;
            }


            info.title = txtTitle.Text;
            info.sortId = Convert.ToInt32(txtSort.Text);
            info.link = txtLink.Text;

            info.createTime = DateTime.Now;
            info.id = hfId.Value.ToGuid();
            info.areas = hfArea.Value;
            info.picture = txtPictureId.Text;

            // "-1" is the unselected entry of both drop-downs; returning here skips Save, so
            // nothing set above is stored.
            if (!ddladLocation.SelectedValue.Equals("-1"))
            {
                info.location = Convert.ToInt32(ddladLocation.SelectedValue);
            }
            else
            {
                JscriptMsg("请选择客户端！", "");
                return;
            }

            if (!ddlordertypes.SelectedValue.Equals("-1"))
            {
                info.ordertypes = Convert.ToInt32(ddlordertypes.SelectedValue);
            }
            else
            {
                JscriptMsg("请选择业务类型！", "");
                return;
            }

            (new AdService()).Save(info);
            JscriptMsg("操作成功！", "ad_list.aspx");
        }
    }
}
