/*
 * Creates or edits a discount group: its description, areas, picture and the discounts it bundles.
 * Every request checks view permission, fills areaList with active area names ordered by cityId,
 * and loads the enabled discounts. On the first request, the group named by the id query value is
 * loaded; for any action other than add, Show copies it into the form. Show also builds
 * comma-terminated lists of linked discount ids in hfCarId and their descriptions in hfCar. Submit
 * saves the group, then adds one correlation row for each description in hfCar.
 */
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public class discountgroup_edit : ManagePage
    {
        protected HtmlForm form1;
        protected TextBox txtDescribe;
        protected HiddenField hfId;
        protected HiddenField hfArea;
        protected HiddenField hfCar;
        protected HiddenField hfCarId;
        protected Literal litPicture;
        protected TextBox txtPictureId;
        protected Button btnSubmit;

        #region 构造函数 ====================（开始）
        /// <summary>
        /// Rebuilt on every request, postbacks included, from areas whose status is 1.
        /// </summary>
        public List<string> areaList = new List<string>();
        public DiscountGroup model = new DiscountGroup();
        public List<Discount> discountList = new List<Discount>();
        public string id = string.Empty;
        public string action = string.Empty;
        #endregion

        #region 窗口加载==================（开始）
        protected void Page_Load(object sender, EventArgs e) {
            ChkAdminLevel("discountgroup_list", DTEnums.ActionEnum.View.ToString());
            var getAreaList = new AreaService().GetList().Where(m=>m.status == 1).OrderBy(m=>m.cityId);
            foreach (var areaModel in getAreaList)
            {
                areaList.Add(areaModel.name);
            }

            discountList = new DiscountService().GetModelByEnabled();

            id = DTRequest.GetString("id");
            action = DTRequest.GetString("action");

            if (!IsPostBack) {
                model = new DiscountGroupService().GetModel(id);
                // 新增操作没有model所以也要 new 一个
                if (model == null) model = new DiscountGroup();

                if (action != "add")
                {
                    Show();
                }
            }
        }
        #endregion

        #region 数据绑定=================（开始）
        /// <summary>
        /// Copies the group into the form, then fills the hidden lists. hfCarId gets each distinct
        /// linked discount id, and hfCar gets each discount's describe text, both ending in a
        /// comma. With two linked discounts A and B, hfCarId becomes "A,B," and hfCar
        /// "descA,descB,".
        /// </summary>
        public void Show()
        {
            #region 编辑时图片显示的方法

            this.txtDescribe.Text = model.describe;
            this.hfId.Value = model.id.ToString();
            this.hfArea.Value = model.areas;
            this.litPicture.Text = GetPictureHtml(model.picture, 0);
            this.txtPictureId.Text = model.picture;

            #endregion
            if (model != null)
            {
                #region 获取组合优惠券
                List<DisountGroupCorrelation> departList = new DisountGroupCorrelationService().GetListByGroupId(model.id);
                // Keeps the first correlation for each discountId, so a discount linked twice is
                // listed once.
                departList = departList.GroupBy(s => s.discountId).Select(r => r.First()).ToList();
                foreach (var item in departList)
                {
                    if (!hfCarId.Value.Contains(item.ToString()))
                    {
                        hfCarId.Value += item.discountId + ",";
                    }
                }
                if (hfCarId.Value.ToString() != "")
                {
                    // The trailing comma is trimmed before the split, so no empty id reaches
                    // GetModel.
                    string[] drivers = hfCarId.Value.TrimEnd(',').Split(',');
                    foreach (var driver in drivers)
                    {
                        if (!hfCar.Value.Contains(driver.ToString()))
                        {
                            var modelDiscount = new DiscountService().GetModel(driver);
                            hfCar.Value += modelDiscount.describe + ",";
                        } 
                    }
                }
                #endregion
            }
        }
        #endregion

        #region 数据查询与写入================（开始）
        /// <summary>
        /// Stops with a message if no discount was chosen. Otherwise it reuses the group named by
        /// hfId, or creates one with createTime set. It then overwrites the group's fields from the
        /// form and saves it before the correlations, which use model.id.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string text = this.hfCar.Value;
            if (text == "")
            {
                JscriptMsg("优惠券没有选择，无法保存！", "discountgroup_list.aspx");
                return;
            }

            DiscountGroup model = new DiscountGroupService().GetModel(this.hfId.Value);
            if (model == null)
            {
                model = new DiscountGroup();
                model.createTime = DateTime.Now;
            }

            #region 编辑时有图片显示的方法

            model.describe = this.txtDescribe.Text;
            // The id is always taken from hfId, so the correlations below link to whatever id that
            // field held.
            model.id = StringExt.ToGuid(this.hfId.Value);
            model.areas = this.hfArea.Value;
            model.picture = this.txtPictureId.Text;

            #endregion
            new DiscountGroupService().Save(model);

            // If a correlation already exists for this group, DeleteById is called with the id
            // query value before the new rows are added. If none exists, a new object is made to
            // carry groupId and discountId.
            var listModel = new DisountGroupCorrelationService().GetModelByGroupId(model.id.ToString());
            if (listModel == null) listModel = new DisountGroupCorrelation();
            else new DisountGroupCorrelationService().DeleteById(id);

            if (text != "")
            {
                // hfCar holds descriptions, not ids, so each one is resolved through
                // GetModelByName. For example, "descA,descB," yields two Add calls and two
                // UpdateIsGroup calls.
                string[] armyArray = text.TrimEnd(',').Split(',');
                foreach (var army in armyArray)
                {
                    Guid discountId = new DiscountService().GetModelByName(army).id;
                    listModel.groupId = model.id;
                    listModel.discountId = discountId;
                    new DisountGroupCorrelationService().Add(listModel);

                    new DiscountService().UpdateIsGroup(discountId);
                }
                JscriptMsg("操作成功！", "discountgroup_list.aspx");
            }

    
        }
        #endregion
    }
}
