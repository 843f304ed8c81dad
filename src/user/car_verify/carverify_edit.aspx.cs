/*
 * Edits one driver car-sticker validation setting, chosen by the id query value, and saves it
 * back. On first load, Show fills the form from the settings stored for that id.
 * ShowAreaAndCarName then turns their area and car-type ids into display names held in hidden
 * fields. On submit, SaveDriverSetting builds a new setting from the form and maps those names
 * back to comma-joined ids. It deletes the stored settings for the id and only then checks every
 * area and car-type pair for an existing setting; on a clash it saves the deleted rows again
 * instead of the new one.
 */
using RENVENIX.Common;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace RENVENIX.Web.admin.user.car_verify
{
    public partial class carverify_edit : ManagePage
    {
        public List<Area> areaList = new List<Area>();
        public List<CarTypeDictionary> carDataInfo = new List<CarTypeDictionary>();
        public CarTypeDictionary model = new CarTypeDictionary();
        public CarAreaSetting carAreaModel = new CarAreaSetting();
        /// <summary>
        /// Lowercased id from the query, or the empty Guid's text when the value is absent; it is
        /// converted with ToGuid for every service call.
        /// </summary>
        private string id;
        public string action = string.Empty;
        /// <summary>
        /// A fresh instance on each request; SaveDriverSetting fills it from the form and passes it
        /// to Save.
        /// </summary>
        public DriverValidateSetting DriverValidate = new DriverValidateSetting();
        public List<DriverValidateSetting> list = new List<DriverValidateSetting>();
        /// <summary>
        /// Holds whatever GetPictureHtml returns for the stored picture id; Show sets it.
        /// </summary>
        public String EveryMonthPic = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            id = (Request.QueryString["id"] == null) ? Guid.Empty.ToString() : Request.QueryString["id"].ToLower();
            action = Request.QueryString["action"].ToLower();
            // Both lists are reloaded on every request, postbacks included. The form values are
            // set by Show only on first load, so posted edits are not overwritten before the click
            // handler reads them.
            areaList = new AreaService().GetAreaListByStatus();
            carDataInfo = new CarTypeDictionaryService().GetCarListByStatus();
            if (!IsPostBack)
            {
                Show();
            }
        }



        public void Show()
        {
            list = new DriverValidateSettingService().getDriverValidateSetttingList(id.ToGuid()).ToList();
            foreach (var item in list)
            {
                // Each pass overwrites the same controls, so when several settings are stored the
                // form ends up showing the last one.
                txtStar.Text = item.startValidateTime.ToString();
                txtEnd.Text = item.endValidateTime.ToString();
                //车贴
                EveryMonthPic = GetPictureHtml(item.resourcesPictureId, 0);
                txtPictureId.Text = item.resourcesPictureId.ToString();
                rbLock.SelectedValue = item.status.ToString();
                // This is replaced right after the loop by the id list that ShowAreaAndCarName
                // builds.
                hfId.Value = item.areaId;
                Instration.InnerText = item.remorks;
                systemMessage.InnerText = item.systemNote;
                HuntMessage.InnerText = item.notifly;
            }
            ShowAreaAndCarName(list);
        }
        /// <summary>
        /// 显示选中运营区域和车型名称
        /// </summary>
        private void ShowAreaAndCarName(List<DriverValidateSetting> list)
        {
            // This local list shadows the areaList field; it pairs each setting's area id with its
            // car-type id for the two name lookups below.
            List<CurrentClass> areaList = new List<CurrentClass>();
            foreach (var item in list)
            {
                CurrentClass areaModel = new CurrentClass();
                areaModel.areaId = item.areaId;
                areaModel.carTypeId = item.carTypeId;
                areaList.Add(areaModel);
            }
            string areaIds = string.Empty;
            string areaNames = string.Empty;
            // The service writes the matching ids and names through the ref arguments. The names
            // put in hfArea and hfCar are what SaveDriverSetting later maps back to ids.
            new AreaService().GetAreaNamesByIds(areaList, ref areaIds, ref areaNames);
            hfId.Value = areaIds;
            hfArea.Value = areaNames;
            string carId = string.Empty;
            string carName = string.Empty;
            new CarTypeDictionaryService().GetCarTypeNameById(areaList, ref carId, ref carName);
            hfCarId.Value = carId;
            hfCar.Value = carName;
        }
        /// <summary>
        /// 保存
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            SaveDriverSetting();
        }
        /// <summary>
        /// 保存司机设置信息
        /// </summary>
        private void SaveDriverSetting()
        {
            // The two extra picture ids are always stored empty; only the first picture id comes
            // from the form.
            DriverValidate.resourcesPictureId2 = Guid.Empty;
            DriverValidate.resourcesPictureId3 = Guid.Empty;

            // Each field is copied only when its input is non-empty, so blank inputs leave the new
            // object's defaults. Guid.Parse, DateTime.Parse and Int32.Parse throw on text that
            // does not parse.
            if (!string.IsNullOrEmpty(txtPictureId.Text))
            {
                DriverValidate.resourcesPictureId = Guid.Parse(txtPictureId.Text);
            }
            if (!string.IsNullOrEmpty(Instration.InnerText))
            {
                DriverValidate.remorks = Instration.InnerText;
            }
            if (!string.IsNullOrEmpty(systemMessage.InnerText))
            {
                DriverValidate.systemNote = systemMessage.InnerText;
            }
            if (!string.IsNullOrEmpty(HuntMessage.InnerText))
            {
                DriverValidate.notifly = HuntMessage.InnerText;
            }
            if (!string.IsNullOrEmpty(txtStar.Text))
            {
                DriverValidate.startValidateTime = DateTime.Parse(txtStar.Text);
            }
            if (!string.IsNullOrEmpty(txtEnd.Text))
            {
                // One day is added, so the stored end is midnight after the chosen end day and
                // that whole day falls inside the range; verify_agree tests insert times against
                // it with <=.
                DriverValidate.endValidateTime = DateTime.Parse(txtEnd.Text).AddDays(1);
            }
            if (!string.IsNullOrEmpty(rbLock.SelectedValue))
            {
                DriverValidate.status = Int32.Parse(rbLock.SelectedValue);
            }
            DriverValidate.createTime = DateTime.Now;
            // updateTime stays null unless a start time was entered.
            DriverValidate.updateTime = null;
            if (!string.IsNullOrEmpty(txtStar.Text))
            {
                DriverValidate.updateTime = DateTime.Now;
            }
            string areaIds = string.Empty;
            // Ids are rebuilt from the display names in the hidden fields and stored as
            // comma-joined strings with the trailing comma trimmed, e.g. "3,7," becomes "3,7".
            new AreaService().GetAreaIdByName(hfArea.Value, ref areaIds);
            DriverValidate.areaId = areaIds = areaIds.TrimEnd(',');
            string carIds = string.Empty;
            new CarTypeDictionaryService().GetCarTypeIdByName(hfCar.Value, ref carIds);
            DriverValidate.carTypeId = carIds = carIds.TrimEnd(',');
            List<DriverValidateSetting> listDri = new List<DriverValidateSetting>();
            // The current rows are read before the delete, so they can be saved again if the
            // duplicate check fails.
            listDri = new DriverValidateSettingService().getDriverValidateSetttingList(id.ToGuid()).ToList();
            if (listDri.Count > 0)
            {
                if (!Guid.Empty.Equals(id))
                    new DriverValidateSettingService().DeleteById(id.ToGuid());
            }
            // The check runs after the delete, so the record being edited is not counted as
            // clashing with itself.
            if (IsReapeat(areaIds, carIds))
            {
                 // A single setting is saved that holds the whole area list and the whole car-type
                 // list.
                 new DriverValidateSettingService().Save(DriverValidate);
                 // This success message is shown only after a save.
                 JscriptMsg("保存成功！", "carverify_list.aspx");
            }
            else
            {
                // The settings deleted above are saved again so the original is kept.
                foreach (var item in listDri)
                    new DriverValidateSettingService().Save(item);
                JscriptMsg("您选择的地区和车型已经重复，请重新进行车型和地区得选择！", "carverify_edit.aspx?action=add");
            }
        }
        //验证
        private static bool IsReapeat(string areaId, string carId)
        {
            // Returns true only when no pair clashes. Every area id is tried with every car id, so
            // "1,2" with "a,b" makes up to four getModel lookups, and the first stored setting
            // found returns false. An empty input splits to one empty string and still costs one
            // lookup.
            string[] areaArr = areaId.Split(',');
            string[] carArr = carId.Split(',');
            foreach(var area in areaArr)
            {
                foreach (var car in carArr)
                {
                    var setting = new DriverValidateSettingService().getModel(area, car);
                    if (setting!=null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
