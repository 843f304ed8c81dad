/*
 * Shows and saves a member VIP tier together with the cities, car types and privileges it applies
 * to. Page_Load loads the active city, car type and privilege lists, and on a first load with
 * action=edit show() fills the form and hidden fields from the stored tier and its correlation
 * rows. On submit, SaveUserVIPGroupSetting parses the form, saves the tier and adds one
 * correlation row per city, car type and privilege combination. The hidden fields carry data
 * between the two: show() writes ids and names, and saving reads the privilege ids and the city
 * and car names back.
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
    public partial class membergroupsetting_edit : ManagePage
    {
        public List<Area> areaList = new List<Area>();
        public List<CarTypeDictionary> carDataInfo = new List<CarTypeDictionary>();
        public List<UserVIPItemSetting> ItemSettingList = new List<UserVIPItemSetting>();
        public Guid id = Guid.Empty;
        public string imgIntro = string.Empty; //图片回显地址
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"].ToGuid();
            string action = DTRequest.GetString("action").ToLower();

            //城市列表
            areaList = new AreaService().GetAreaListByStatus();
            //车系列表
            carDataInfo = new CarTypeDictionaryService().GetCarListByStatus();

            ItemSettingList = new UserVIPItemSettingService().GetListByStatus();
            if (!IsPostBack)
            {
                // action is lower-cased, so "Edit" also matches; any other action leaves the form
                // empty for a new tier.
                if (action == "edit")
                {
                    show();
                }
            }
        }

        public void show()
        {
            UserVIPGroupSetting model = new UserVIPGroupSettingService().GetModelById(id);
            List<UserVIPGroupSettingCorrelation> listCorrelation = new UserVIPGroupSettingCorrelationService().GetListById(id.ToString());
            if (model != null)
            {
                for (int i = 0; i < listCorrelation.Count; i++)
                {
                    // Empty privilege ids are skipped, and an id already in hfItemId is not added
                    // twice. Both fields end with a comma, e.g. "id1,id2," and "Name1,Name2,"; a
                    // privilege whose lookup returns null adds only the comma to hfItem.
                    if (listCorrelation[i].userVIPItemSettingId != Guid.Empty)
                    {
                        if (!hfItemId.Value.Contains(listCorrelation[i].userVIPItemSettingId.ToString()))
                        {
                            hfItemId.Value = hfItemId.Value + listCorrelation[i].userVIPItemSettingId.ToString() + ",";
                            hfItem.Value = hfItem.Value + new UserVIPItemSettingService().GetModelById(listCorrelation[i].userVIPItemSettingId)?.name + ",";
                        }
                    }
                }
                // Every correlation row, duplicates included, supplies its area and car type; the
                // services return the id and name lists through the ref parameters.
                List<CurrentClass> cCurrentClass = new List<CurrentClass>();
                foreach (var item in listCorrelation)
                {
                    CurrentClass current = new CurrentClass();
                    current.areaId = item.areaId;
                    current.carTypeId = item.carTypeId.ToString();
                    cCurrentClass.Add(current);
                }
                string cityIds = string.Empty;
                string cityNames = string.Empty;
                new AreaService().GetAreaNamesByIds(cCurrentClass, ref cityIds, ref cityNames);
                // Saving reads hfArea and hfCar, the names, and resolves them back to ids, so
                // these values must survive the round trip.
                hfId.Value = cityIds;
                hfArea.Value = cityNames;

                string carIds = string.Empty;
                string carNames = string.Empty;
                new CarTypeDictionaryService().GetCarTypeNameById(cCurrentClass, ref carIds, ref carNames);
                hfCarId.Value = carIds;
                hfCar.Value = carNames;

                txtServiceDay.Text = model.serviceDay.ToString();
                txtName.Text = model.name;
                txtAmount.Text = model.amount.ToString();
                txtPictureId.Text = model.introPic;
                selViptype.Value = model.recommendType.ToString();
                txtDiscountAmount.Text = model.discountAmount.ToString();
                selOrdertype.Value = model.orderTypes.ToString();
                rbLock.SelectedValue = model.status.ToString();
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        private void SaveUserVIPGroupSetting()
        {
            // Without at least one privilege nothing is saved or deleted.
            if (string.IsNullOrEmpty(hfItemId.Value))
            {
                this.JscriptMsg("请选择特权", "");
                return;
            }
            // For an existing tier, all of its correlation rows are deleted once the form is parsed
            // and then rebuilt from the form. This replaces the whole set instead of merging with it.
            UserVIPGroupSetting model = new UserVIPGroupSettingService().GetModelById(id);
            bool isExisting = model != null;
            if (model == null)
            {
                model = new UserVIPGroupSetting();
            }
            model.name = txtName.Text;
            // decimal.Parse, int.Parse and Convert.ToInt32 throw on empty or non-numeric text, so
            // bad input stops the save before the delete below runs.
            model.amount = decimal.Parse(txtAmount.Text);
            model.discountAmount = decimal.Parse(txtDiscountAmount.Text);
            model.status = StringExt.ToInt(rbLock.SelectedValue);
            model.uniqCodeId = null;
            // createTime is reset on every save, edits included; the list page sorts by createTime
            // descending, so an edited tier moves to the top.
            model.createTime = DateTime.Now;
            model.remorks = "";
            model.recommendType = int.Parse(selViptype.Value);
            model.orderTypes = int.Parse(selOrdertype.Value);
            model.introPic = txtPictureId.Text;
            model.serviceDay = Convert.ToInt32(txtServiceDay.Text);
            if (isExisting)
            {
                //根据id删除对应的关联表信息
                new UserVIPGroupSettingCorrelationService().DeleteById(id);
            }
            UserVIPGroupSettingCorrelation upModel = new UserVIPGroupSettingCorrelationService().GetModelById(model.id);
            if (upModel == null)
            {
                upModel = new UserVIPGroupSettingCorrelation();
            }
            new UserVIPGroupSettingService().Save(model);

            string cityId = string.Empty;
            string carId = string.Empty;
            // Ids come from the hfArea and hfCar names, not from hfId or hfCarId.
            new AreaService().GetAreaIdByName(hfArea.Value, ref cityId);
            new CarTypeDictionaryService().GetCarTypeIdByName(hfCar.Value, ref carId);
            // When a lookup yields nothing, Split returns one empty entry, so the loops still run
            // once with an empty id.
            string[] cityitems = cityId.TrimEnd(',').Split(',');
            string[] caritems = carId.TrimEnd(',').Split(',');
            // One row is added per combination: 2 cities, 3 car types and 2 privileges give 2 × 3
            // × 2 = 12 Add calls.
            for (int i = 0; i < cityitems.Length; i++)
            {
                string areaitem = cityitems[i];
                for (int j = 0; j < caritems.Length; j++)
                {
                    string caritem = caritems[j];
                    string[] items = this.hfItemId.Value.TrimEnd(',').Split(',');
                    for (int k = 0; k < items.Length; k++)
                    {
                        string item = items[k];
                        var userVipSettingList = new UserVIPSettingService().GetList();
                        if (userVipSettingList != null && userVipSettingList.Any())
                        {
                            // Looks for a user VIP setting with this car type, area and privilege;
                            // when the list has entries and none match, a fresh correlation object
                            // is started, otherwise the current object is reused with its fields
                            // overwritten.
                            var temp = userVipSettingList.Where(s => s.carTypeId.CompareTo(StringExt.ToGuid(caritem)) == 0 && s.areaId.CompareTo(areaitem) == 0 && s.userVIPSettingItemId.CompareTo(StringExt.ToGuid(item)) == 0).ToList();
                            if (temp != null && !temp.Any())
                            {
                                upModel = new UserVIPGroupSettingCorrelation();
                            }
                        }
                        upModel.areaId = areaitem;
                        upModel.carTypeId = StringExt.ToGuid(caritem);
                        upModel.userVIPItemSettingId = StringExt.ToGuid(item);
                        upModel.userVIPGroupSettingId = model.id;
                        upModel.remorks = "";
                        new UserVIPGroupSettingCorrelationService().Add(upModel);
                    }
                }
            }
            // Reported only after every combination has been added.
            this.JscriptMsg("保存成功", "membergroupsetting_list.aspx");
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            SaveUserVIPGroupSetting();
        }
    }
}
