/*
 * Renders and saves an admin edit form for one discount record. On first load, Page_Load checks
 * view permission, looks up the record by the "id" request value, or uses a blank Discount if none
 * is found, and Show copies its fields into the controls. The id and areas travel in hidden
 * fields. On submit, btnSubmit_Click reloads the record by that hidden id, copies the controls
 * back, recomputes the remaining count, saves, and sends the user to the list page.
 */
using RENVENIX.Common;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.settings
{
    public partial class discountWelfare_edit : ManagePage
    {
        public Discount model = new Discount();
        public List<string> areaList = new List<string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel("discountWelfare_list", DTEnums.ActionEnum.View.ToString());
            // Runs on every request, postbacks included, so areaList holds the names of areas with
            // status 1, ordered by cityId.
            var areaLists = from m in new AreaService().GetList() where m.status == 1 orderby m.cityId select m;
            foreach (var item in areaLists)
            {
                this.areaList.Add(item.name);
            }

            // Show runs only on the first load, so postbacks keep what the user typed.
            if (!IsPostBack)
            {
                string id = DTRequest.GetString("id");
                model = new DiscountService().GetModel(id);
                if (model == null)
                {
                    model = new Discount();

                }
                Show();
            }
        }

        public void Show()
        {
            txtDescribe.Text = model.describe;
            txtMaxGetCount.Text = model.maxGet.ToString();
            rbGetType.SelectedValue = model.getType.ToString();
            txtAmount.Text = model.amount.ToString();
            txtCount.Text = model.totalCount.ToString();
            txtMinAmount.Text = model.minAmount.ToString();
            // Enabled is stored as "1"/"0" in the radio list, and btnSubmit_Click reads it back
            // the same way.
            rbStatus.SelectedValue = model.enabled ? "1" : "0";
            txtTimeoutDay.Text = model.timeOutDay.ToString();
            hfId.Value = model.id.ToString();
            hfArea.Value = model.areas;
            this.litPicture.Text = GetPictureHtml(model.picture, 0);
            this.txtPictureId.Text = model.picture;
            if (model.isGroup)
            {
                isGroup.Text = "是";
            }
            else
            {
                isGroup.Text = "否";
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
           
            // Reloads by the hidden id because the model field is a fresh Discount on each
            // postback.
            var dt = new DiscountService().GetModel(hfId.Value);
            if (dt == null)
            {
                dt = new Discount();
                dt.createTime = DateTime.Now;
                int maxNo = new DiscountService().GetMaxId();
                // Numbering starts above 1000, so a max of 800 gives no 1001, while a max of 1500
                // gives 1501.
                maxNo = maxNo < 1000 ? 1000 : maxNo;
                dt.no = maxNo + 1;
            }
            dt.describe = txtDescribe.Text;
            dt.getType = rbGetType.SelectedValue.ToInt();
            dt.maxGet = txtMaxGetCount.Text.ToInt();
            dt.amount = Convert.ToDecimal(txtAmount.Text);
            dt.totalCount = txtCount.Text.ToInt();
            dt.minAmount = Convert.ToDecimal(txtMinAmount.Text);
            dt.enabled = rbStatus.SelectedValue == "1" ? true : false;
            dt.timeOutDay = txtTimeoutDay.Text.ToInt();
            dt.id = hfId.Value.ToGuid();
            dt.areas = this.hfArea.Value;
            // The remaining count is the total minus the amount already claimed, so a total of 100
            // with 30 claimed gives 70.
            dt.levelCount = dt.totalCount - dt.getCount;
            dt.picture = this.txtPictureId.Text;
            new DiscountService().Save(dt);
            JscriptMsg("操作成功！", "discountWelfare_list.aspx");
        }
    }
}
