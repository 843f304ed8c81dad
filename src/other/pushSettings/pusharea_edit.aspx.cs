/*
 * Edits the per-car-type deposit check settings used for order pushing in one city, in every city
 * of a province, or in a nationwide template stored under city code 1. On first load it shows
 * whether the nationwide area exists and makes the form read-only unless the action is add. For an
 * existing record it also fills the radio lists from the stored settings. On submit it works out
 * the target city or cities from the hidden fields and calls makeCity for each, which wraps
 * SaveAreaPriceRule. That method updates a city's existing settings in place, or, for a city with
 * none, copies the nationwide settings as new rows.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.pushSettings
{
    public partial class pusharea_edit : ManagePage
    {
        /// <summary>
        /// Explanation text shown next to the nationwide option.
        /// </summary>
        private const string Labeltips = "选择开放全国，现有开放的城市的订单推送按照全国执行，关闭全国选项,执行开放的城市标准";
        /// <summary>
        /// City code under which the nationwide area and its template settings are stored.
        /// </summary>
        private const string NationalCityCode = "1";
        private const string NationalCityName = "全国";

        public Area model = new Area();
        public string action = Common.DTEnums.ActionEnum.Edit.ToString();

        private string code = "pusharea_edit";
        /// <summary>
        /// Set by ShowAreaPushRule only on first load; on a submit postback it starts null, and
        /// SaveAreaPriceRule fills it.
        /// </summary>
        private List<CarPushAreaSetting> list;
        public string id;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // id is the area id whose settings are shown; values needed on submit are carried
                // in hfId and hfCity, because these fields are not kept between requests.
                this.id = DTRequest.GetString("id");
                this.action = DTRequest.GetQueryString("action");
                if (!action.Equals("add"))
                {
                    InitControl();
                }
                ShowNationalCityStatus();
                #region 修改
                if (!string.IsNullOrEmpty(id))
                {
                    model = new AreaService().GetModel(id.ToGuid());
                    if (model != null)
                    {
                        // Status 1 selects the enabled radio and 0 the disabled one; any other
                        // value leaves both unchecked.
                        rbQiyong.Checked = model.status == 1;
                        rbJinyong.Checked = model.status == 0;

                        // Saved in hidden fields because btnSubmit_Click reads the city and record
                        // id from them on postback.
                        this.hfCity.Value = model.cityId.ToString();
                        this.hfId.Value = model.id.ToString();
                    }
                    // Runs whenever an id is given, even if no area was found for it.
                    ShowAreaPushRule();
                }
                #endregion
            }
        }

        /// <summary>
        /// 初始化页面控件（除了全国列表选择项其他的文本框+选择项均设置为只读）
        /// </summary>
        private void InitControl()
        {
            // Only direct children of form1 are visited, so controls nested in other containers
            // keep their state. Types are matched by exact full name, so a RadioButton reaches the
            // third branch even though it derives from CheckBox.
            foreach (Control item in this.form1.Controls)
            {
                //检测文本框
                if (item.GetType().ToString().Equals("System.Web.UI.WebControls.TextBox"))
                {
                    TextBox obj = item as TextBox;
                    obj.ReadOnly = true;
                    continue;
                }
                //检测复选框
                if (item.GetType().ToString().Equals("System.Web.UI.WebControls.CheckBox"))
                {
                    CheckBox obj = item as CheckBox;
                    obj.Enabled = false;
                    continue;
                }
                //检测单选按钮
                if (item.GetType().ToString().Equals("System.Web.UI.WebControls.RadioButton"))
                {
                    RadioButton obj = item as RadioButton;
                    obj.Enabled = false;
                    continue;
                }
            }
        }
        /// <summary>
        /// 是否开启订单全国推送
        /// </summary>
        private void ShowNationalCityStatus()
        {
            lblOpenNationalCity.Visible = true;
            LblOpenFullCityTips.Text = Labeltips;
            Area city = new AreaService().GetAreaByName(NationalCityName);
            if (city != null)
            {
                // The nationwide option counts as open only if an area with NationalCityName
                // exists and its cityId equals 1.
                if (city.name.Equals(NationalCityName) && city.cityId.Equals(Convert.ToInt64(NationalCityCode)))
                {
                    lblOpenNationalCity.Text = "已开放全国";
                    IsOpenFullCity.Checked = true;
                    return;
                }
            }
            lblOpenNationalCity.Text = "未开放全国";
            IsOpenFullCity.Checked = false;

        }
        /// <summary>
        /// 显示规则城市列表
        /// </summary>
        private void ShowAreaPushRule()
        {
            list = new CarPushAreaSettingService().GetPushByAreaId(id);
            foreach (var item in list)
            {
                // Car type codes 1, 2 and 3 map to the radio lists with the same suffix; settings
                // with any other code are not shown.
                if (item.carTypeData.code.Equals(1))
                {
                    this.rblCheckBondStatus_1.SelectedValue = item.checkBondStatus ? "1" : "0";
                    continue;
                }
                if (item.carTypeData.code.Equals(2))
                {
                    this.rblCheckBondStatus_2.SelectedValue = item.checkBondStatus ? "1" : "0";
                    continue;
                }
                if (item.carTypeData.code.Equals(3))
                {
                    this.rblCheckBondStatus_3.SelectedValue = item.checkBondStatus ? "1" : "0";
                    continue;
                }

            }
            // hfCity is then overwritten with the first setting's areaId, or set to null when the
            // area has no settings.
            this.hfCity.Value = list.FirstOrDefault()?.areaId;
        }
        #region 保存
        private void makeCity(long cityId)
        {
            #region 如果保存出现异常，抛出捕捉
            try
            {
                SaveAreaPriceRule(cityId);
                JscriptMsg("保存成功", "pusharea_list.aspx");
            }
            catch (Exception ex)
            {
                // Any exception from the save is shown as a message instead of the success prompt
                // and the redirect to the list.
                JscriptMsg(ex.Message, "pusharea_edit");
            }
            #endregion
        }

        private void SaveAreaPriceRule(long cityId)
        {
            CarPushAreaSettingService pushAreaService = new CarPushAreaSettingService();
            // The target city's existing settings decide both where list comes from and whether
            // rows are inserted or updated.
            List<CarPushAreaSetting> exilslist = pushAreaService.GetPushByAreaId(cityId.ToString());
            if (list == null)
            {
                // A city with no settings starts from the nationwide settings stored under code 1;
                // otherwise its own settings are edited.
                if (exilslist != null && !exilslist.Any())
                {
                    list = new CarPushAreaSettingService().GetPushByAreaId(NationalCityCode);
                }
                else
                {
                    list = exilslist;
                }
            }

            // When makeCity runs for several cities in one request, list keeps the objects from
            // the first call, so each later city reuses them with its own areaId and, when they
            // are inserted, a new id.
            foreach (var item in list)
            {
                if (item.carTypeData.code.Equals(1))
                {
                    item.checkBondStatus = this.rblCheckBondStatus_1.SelectedValue == "1" ? true : false;
                }
                if (item.carTypeData.code.Equals(2))
                {
                    item.checkBondStatus = this.rblCheckBondStatus_2.SelectedValue == "1" ? true : false;
                }
                if (item.carTypeData.code.Equals(3))
                {
                    item.checkBondStatus = this.rblCheckBondStatus_3.SelectedValue == "1" ? true : false;
                }
                // areaId holds the city id as text, the same value ShowAreaPushRule looks settings
                // up by.
                item.areaId = cityId.ToString();
                if (exilslist != null && !exilslist.Any())
                {
                    // New rows get a fresh Guid and an insert time, so the nationwide rows they
                    // were copied from are not overwritten.
                    item.insertTime = DateTime.Now;
                    item.id = Guid.NewGuid();
                    pushAreaService.Insert(item);
                }
                else
                {
                    item.updateTime = DateTime.Now;
                    pushAreaService.Save(item);
                }

            }
        }
        #endregion
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            var isOpenCity = IsOpenFullCity.Checked;
            // A new record (empty hfId) with the nationwide box checked and no city chosen (hfCity
            // converting to 0) saves the nationwide settings under code 1.
            if (isOpenCity && this.hfId.Value.Equals(""))
            {
                if (this.hfCity.Value.ToInt().Equals(0))
                {
                    makeCity(Convert.ToInt64(NationalCityCode));
                    return;
                }
            }
            // When hfId is "0000", hfCity is treated as a province id, and settings are created
            // for each city in that province.
            if (hfId.Value.Equals("0000"))
            {
                string provinceName = new CityService().GetModel(this.hfCity.Value.ToInt()).name;
                List<City> cityList = new CityService().GetListByPronce(this.hfCity.Value.ToInt());
                foreach (var city in cityList)
                {
                    // Cities that already exist as an area, matched by name, are skipped.
                    bool isAdd = new AreaService().GetAreaByName(city.name) == null;
                    if (isAdd)
                    {
                        makeCity(city.id);
                    }
                }
            }
            else
            {
                // Otherwise hfCity is the single target city.
                makeCity(this.hfCity.Value.ToInt());
            }
        }

    }
}
