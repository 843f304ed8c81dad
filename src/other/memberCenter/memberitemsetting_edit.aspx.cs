/*
 * Edits one member VIP item and the setting rows tied to it, one row for each area and car-type
 * pair. Page_Load reads the item id from the query string and loads the active areas and car types
 * on every request. On the first request with action=edit, show fills the form, and puts the
 * item's area and car-type ids and names into the hidden fields. SaveUserVIPSettingItem later
 * reads those hidden fields. On submit it checks the amount, deletes and re-adds the item, turns
 * the area and car-type names in the hidden fields back into ids, and adds one setting row for
 * each pair.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.memberCenter
{
    public class memberitemsetting_edit : ManagePage
    {
        protected HtmlForm form1;
        protected HiddenField hfId;
        protected HiddenField hfArea;
        protected HiddenField hfCarId;
        protected HiddenField hfCar;
        protected TextBox txtPictureId;
        protected TextBox txtName;
        protected HtmlTextArea Instration;
        protected TextBox txtamount;
        protected RadioButtonList rbLock;
        protected Button btnSubmit;

        #region 页面变量
        /// <summary>
        /// Reloaded in Page_Load on every request, postbacks included, so it is filled before any
        /// handler runs.
        /// </summary>
        public List<Area> areaList = new List<Area>();
        public List<CarTypeDictionary> carDataInfo = new List<CarTypeDictionary>();
        public Guid id = Guid.Empty;
        /// <summary>
        /// Set only by show, so it stays empty on postbacks and when action is not "edit".
        /// </summary>
        public string IconPic = string.Empty;
        public List<UserVIPSetting> vipList = new List<UserVIPSetting>();
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // The same id keys the item view, the item row and its setting rows, both when showing
            // and when saving.
            id = RENVENIX.Common.StringExt.ToGuid(Request.QueryString["id"]);
            string action = DTRequest.GetString("action").ToLower();
            areaList = new AreaService().GetAreaListByStatus();
            carDataInfo = new CarTypeDictionaryService().GetCarListByStatus();
            if (!IsPostBack)
            {
                if (action == "edit")
                {
                    this.show();
                }
            }
        }

        #endregion 页面加载

        #region 页面方法

        /// <summary>
        /// 显示信息
        /// </summary>
        public void show()
        {
            // The item's header fields come from the view model, and its area and car-type pairs
            // come from the setting rows that carry the item id.
            V_UserVipItemSetting model = new V_UserVipItemSettingService().GetModelById(id.ToString());
            List<UserVIPSetting> list = new UserVIPSettingService().GetListByItemId(id.ToString());
            if (model != null)
            {
                //获取城市和车型
                //表单城市赋值
                List<CurrentClass> list1 = new List<CurrentClass>();
                // Each setting row becomes a CurrentClass holding its area and car type, so one
                // list feeds both name lookups below.
                foreach (UserVIPSetting item in list)
                {
                    var setting = new CurrentClass();
                    setting.areaId = item.areaId;
                    setting.carTypeId = item.carTypeId.ToString();
                    list1.Add(setting);
                }
                var areaIdstring = string.Empty;
                var areastring = string.Empty;
                // Both strings come back through ref: the ids go to hfId and the names to hfArea.
                // The car-type call below fills hfCarId and hfCar the same way.
                new AreaService().GetAreaNamesByIds(list1, ref areaIdstring, ref areastring);
                hfId.Value = areaIdstring;
                hfArea.Value = areastring;
                var carIdstring = string.Empty;
                var carstring = string.Empty;
                new CarTypeDictionaryService().GetCarTypeNameById(list1, ref carIdstring, ref carstring);
                hfCarId.Value = carIdstring;
                hfCar.Value = carstring;
                //标题赋值
                txtName.Text = model.name;
                IconPic = this.GetPictureHtml(model?.pictureId, 0);
                // The status is written as text, so it has to match one of the item values in
                // rbLock.
                rbLock.SelectedValue = model.status.ToString();
                txtPictureId.Text = model.pictureId.ToString();
                Instration.InnerText = model.describe;
                txtamount.Text = model.amount.ToString();
            }
        }

        #endregion 页面方法

        #region 按钮事件

        /// <summary>
        /// 提交按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            this.SaveUserVIPSettingItem();
        }


        #endregion 按钮事件

        #region 数据库方法
        private void SaveUserVIPSettingItem()
        {
            // The amount is read before anything is deleted or saved.
            decimal amount;
            if (!decimal.TryParse(txtamount.Text, out amount))
            {
                JscriptMsg("请输入正确的金额!", "");
                return;
            }
            // A missing setting row is not an error: an empty row is created.
            var model = new UserVIPSettingService().GetModelById(id);
            if (model == null)
            {
                model = new UserVIPSetting();
            }
            // When an item already exists, rows for the id are deleted first and then added again,
            // so an edit is a delete followed by a full re-insert. The query id is the item's id (as in show and DeleteById).
            var newModel = new UserVIPItemSettingService().GetModelById(id);
            if (newModel == null)
            {
                newModel = new UserVIPItemSetting();
            }
            else
            {
                //删除item和setting表
                new UserVIPItemSettingService().DeleteById(id);
            }
            newModel.name = txtName.Text;
            newModel.describe = Instration.InnerText;
            newModel.pictureId = RENVENIX.Common.StringExt.ToGuid(txtPictureId.Text);
            newModel.createTime = DateTime.Now;
            // The amount text is kept on the item as well as on each setting row.
            newModel.remorks = txtamount.Text;
            //保存item
            new UserVIPItemSettingService().Add(newModel);
            var areaIdstring = string.Empty;
            var carIdstring = string.Empty;
            // Ids are looked up again from the names in hfArea and hfCar, not read from hfId or
            // hfCarId.
            new AreaService().GetAreaIdByName(hfArea.Value, ref areaIdstring);
            new CarTypeDictionaryService().GetCarTypeIdByName(hfCar.Value, ref carIdstring);
            // The trailing comma is trimmed before the split, so "a,b," gives two ids. An empty
            // string still gives one empty element, so the loop runs once.
            string[] arrararr = areaIdstring.TrimEnd(',').Split(',');
            // Every area is paired with every car type. For example, 2 areas and 3 car types lead
            // to 6 Add calls, all with the same status and amount.
            for (var i = 0; i < arrararr.Length; ++i)
            {
                string areaitem = arrararr[i];
                string[] arrcarr = carIdstring.TrimEnd(',').Split(',');
                for (var j = 0; j < arrcarr.Length; ++j)
                {
                    string caritem = arrcarr[j];
                    // All setting rows are fetched again for each pair, and then filtered below to
                    // those with this car type and area.
                    var newVipSetting = new UserVIPSettingService().GetList();
                    if (newVipSetting != null && newVipSetting.Any())
                    {
                        var newVipSettingList = newVipSetting.Where(s => s.carTypeId.CompareTo(caritem.ToGuid()) == 0 && s.areaId.CompareTo(areaitem) == 0).ToList();
                        // A fresh row is used only when the fetched list is non-empty and no row
                        // matches the pair. Otherwise the object from before the loop, or from the
                        // previous pair, is overwritten and added again.
                        if (newVipSettingList != null && !newVipSettingList.Any())
                        {
                            model = new UserVIPSetting();
                        }
                    }
                    //保存setting
                    model.userVIPSettingItemId = newModel.id;
                    model.areaId = areaitem.ToString();
                    model.carTypeId = caritem.ToString().ToGuid();
                    model.status = rbLock.SelectedValue.ToInt();
                    model.amount = amount;
                    model.createTime = System.DateTime.Now;
                    new UserVIPSettingService().Add(model);
                }
            }
            this.JscriptMsg("保存成功！", "memberitemsetting_list.aspx");
        }
        #endregion
    }
}
