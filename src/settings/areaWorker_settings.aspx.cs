/*
 * Edits and saves one city's worker-service pricing on an admin page: switches, a national-open
 * toggle, one table row of price, commission, dispatch and package boxes per worker type,
 * per-level push rules and a linked pricing article. Page_Load runs Show, which loads the area and
 * rebuilds a row for each enabled stored setting on every request. It then runs Common and then
 * Edit, which appends rows for worker types passed in carTypeIds and kept in Session. Each row
 * control ends in the worker type id, which is how loaders, SaveAreaSettings and row buttons find
 * it. On submit, makeCity saves area, rows, article and push rules, in that order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NPOI.Util;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.IService;
using RENVENIX.Repository;
using RENVENIX.Repository.Ext;
using Card = RENVENIX.Content.Model.Card;
using RENVENIX.Content.Model.Searchs;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Repository.HttpHelper;
using RENVENIX.Content.Enum;
using static RENVENIX.Common.DTEnums;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace RENVENIX.Web.admin.settings
{
    /// <summary>
    /// 城市列表
    /// </summary>
    public partial class areaWorker_settings : ManagePage
    {
        /// <summary>
        /// The stored area for areaId, replaced by Show on every request; it stays a blank Area
        /// when the lookup returns null, and then no stored rows or switches are shown.
        /// </summary>
        public Area model = new Area();

        /// <summary>
        /// Read from the query string in Page_Load; "edit" turns on the article load, and
        /// "addcarTypeIds" makes Edit take new worker type ids from the request.
        /// </summary>
        public string action = ActionEnum.Add.ToString(); //操作类型

        /// <summary>
        /// The pricing article linked to the city, filled by ShowInfo on first load and reloaded or
        /// created by DoEdit when saving.
        /// </summary>
        public Article models = new Article();
        /// <summary>
        /// Shown next to the national-open checkbox by ShowNationalCityStatus on every request.
        /// </summary>
        private const string Labeltips = "选择开放全国，现有开放的城市计价不变，未开放的城市执行全国标准";
        /// <summary>
        /// Parsed with Convert.ToInt64 and compared to an area's cityId; it is also the city id
        /// that btnSubmit_Click saves for the national area.
        /// </summary>
        private const string NationalCityCode = "1";
        /// <summary>
        /// The area name that marks the national area; makeCity also uses it as the name when the
        /// city lookup finds no name.
        /// </summary>
        private const string NationalCityName = "全国";

        //置顶分单派发规则
        public List<WorkerPushAreaLeavelSetting> pushLeavel = new List<WorkerPushAreaLeavelSetting>();
        
        //师傅技能等
        public List<V_WorkerLeavelInfoStandard> leavelStandardList = new List<V_WorkerLeavelInfoStandard>();
        /// <summary>
        /// Filled by GetAreaSettingInfo from the stored settings of the area's city;
        /// ShowAreaPriceRule turns each enabled entry into a table row.
        /// </summary>
        private List<AreaSettings> areasettingList = new List<AreaSettings>();

        public string name;

        /// <summary>
        /// Used twice: parsed to a Guid to load the area, and appended to the Session key prefix so
        /// pending type ids are kept per area.
        /// </summary>
        public string areaId = "";

        /// <summary>
        /// Comma-separated worker type ids, taken from the request or from Session; GetCarTypeIds
        /// parses them into workerTypeIdList.
        /// </summary>
        public string carTypeId;
        /// <summary>
        /// Prefix of the Session key; the full key is this plus areaId, so two areas edited in one
        /// session keep separate pending lists.
        /// </summary>
        private const string workerTypeIdPageSession = "workerTypeIdPageSession";

        /// <summary>
        /// Parsed worker type ids waiting for a row; Edit adds one row per id not already in the
        /// table.
        /// </summary>
        private List<Guid> workerTypeIdList = new List<Guid>();

        /// <summary>
        /// 获取已添加货车类型
        ///     1.工师父并从上一页传输数据  2.工师父编辑回显
        /// </summary>
        private void GetCarTypeIds()
        {
            // The Session copy is used only when nothing came in this request, so postbacks after
            // an "addcarTypeIds" load still rebuild the added rows and keep their posted values
            // until SaveAreaSettings clears the key.
            if (string.IsNullOrWhiteSpace(carTypeId) && Session[workerTypeIdPageSession + areaId] != null)
            {
                carTypeId = Session[workerTypeIdPageSession + areaId]?.ToString();
            }

            if (!string.IsNullOrWhiteSpace(carTypeId))
            {
                // Each comma-separated piece becomes one Guid; a repeated id is added to the list
                // twice, and Edit skips the second row by its row id.
                var arr = carTypeId.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    workerTypeIdList.Add(arr[i].ToGuid());
                }
            }
        }

        /// <summary>
        /// Fills the hidden level ids on first load only; on postbacks those hidden inputs keep
        /// what the browser posted back.
        /// </summary>
        private void Common()
        {
            if (!IsPostBack)
            {
                ShowLeavelStandard();
            }
        }


        /// <summary>
        /// 通过请求URL参数addcarTypeIds 传输补充数据，和页面回显数据共用按钮事件
        /// </summary>
        private void Edit()
        {
            //addcarTypeIds
            if (action == "addcarTypeIds")
            {
                // Only this action reads new ids from the request; the Session write keeps them
                // for the following postbacks of the same area.
                carTypeId = DTRequest.GetString("carTypeIds");
                Session[workerTypeIdPageSession + areaId] = carTypeId;
            }

            // Runs for every action, so rows added earlier are rebuilt from Session on each
            // postback, where the dynamic controls must exist again for posted values and button
            // events to reach them.
            GetCarTypeIds();

            foreach (Guid typeId in workerTypeIdList) { 
                // The row ID is the type id: a repeated id, or a type the city has already, gets no second row.
                if (tableDivide.Rows.Cast<TableRow>().Any(r => r.ID == typeId.ToString())) continue;
                // The index in workerTypeIdList becomes the default sort and auto-open value of
                // the row; for a repeated id IndexOf gives its first position. The name is null
                // when the type lookup returns nothing.
                addRows(tableDivide,new WorkerTypeDictionaryService().GetWorkerListById(typeId)?.name,typeId.ToString(),workerTypeIdList.IndexOf(typeId));
            }
        }

        /// <summary>
        /// 回显数据，显示原有数据
        /// </summary>
        private void Show()
        {

            // Show runs before Edit in Page_Load, so stored rows are in the table first and Edit
            // skips any type the city already has.
            model = new AreaService().GetModel(areaId.ToGuid());

            if (model != null)
            {
                // The national status, settings list and price rule rows are rebuilt on every
                // request, postbacks included, since the dynamic rows are not kept across
                // requests.
                ShowNationalCityStatus();
                GetAreaSettingInfo();
                ShowAreaPriceRule();

                // The article and push rule controls are filled only on first load, so a postback
                // keeps the values the user posted.
                if (!IsPostBack)
                {
                    ShowAreaPriceRuleFileResources();
                    ShoowPushAreaSettings();
                }

            }


        }

        /// <summary>
        /// 获取区域数据
        /// </summary>
        private void GetAreaSettingInfo()
        {           
            //洗护类回显
            areasettingList = new AreaSettingsService().GetAreaWorkerSettingsInfo(model.cityId.ToString());
        }

        /// <summary>
        /// 显示技能等级信息
        /// </summary>
        public void ShowLeavelStandard()
        {
            //技能等级
            leavelStandardList = new V_WorkerLeavelInfoStandardService().GetLeavelInfoStandardList();

            // Needs at least four standard entries, or indexing throws; positions 0 to 3 are
            // stored as levels five, four, three and two, which SavePushAreaSettings pairs with
            // PushTurn1 to PushTurn4.
            HidFiveLevel.Value = leavelStandardList[0].UserLeavel_id.ToString();
            HidFourLevel.Value = leavelStandardList[1].UserLeavel_id.ToString();
            HidThreeLevel.Value = leavelStandardList[2].UserLeavel_id.ToString();
            HidTwoLevel.Value = leavelStandardList[3].UserLeavel_id.ToString();
        }

        private void ShowNationalCityStatus()
        {
            //根据是否选择是否开放全国显示自动开放图标；
            LblOpenFullCityTips.Text = Labeltips;
            lblOpenNationalCity.Visible = true;
            // The national area is found by name, and then must also have cityId 1 to count as
            // open.
            var areaData = new AreaService().GetAreaByName(NationalCityName);
            if (areaData != null)
            {
                if (
                    (areaData.name.Equals(NationalCityName)
                     && areaData.cityId.Equals(Convert.ToInt64(NationalCityCode))))
                {
                    lblOpenNationalCity.Text = "已开放全国";
                    IsOpenFullCity.Checked = true;
                    // Once the national area exists the checkbox is locked checked, so it cannot
                    // be turned off from this page.
                    IsOpenFullCity.Enabled = false;
                    return;
                }
            }
            // Reached when no area has that name, or one has it with another city id; the checkbox
            // is then left enabled.
            lblOpenNationalCity.Text = "未开放全国";
            IsOpenFullCity.Checked = false;
            return;
        }


        private void ShowAreaPriceRuleFileResources()
        {
            // The article is loaded only for the "edit" action; an empty areaId there shows a
            // message instead.
            if (action == "edit")
            {
                if (string.IsNullOrEmpty(areaId))
                {
                    JscriptMsg("传输参数不正确！", "back");
                }
                else
                    ShowInfo(model.cityId, false);
            }
        }

        /// <summary>
        /// 处理置顶分单派发规则
        /// </summary>
        private void ShoowPushAreaSettings()
        {
            //获取置顶分单派发规则
            pushLeavel = new WorkerPushAreaLeavelSettingService().GetLeavelPushByAreadId(model.cityId.ToString());
            //处理是否为第一次添加数据
            if (pushLeavel?.Any() == true)
            {
                // Reads the entries by position: entry 0 gives the shared status and PushTurn1,
                // entries 1 to 3 fill PushTurn2 to PushTurn4, mirroring the order
                // SavePushAreaSettings adds them; fewer than four entries makes the indexing
                // throw.
                pushFirstLeavel.SelectedValue = pushLeavel[0].status.ToString();
                PushTurn1.SelectedValue = pushLeavel[0].pushLeavel;
                PushTurn2.SelectedValue = pushLeavel[1].pushLeavel;
                PushTurn3.SelectedValue = pushLeavel[2].pushLeavel;
                PushTurn4.SelectedValue = pushLeavel[3].pushLeavel;
            }

        }

        /// <summary>
        /// 初始化区域定价规则基础数据
        /// </summary>
        private void ShowAreaPriceRule()
        {
            // These hidden fields drive btnSubmit_Click; as Show runs before the click handler, on
            // a postback they already hold the stored area's id and city.
            hfCity.Value = model.cityId.ToString();
            hfId.Value = model.id.ToString();
            if (!IsPostBack) { // on a postback the switches keep what was posted, for btnSubmit_Click to save
            rbRuleSetStatus.SelectedValue = model.status.ToString();//0，1
            rbZiying.SelectedValue = model.isOpenDriverQuality.ToString();
            rbMoveHouse.SelectedValue = model.isOpenMoveHouse.ToString();
            rbWorker.SelectedValue = model.isOpenWorker.ToString();
            rbFreight.SelectedValue = model.isOpenFreight.ToString();
            }
            // Counts only rows added here, so it is the index of the row just built and the
            // default sort and auto-open value passed to addRows.
            var i = 0;
            foreach (var item in areasettingList)
            {
                // Only enabled settings get a row; a disabled or deleted type is absent from the
                // table and is not written back by SaveAreaSettings.
                if (item.status == (int)CommonEnums.AreaSettingsStatus.Enable)
                {
                    this.addRows(tableDivide, item.workerTypeData.name, item.areaSettingsCarTypeId.ToString(), i);

                    // Controls are found by the prefix plus type id that addRows gave them;
                    // FindControl on a row, which is not a naming container, searches the row's
                    // naming container, so the id suffix is what picks the control.
                    var firstOrder = (Button)tableDivide.Rows[i].FindControl("btnDisEnable_" + item.areaSettingsCarTypeId.ToString());
                    var secondOrder = (Button)tableDivide.Rows[i].FindControl("btnDisable_" + item.areaSettingsCarTypeId.ToString());
                    if (item.status == (int)CommonEnums.AreaSettingsStatus.Disable)
                    {
                        firstOrder.Text = "已禁用";
                        firstOrder.Enabled = false;
                        secondOrder.Text = "启用";
                        secondOrder.Enabled = true;
                    }
                    else
                    {
                        firstOrder.Text = "禁用";
                        firstOrder.Enabled = true;
                        secondOrder.Text = "已启用";
                        secondOrder.Enabled = false;
                    }

                    var delete = (Button)tableDivide.Rows[i].FindControl("btnDelete_" + item.areaSettingsCarTypeId.ToString());
                    delete.Text = "删除";


                    var sortId = (TextBox)tableDivide.Rows[i].FindControl("listboxSortId_" + item.areaSettingsCarTypeId.ToString());
                    var autoOpen = (TextBox)tableDivide.Rows[i].FindControl("listboxAutoOpen_" + item.areaSettingsCarTypeId.ToString());               
                    var txtCarTypeName = (Label)tableDivide.Rows[i].FindControl("txtCarTypeName_" + item.areaSettingsCarTypeId.ToString());
                    var txtCIFee = (TextBox)tableDivide.Rows[i].FindControl("txt_cifee_" + item.areaSettingsCarTypeId.ToString());
                    var txtDayFee = (TextBox)tableDivide.Rows[i].FindControl("txt_dayfee_" + item.areaSettingsCarTypeId.ToString());
                    var txtManPower = (TextBox)tableDivide.Rows[i].FindControl("txt_manpowerPrice_" + item.areaSettingsCarTypeId.ToString());

                    var txtSysC1 = (TextBox)tableDivide.Rows[i].FindControl("txt_SysCommissionPrice1_" + item.areaSettingsCarTypeId.ToString());
                    var txtSysC2 = (TextBox)tableDivide.Rows[i].FindControl("txt_SysCommissionPrice2_" + item.areaSettingsCarTypeId.ToString());
                    var txtSysC3 = (TextBox)tableDivide.Rows[i].FindControl("txt_SysCommissionPrice3_" + item.areaSettingsCarTypeId.ToString());


                    var ckeckBond = (RadioButtonList)tableDivide.Rows[i].FindControl("rblCheckBondStatus_" + item.areaSettingsCarTypeId.ToString());
                    var ckeckBondPrice = (TextBox)tableDivide.Rows[i].FindControl("txt_checkBondValue_" + item.areaSettingsCarTypeId.ToString());
                    var serviceStatus = (RadioButtonList)tableDivide.Rows[i].FindControl("rblServiceStatus_" + item.areaSettingsCarTypeId.ToString());
                    var serviceValue = (TextBox)tableDivide.Rows[i].FindControl("txt_ServiceValue_" + item.areaSettingsCarTypeId.ToString());
                    var greenChanel = (RadioButtonList)tableDivide.Rows[i].FindControl("rblIsOpenGreenChanel_" + item.areaSettingsCarTypeId.ToString());
                    var privacyTel1 = (RadioButtonList)tableDivide.Rows[i].FindControl("rblIsPrivacyOrderTel_" + item.areaSettingsCarTypeId.ToString());
                    var privacyTel2 = (RadioButtonList)tableDivide.Rows[i].FindControl("rblIsMovePrivacyOrderTel_" + item.areaSettingsCarTypeId.ToString());
                    var privacyTelsNums = (TextBox)tableDivide.Rows[i].FindControl("txt_orderPrivacyTelNums_" + item.areaSettingsCarTypeId.ToString());
                    var distanceStrategy = (RadioButtonList)tableDivide.Rows[i].FindControl("rblOrderDistanceStrategy_" + item.areaSettingsCarTypeId.ToString());
                    var textFirstKm = (TextBox)tableDivide.Rows[i].FindControl("txt_firstKilometers_" + item.areaSettingsCarTypeId.ToString());
                    var textSecondKm = (TextBox)tableDivide.Rows[i].FindControl("txt_secondKilometers_" + item.areaSettingsCarTypeId.ToString());
                    var textThirdKm = (TextBox)tableDivide.Rows[i].FindControl("txt_thridKilometers_" + item.areaSettingsCarTypeId.ToString());

                    var textFirstInterval = (TextBox)tableDivide.Rows[i].FindControl("txt_firstInterval_" + item.areaSettingsCarTypeId.ToString());
                    var textSecondInterval = (TextBox)tableDivide.Rows[i].FindControl("txt_secondInterval_" + item.areaSettingsCarTypeId.ToString());
                    var textThirdInterval = (TextBox)tableDivide.Rows[i].FindControl("txt_thridInterval_" + item.areaSettingsCarTypeId.ToString());
                    var PushRemorks = (TextBox)tableDivide.Rows[i].FindControl("txt_PushRemorks_" + item.areaSettingsCarTypeId.ToString());

                    var workerPackageStr = item.workerPackage?.ToString();
                    // SaveAreaSettings writes an empty string when the first price or unit is
                    // blank, so this check leaves the package boxes at the empty defaults from
                    // addRows.
                    if (workerPackageStr != null && workerPackageStr.Contains("unitPrice"))
                    {

                        List<WorkerPackageInfo> data = new List<WorkerPackageInfo>();
                        // The JSON written by SaveAreaSettings is an array of packages, each with
                        // a title, a description and a list of unit prices.
                        data =  JsonHelper.JSONToObject<List<WorkerPackageInfo>>(workerPackageStr);

                        // Each package writes into the same boxes, so with several packages the
                        // last one is what shows; SaveAreaSettings writes only one.
                        foreach (var item1 in data) {

                            //筛选出对应typeid的数据
                            var packageModel = data.FirstOrDefault(s => s.Id == item1.Id);                          

                            var txtdwName = (TextBox)tableDivide.Rows[i].FindControl("txt_dwname_" + item.areaSettingsCarTypeId.ToString());
                            var txtdwDesc = (TextBox)tableDivide.Rows[i].FindControl("txt_dwdesc_" + item.areaSettingsCarTypeId.ToString());
                            txtdwName.Text = item1.Title.ToString();
                            txtdwDesc.Text = item1.Desc.ToString();

                            var j = 0;
                            // Only the first two unit prices have boxes; a third or later entry is
                            // counted but not shown. For [{Unit "件", Price 5}, {Unit "双", Price
                            // 10}] the first pair shows 5 and 件, the second 10 and 双.
                            foreach (var item2 in packageModel.UnitPrice) {
                                if (j == 0)
                                {
                                    var price1 = (TextBox)tableDivide.Rows[i].FindControl("txt_dwprice1_" + item.areaSettingsCarTypeId.ToString());
                                    var danwei = (TextBox)tableDivide.Rows[i].FindControl("txt_danwei_" + item.areaSettingsCarTypeId.ToString());
                                    price1.Text = item2.Price.ToString();
                                    danwei.Text = item2.Unit;
                                } else if (j == 1)
                                {
                                    var price2 = (TextBox)tableDivide.Rows[i].FindControl("txt_dwprice2_" + item.areaSettingsCarTypeId.ToString());
                                    var danwei2 = (TextBox)tableDivide.Rows[i].FindControl("txt_danwei2_" + item.areaSettingsCarTypeId.ToString());
                                    price2.Text = item2.Price.ToString();
                                    danwei2.Text = item2.Unit;
                                }
                                j = j + 1;
                            }
                            // With one unit price or none the second price and unit boxes are set
                            // empty, which SaveAreaSettings reads as no second unit price.
                            if (packageModel.UnitPrice.Count <= 1) {
                                var price2 = (TextBox)tableDivide.Rows[i].FindControl("txt_dwprice2_" + item.areaSettingsCarTypeId.ToString());
                                var danwei2 = (TextBox)tableDivide.Rows[i].FindControl("txt_danwei2_" + item.areaSettingsCarTypeId.ToString());
                                price2.Text = "";
                                danwei2.Text = "";
                            }
                        }



                    }

                    var istopSpecialized = (RadioButtonList)tableDivide.Rows[i].FindControl("rblCheckCarStatus_" + item.areaSettingsCarTypeId.ToString());


                    // Stored values replace the defaults set by addRows, including the sort and
                    // auto-open counts that addRows seeded with the row index.
                    sortId.Text = item.sortId.ToString();
                    autoOpen.Text = item.AutoOpenCount.ToString();//自动开放师傅数
                    txtCarTypeName.Text = item.workerTypeData.name;
                    // Box and field names differ: the per-time box holds startMileagePrice, the
                    // per-day box holds startMileage, and the per-hour box holds manpowerPrice;
                    // SaveAreaSettings reads them back in the same pairing.
                    txtCIFee.Text = item.startMileagePrice.ToString();
                    txtDayFee.Text = item.startMileage.ToString();
                    txtManPower.Text = item.manpowerPrice.ToString();

                    txtSysC1.Text = item.SysCommissionPrice1.ToString();
                    txtSysC2.Text = item.SysCommissionPrice2.ToString();
                    txtSysC3.Text = item.SysCommissionPrice3.ToString();

                    // Setting Text on a list control selects the item with that value, so location
                    // is expected to be 2, 1 or 3, the values added by addRows.
                    istopSpecialized.Text = item.location.ToString();
                    // Flags are shown as "1" or "0", the values of the yes and no items, and
                    // SaveAreaSettings turns them back into bools by comparing with "1".
                    ckeckBond.Text = item.checkBondStatus ? "1" : "0";
                    ckeckBondPrice.Text = item.checkBondValue.ToString();
                    serviceStatus.Text = item.serviceStatus ? "1" : "0";
                    serviceValue.Text = item.serviceValue.ToString();
                    greenChanel.Text = item.isOpenGreenChanel ? "1" : "0";
                    privacyTel1.Text = item.isPrivacyOrderTel ? "1" : "0";
                    privacyTel2.Text = item.isMovePrivacyOrderTel ? "1" : "0";
                    privacyTelsNums.Text = item.orderPrivacyTelNums;
                    distanceStrategy.Text = item.orderDistanceStrategy.ToString();

                    textFirstKm.Text = item.firstKilometers.ToString();
                    textSecondKm.Text = item.secondKilometers.ToString();
                    textThirdKm.Text = item.thridKilometers.ToString();

                    textFirstInterval.Text = item.firstInterval.ToString();
                    textSecondInterval.Text = item.secondInterval.ToString();
                    textThirdInterval.Text = item.thridInterval.ToString();
                    // The remorks field holds what the daily order total box shows, and
                    // SaveAreaSettings writes that box back to it.
                    PushRemorks.Text = item.remorks?.ToString();
                    i++;
                }
            }


        }

        /// <summary>
        /// Order matters: Show adds stored rows before Edit adds pending ones, and both run before
        /// any click handler so the handlers find their dynamic buttons and posted values.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // action comes from the query string only, while areaId is read with
            // DTRequest.GetString.
            action = DTRequest.GetQueryString("action");            
            areaId = DTRequest.GetString("areaid");
            Show();
            Common();
            Edit();

            // Contains is an ordinal, case-sensitive substring test, so any user name with "admin"
            // inside keeps the save button visible.
            if (GetAdminInfo().user_name.Contains("admin") == false)
            {
                btnSubmit.Visible = false;
            }
        }


        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            //RB保存
            var nationCity = IsOpenFullCity.Checked;
            // && binds tighter than ||, so this branch runs when the national box is checked with
            // no area id, or whenever the city field gives 0; the area is then saved under city
            // code 1.
            if (nationCity && hfId.Value.Equals("") || hfCity.Value.ToInt().Equals(0))
            {
                makeCity(hfId.Value.ToGuid(), Convert.ToInt64(NationalCityCode));

            }
            else if (hfId.Value.Equals("0000"))//省份的列表
            {

                // "0000" in hfId stands for a whole province: hfCity then holds the province id,
                // and each of its cities without an area gets a new one.
                String CSN = new CityService().GetModel(hfCity.Value.ToInt()).name;
                List<City> Cityist = new CityService().GetListByPronce(hfCity.Value.ToInt());
                foreach (City item in Cityist)
                {

                    // An area counts as existing when GetArea finds one by the city's name; only
                    // cities without one are created.
                    bool isTitle = (new AreaService().GetArea(item.name) == null ? false : true);
                    if (!isTitle)
                    {
                        // Guid.Empty is passed as the id, so makeCity starts from a new Area
                        // whenever GetModel finds nothing for it.
                        makeCity(Guid.Empty, item.id);
                    }

                }

            }
            else
            {
                // Default path: the stored area is saved again under its own id and city.
                makeCity(hfId.Value.ToGuid(), hfCity.Value.ToInt());
            }
        }




        /// <summary>
        /// Saves the area from the page switches, then the table rows, the article and the push
        /// rules for cityID; any exception in these steps is shown as a message and nothing here
        /// rolls back the steps that already ran.
        /// </summary>
        private void makeCity(Guid id, long cityID)
        {
            // A missing id gives a new Area, so the same path both creates and updates.
            Area areaModel = new AreaService().GetModel(id);
            if (areaModel == null)
            {
                areaModel = new Area();
            }

            // cityname is null when the city lookup returns nothing; the area is then named as the
            // national area.
            string cityname = new CityService().GetModel(cityID)?.name;

            bool isTitle = false;
            // The duplicate check runs only when the name changes, so saving an area under its own
            // name again passes.
            if (areaModel.name != cityname)
            {
                isTitle = new AreaService().IsRepeatTitle(cityname);
            }
            if (isTitle)
            {
                JscriptMsg("地区名不能重复！", "");
                return;
            }

            try
            {
                // The passed id is written over the loaded one, so a new area keeps the id it was
                // called with, Guid.Empty in the province branch.
                areaModel.id = id;
                areaModel.cityId = cityID;
                // Every area saved in one click, including each city of a province, gets the same
                // five switch values from the page.
                areaModel.status = Convert.ToInt32(rbRuleSetStatus.SelectedValue);
                areaModel.isOpenFreight = Convert.ToInt32(rbFreight.SelectedValue);
                areaModel.isOpenDriverQuality = Convert.ToInt32(rbZiying.SelectedValue);
                areaModel.isOpenMoveHouse = Convert.ToInt32(rbMoveHouse.SelectedValue);
                areaModel.isOpenWorker = Convert.ToInt32(rbWorker.SelectedValue);
                areaModel.name = cityname == null ? NationalCityName : cityname;

                // The area is saved before its rows, article and push rules, and a later failure
                // leaves this save in place.
                new AreaService().Save(areaModel);

                //保存费用规则
                SaveAreaSettings(cityID);

                //维护文章与城市关系
                SaveAreaPriceFileResources(cityID, areaModel);

                //维护置顶分单派发规则
                SavePushAreaSettings(cityID);

            }
            catch (Exception ex)
            {
                // FormatException from an empty or non-numeric box in SaveAreaSettings lands here,
                // before any row is saved.
                JscriptMsg(ex.Message, "");
            }
        }

        /// <summary>
        /// 保存计价规则关联文档信息
        /// </summary>
        private void SaveAreaPriceFileResources(long cityID, Area area)
        {
            // makeCity has already set area.cityId to cityID, so both branches pass the same key;
            // the success message is raised before SavePushAreaSettings runs.
            if (action == "edit")
            {
                if (DoEdit(area.cityId, area.name))
                {
                    JscriptMsg("修改信息成功！", "area_list.aspx");
                }
            }
            else
            {
                if (DoEdit(cityID, area.name))
                {
                    JscriptMsg("修改信息成功！", "area_list.aspx");
                }

            }
        }



        //后台动态增加表格
        private void addRows(Table table, string carname, string cartypeId,int i = 0)
        {
            TableRow tableRow = new TableRow();
            // The row id is the worker type id; Edit checks it for duplicates, and
            // SaveAreaSettings reads it back as the type of the row.
            tableRow.ID = cartypeId;

            TableCell tableCell = new TableCell();
            tableCell.Width = 150;
            Button btn_enable = new Button();
            // The id prefix plus type id lets the click handler split the type id back out on "_",
            // which works because a Guid string contains only hyphens.
            btn_enable.ID = "btnDisEnable_" + cartypeId;
            btn_enable.OnClientClick = "return confirm('确认要禁用吗?')";
            btn_enable.Text = "禁用";
            btn_enable.Width = 45;
            // The handler is attached each time the row is built, which is why the row must be
            // rebuilt on every postback for the click to be handled.
            btn_enable.Click += BtnDisEnable_Click;
            tableCell.Controls.Add(btn_enable);
            Button btn_disable = new Button();
            btn_disable.ID = "btnDisable_" + cartypeId;
            btn_disable.OnClientClick = "return confirm('确认要启用吗?')";
            btn_disable.Text = "启用";
            btn_disable.Width = 45;
            btn_disable.Click += BtnDisable_Click;
            tableCell.Controls.Add(btn_disable);
            Button btn_delete = new Button();
            btn_delete.ID = "btnDelete_" + cartypeId;
            btn_delete.OnClientClick = "return confirm('确认要删除吗?')";
            btn_delete.Text = "删除";
            btn_delete.Width = 45;
            btn_delete.Click += BtnDisEnable_Click; // no delete handler: delete disables the row (disabled rows are not shown)
            tableCell.Controls.Add(btn_delete);

            RadioButtonList rblCheckCarStatus = new RadioButtonList();
            rblCheckCarStatus.ID = "rblCheckCarStatus_" + cartypeId;
            rblCheckCarStatus.Items.Add(new ListItem("B端展示", "2"));
            rblCheckCarStatus.Items.Add(new ListItem("C端展示", "1"));
            rblCheckCarStatus.Items.Add(new ListItem("BC端展示", "3"));
            // Defaults to B-end display, value "2"; ShowAreaPriceRule overwrites it with the
            // stored location.
            rblCheckCarStatus.SelectedValue = "2";
            tableCell.Controls.Add(rblCheckCarStatus);

            TableCell tableCell2 = new TableCell();
            tableCell2.Width = 100;
            TextBox listboxSortId = new TextBox();
            // The sort box and the auto-open box both start at the row index i, e.g. 0 for the
            // first row, until stored values replace them.
            listboxSortId.Text = i.ToString();
            listboxSortId.ID = "listboxSortId_" + cartypeId;
            listboxSortId.Width = 20;
            tableCell2.Controls.Add(listboxSortId);


            TableCell tableCell21 = new TableCell();
            tableCell21.Width = 100;
            TextBox listboxAutoOpen = new TextBox();
            listboxAutoOpen.Text = i.ToString();
            listboxAutoOpen.ID = "listboxAutoOpen_" + cartypeId;
            listboxAutoOpen.Width = 20;
            tableCell21.Controls.Add(listboxAutoOpen);


            TableCell tableCell3 = new TableCell();
            tableCell3.Width = 100;
            Label txtCarTypeName = new Label();
            txtCarTypeName.Text = carname;
            txtCarTypeName.ID = "txtCarTypeName_" + cartypeId;
            txtCarTypeName.Width = 20;
            tableCell3.Controls.Add(txtCarTypeName);

            TableCell tablecell4 = new TableCell();
            tablecell4.Width = 113;
            TextBox txtManPower = new TextBox();
            txtManPower.ID = "txt_manpowerPrice_" + cartypeId;
            txtManPower.CssClass = "input normal";
            txtManPower.Width = 55;
            // New rows start at 80 per hour and 50 per day; the per-time box below starts at 50.
            txtManPower.Text = "80";
            Label label13 = new Label();
            label13.Text = "元/小时";
            label13.Width = 55;



            TextBox txtDayFee = new TextBox();
            txtDayFee.ID = "txt_dayfee_" + cartypeId;
            txtDayFee.CssClass = "input normal";
            txtDayFee.Width = 55;
            txtDayFee.Text = "50";
            Label label6 = new Label();
            label6.Text = "元/天";
            label6.Width = 55;
            // Controls are added in this order, which sets their order in the cell: hourly box,
            // its unit label, daily box, its unit label.
            tablecell4.Controls.Add(txtManPower);
            tablecell4.Controls.Add(label13);
            tablecell4.Controls.Add(txtDayFee);
            tablecell4.Controls.Add(label6);

            TableCell tablecell5 = new TableCell();
            tablecell5.Width = 113;
            TextBox txtCIFee = new TextBox();
            txtCIFee.ID = "txt_cifee_" + cartypeId;
            txtCIFee.CssClass = "input normal";
            txtCIFee.Width = 55;
            txtCIFee.Text = "50";
            Label label2 = new Label();
            label2.Text = "元/次";
            label2.Width = 55;
            tablecell5.Controls.Add(txtCIFee);
            tablecell5.Controls.Add(label2);

            TableCell tableCell9 = new TableCell();
            tableCell9.Width = 55;
            TextBox txtsysConmission1 = new TextBox();
            txtsysConmission1.ID = "txt_SysCommissionPrice1_" + cartypeId;
            txtsysConmission1.CssClass = "input normal";
            txtsysConmission1.Width = 35;
            // The three commission boxes default to 10, 10 and 15 and are saved as decimals, so
            // the % label is only display.
            txtsysConmission1.Text = "10";
            Label label14 = new Label();
            label14.Text = "%";
            label14.Width = 10;
            tableCell9.Controls.Add(txtsysConmission1);
            tableCell9.Controls.Add(label14);

            TableCell tableCell10 = new TableCell();
            tableCell10.Width = 55;
            TextBox txtsysConmission2 = new TextBox();
            txtsysConmission2.ID = "txt_SysCommissionPrice2_" + cartypeId;
            txtsysConmission2.CssClass = "input normal";
            txtsysConmission2.Width = 35;
            txtsysConmission2.Text = "10";
            Label label15 = new Label();
            label15.Text = "%";
            label15.Width = 10;
            tableCell10.Controls.Add(txtsysConmission2);
            tableCell10.Controls.Add(label15);

            TableCell tableCell11 = new TableCell();
            tableCell11.Width = 57;
            TextBox txtsysConmission3 = new TextBox();
            txtsysConmission3.ID = "txt_SysCommissionPrice3_" + cartypeId;
            txtsysConmission3.CssClass = "input normal";
            txtsysConmission3.Width = 35;
            txtsysConmission3.Text = "15";
            Label label16 = new Label();
            label16.Text = "%";
            label16.Width = 10;
            tableCell11.Controls.Add(txtsysConmission3);
            tableCell11.Controls.Add(label16);

            TableCell tableCell12 = new TableCell();
            tableCell12.Width = 55;
            RadioButtonList rblCheckBondStatus = new RadioButtonList();
            rblCheckBondStatus.ID = "rblCheckBondStatus_" + cartypeId;
            rblCheckBondStatus.Items.Add(new ListItem("是", "1"));
            rblCheckBondStatus.Items.Add(new ListItem("否", "0"));
            // Bond and service fee default to "no" with value 0; both boxes must hold a number
            // when saving or Convert.ToDecimal throws.
            rblCheckBondStatus.SelectedValue = "0";
            TextBox txt_checkBondValue = new TextBox();
            txt_checkBondValue.ID = "txt_checkBondValue_" + cartypeId;
            txt_checkBondValue.CssClass = "input normal";
            txt_checkBondValue.Width = 55;
            txt_checkBondValue.Text = "0";
            Label label17 = new Label();
            label17.Text = "元";
            label17.Width = 60;
            tableCell12.Controls.Add(rblCheckBondStatus);
            tableCell12.Controls.Add(txt_checkBondValue);
            tableCell12.Controls.Add(label17);

            TableCell tableCell13 = new TableCell();
            tableCell13.Width = 55;
            RadioButtonList rblServiceStatus = new RadioButtonList();
            rblServiceStatus.ID = "rblServiceStatus_" + cartypeId;
            rblServiceStatus.Items.Add(new ListItem("是", "1"));
            rblServiceStatus.Items.Add(new ListItem("否", "0"));
            rblServiceStatus.SelectedValue = "0";
            TextBox txt_ServiceValue = new TextBox();
            txt_ServiceValue.ID = "txt_ServiceValue_" + cartypeId;
            txt_ServiceValue.CssClass = "input normal";
            txt_ServiceValue.Width = 55;
            txt_ServiceValue.Text = "0";
            Label label18 = new Label();
            label18.Text = "元";
            label18.Width = 60;
            tableCell13.Controls.Add(rblServiceStatus);
            tableCell13.Controls.Add(txt_ServiceValue);
            tableCell13.Controls.Add(label18);

            TableCell tableCell14 = new TableCell();
            tableCell14.Width = 250;
            Label label19 = new Label();
            label19.Text = "第一轮";
            label19.Width = 50;
            TextBox txt_FirstKilometers = new TextBox();
            txt_FirstKilometers.ID = "txt_firstKilometers_" + cartypeId;
            txt_FirstKilometers.CssClass = "input normal";
            txt_FirstKilometers.Width = 35;
            // The three dispatch rounds default to 20, 40 and 40 kilometres, each with a 20 second
            // interval.
            txt_FirstKilometers.Text = "20";
            Label label20 = new Label();
            label20.Text = "公里,间隔";
            label20.Width = 60;
            TextBox txt_FirstInterval = new TextBox();
            txt_FirstInterval.ID = "txt_firstInterval_" + cartypeId;
            txt_FirstInterval.CssClass = "input normal";
            txt_FirstInterval.Width = 35;
            txt_FirstInterval.Text = "20";
            Label label21 = new Label();
            label21.Text = "秒";
            label21.Width = 30;
            Label label23 = new Label();
            label23.Text = "第二轮";
            label23.Width = 50;
            TextBox txt_SecondKilometers = new TextBox();
            txt_SecondKilometers.ID = "txt_secondKilometers_" + cartypeId;
            txt_SecondKilometers.CssClass = "input normal";
            txt_SecondKilometers.Width = 35;
            txt_SecondKilometers.Text = "40";
            Label label24 = new Label();
            label24.Text = "公里,间隔";
            label24.Width = 60;
            TextBox txt_SecondInterval = new TextBox();
            txt_SecondInterval.ID = "txt_secondInterval_" + cartypeId;
            txt_SecondInterval.CssClass = "input normal";
            txt_SecondInterval.Width = 35;
            txt_SecondInterval.Text = "20";
            Label label25 = new Label();
            label25.Text = "秒";
            label25.Width = 30;
            Label label26 = new Label();
            label26.Text = "第三轮";
            label26.Width = 50;
            TextBox txt_ThirdKilometers = new TextBox();
            txt_ThirdKilometers.ID = "txt_thridKilometers_" + cartypeId;
            txt_ThirdKilometers.CssClass = "input normal";
            txt_ThirdKilometers.Width = 35;
            txt_ThirdKilometers.Text = "40";
            Label label27 = new Label();
            label27.Text = "公里,间隔";
            label27.Width = 60;
            TextBox txt_ThirdInterval = new TextBox();
            txt_ThirdInterval.ID = "txt_thridInterval_" + cartypeId;
            txt_ThirdInterval.CssClass = "input normal";
            txt_ThirdInterval.Width = 35;
            txt_ThirdInterval.Text = "20";
            Label label28 = new Label();
            label28.Text = "秒";
            label28.Width = 30;
            tableCell14.Controls.Add(label19);
            tableCell14.Controls.Add(txt_FirstKilometers);
            tableCell14.Controls.Add(label20);
            tableCell14.Controls.Add(txt_FirstInterval);
            tableCell14.Controls.Add(label21);
            tableCell14.Controls.Add(label23);
            tableCell14.Controls.Add(txt_SecondKilometers);
            tableCell14.Controls.Add(label24);
            tableCell14.Controls.Add(txt_SecondInterval);
            tableCell14.Controls.Add(label25);
            tableCell14.Controls.Add(label26);
            tableCell14.Controls.Add(txt_ThirdKilometers);
            tableCell14.Controls.Add(label27);
            tableCell14.Controls.Add(txt_ThirdInterval);
            tableCell14.Controls.Add(label28);

            TableCell tableCell15 = new TableCell();
            tableCell15.Width = 55;
            Label label29 = new Label();
            label29.Text = "每日接单总数:";
            label29.Width = 50;
            TextBox txt_PushRemorks = new TextBox();
            txt_PushRemorks.ID = "txt_PushRemorks_" + cartypeId;
            txt_PushRemorks.CssClass = "input normal";
            txt_PushRemorks.Width = 35;
            // Labelled as the daily order total, this box is saved into the remorks field.
            txt_PushRemorks.Text = "80";
            tableCell15.Controls.Add(label29);
            tableCell15.Controls.Add(txt_PushRemorks);

            TableCell tableCell16 = new TableCell();
            tableCell16.Width = 55;
            RadioButtonList rblIsOpenGreenChanel = new RadioButtonList();
            rblIsOpenGreenChanel.ID = "rblIsOpenGreenChanel_" + cartypeId;
            rblIsOpenGreenChanel.Items.Add(new ListItem("是", "1"));
            rblIsOpenGreenChanel.Items.Add(new ListItem("否", "0"));
            rblIsOpenGreenChanel.SelectedValue = "0";
            tableCell16.Controls.Add(rblIsOpenGreenChanel);

            TableCell tableCell17 = new TableCell();
            tableCell17.Width = 55;
            RadioButtonList rblIsPrivacyOrderTel = new RadioButtonList();
            rblIsPrivacyOrderTel.ID = "rblIsPrivacyOrderTel_" + cartypeId;
            rblIsPrivacyOrderTel.Items.Add(new ListItem("是", "1"));
            rblIsPrivacyOrderTel.Items.Add(new ListItem("否", "0"));
            rblIsPrivacyOrderTel.SelectedValue = "0";
            TextBox txt_orderPrivacyTelNums = new TextBox();
            txt_orderPrivacyTelNums.ID = "txt_orderPrivacyTelNums_" + cartypeId;
            txt_orderPrivacyTelNums.CssClass = "input normal";
            txt_orderPrivacyTelNums.Width = 97;
            txt_orderPrivacyTelNums.Wrap = true;
            // Multi-line so several phone numbers can be entered; the text is saved as-is into
            // orderPrivacyTelNums.
            txt_orderPrivacyTelNums.TextMode = TextBoxMode.MultiLine;
            txt_orderPrivacyTelNums.Height = 100;
            txt_orderPrivacyTelNums.Text = "";
            tableCell17.Controls.Add(rblIsPrivacyOrderTel);
            tableCell17.Controls.Add(txt_orderPrivacyTelNums);

            TableCell tableCell18 = new TableCell();
            tableCell18.Width = 55;
            RadioButtonList rblIsMovePrivacyOrderTel = new RadioButtonList();
            rblIsMovePrivacyOrderTel.ID = "rblIsMovePrivacyOrderTel_" + cartypeId;
            rblIsMovePrivacyOrderTel.Items.Add(new ListItem("是", "1"));
            rblIsMovePrivacyOrderTel.Items.Add(new ListItem("否", "0"));
            rblIsMovePrivacyOrderTel.SelectedValue = "0";
            tableCell18.Controls.Add(rblIsMovePrivacyOrderTel);

            TableCell tableCell19 = new TableCell();
            tableCell19.Width = 55;
            RadioButtonList rblOrderDistanceStrategy = new RadioButtonList();
            rblOrderDistanceStrategy.ID = "rblOrderDistanceStrategy_" + cartypeId;
            rblOrderDistanceStrategy.Items.Add(new ListItem("货车导航", "2"));
            rblOrderDistanceStrategy.Items.Add(new ListItem("躲避拥堵", "1"));
            rblOrderDistanceStrategy.Items.Add(new ListItem("最短距离", "0"));
            // Defaults to value "0"; the three items carry 2, 1 and 0, and SaveAreaSettings stores
            // the selected value as an int.
            rblOrderDistanceStrategy.SelectedValue = "0";
            tableCell19.Controls.Add(rblOrderDistanceStrategy);

            //套餐定价
            TableCell tableCell20 = new TableCell();
            tableCell20.Width = 250;
            Label label501 = new Label();
            label501.Text = "标题：";
            label501.Width = 50;
            TextBox txt_dwname = new TextBox();
            txt_dwname.ID = "txt_dwname_" + cartypeId;
            txt_dwname.CssClass = "input normal";
            txt_dwname.Width = 180;
            txt_dwname.Text = "";
            Label label502 = new Label();
            label502.Text = "简介：";
            label502.Width = 50;
            TextBox txt_dwdesc = new TextBox();
            txt_dwdesc.ID = "txt_dwdesc_" + cartypeId;
            txt_dwdesc.CssClass = "input normal";
            txt_dwdesc.Width = 180;
            txt_dwdesc.Text = "";
            Label label503 = new Label();
            label503.Text = "单位计费1：";
            label503.Width = 80;
            Label label504 = new Label();
            label504.Text = "";
            label504.Width = 1;
            TextBox txt_dwprice1 = new TextBox();
            txt_dwprice1.ID = "txt_dwprice1_" + cartypeId;
            txt_dwprice1.CssClass = "input normal";
            txt_dwprice1.Width = 60;
            // The package boxes start empty, and SaveAreaSettings builds package JSON only when
            // both the first price and its unit are filled.
            txt_dwprice1.Text = "";
            Label label505 = new Label();
            label505.Text = "元/";
            label505.Width = 20;
            TextBox txt_danwei = new TextBox();
            txt_danwei.ID = "txt_danwei_" + cartypeId;
            txt_danwei.CssClass = "input normal";
            txt_danwei.Width = 60;
            txt_danwei.Text = "";
            Label label506 = new Label();
            label506.Text = "";
            label506.Width = 1;
            Label label507 = new Label();
            label507.Text = "单位计费2：";
            label507.Width = 80;
            TextBox txt_dwprice2 = new TextBox();
            txt_dwprice2.ID = "txt_dwprice2_" + cartypeId;
            txt_dwprice2.CssClass = "input normal";
            txt_dwprice2.Width = 60;
            txt_dwprice2.Text = "";
            Label label508 = new Label();
            label508.Text = "元/";
            label508.Width = 20;
            TextBox txt_danwei2 = new TextBox();
            txt_danwei2.ID = "txt_danwei2_" + cartypeId;
            txt_danwei2.CssClass = "input normal";
            txt_danwei2.Width = 60;
            txt_danwei2.Text = "";
            Label label509 = new Label();
            label509.Text = "";
            label509.Width = 1;
            tableCell20.Controls.Add(label501);
            tableCell20.Controls.Add(txt_dwname);
            tableCell20.Controls.Add(label502);
            tableCell20.Controls.Add(txt_dwdesc);
            tableCell20.Controls.Add(label503);
            tableCell20.Controls.Add(label504);
            tableCell20.Controls.Add(txt_dwprice1);
            tableCell20.Controls.Add(label505);
            tableCell20.Controls.Add(txt_danwei);
            tableCell20.Controls.Add(label506);
            tableCell20.Controls.Add(label507);
            tableCell20.Controls.Add(txt_dwprice2);
            tableCell20.Controls.Add(label508);
            tableCell20.Controls.Add(txt_danwei2);
            tableCell20.Controls.Add(label509);

            // The order of these adds sets the column order, which differs from the build order:
            // the package cell comes right after the name.
            tableRow.Cells.Add(tableCell);
            tableRow.Cells.Add(tableCell2);
            tableRow.Cells.Add(tableCell21);
            tableRow.Cells.Add(tableCell3);
            tableRow.Cells.Add(tableCell20);
            tableRow.Cells.Add(tablecell4);
            tableRow.Cells.Add(tablecell5);
            tableRow.Cells.Add(tableCell9);
            tableRow.Cells.Add(tableCell10);
            tableRow.Cells.Add(tableCell11);
            tableRow.Cells.Add(tableCell12);
            tableRow.Cells.Add(tableCell13);
            tableRow.Cells.Add(tableCell14);
            tableRow.Cells.Add(tableCell15);
            tableRow.Cells.Add(tableCell16);
            tableRow.Cells.Add(tableCell17);
            tableRow.Cells.Add(tableCell18);
            tableRow.Cells.Add(tableCell19);
            table.Rows.Add(tableRow);
        }



        /// <summary>
        /// Collects one AreaSettings per table row from the posted boxes, then saves them for
        /// cityID in one call and clears the pending-type Session key.
        /// </summary>
        private void SaveAreaSettings(long cityID)
        {

            List<AreaSettings> aslist = new List<AreaSettings>();
            // Rows below index 5 are not read, so only rows from index 5 on are saved.
            for (var i = 5; i < tableDivide.Rows.Count; i++)
            {
                Guid uppEmpty = Guid.Empty;
                // Rows whose id does not give a non-empty Guid through ToGuid are skipped.
                if (!uppEmpty.Equals(tableDivide.Rows[i].ID.ToGuid()))
                {
                    AreaSettings demo = new AreaSettings();
                    // Every row takes the city-wide status from the page, not a status of its own.
                    demo.status = Convert.ToInt32(rbRuleSetStatus.SelectedValue);
                    demo.areaSettingsCarTypeId = tableDivide.Rows[i].ID.ToGuid();
                    // The type's code is read from the lookup result, so the row id has to name an
                    // existing worker type.
                    demo.carTypeId = new WorkerTypeDictionaryService().GetWorkerListById(tableDivide.Rows[i].ID.ToGuid()).code;

                    var sortItem = (TextBox)tableDivide.Rows[i].FindControl("listboxSortId_" + tableDivide.Rows[i].ID.ToString());
                    var autoOpen = (TextBox)tableDivide.Rows[i].FindControl("listboxAutoOpen_" + tableDivide.Rows[i].ID.ToString());
                    var cifeeItem = (TextBox)tableDivide.Rows[i].FindControl("txt_cifee_" + tableDivide.Rows[i].ID.ToString());
                    var txt_dayfee = (TextBox)tableDivide.Rows[i].FindControl("txt_dayfee_" + tableDivide.Rows[i].ID.ToString());
                    var txt_manpowerPrice = (TextBox)tableDivide.Rows[i].FindControl("txt_manpowerPrice_" + tableDivide.Rows[i].ID.ToString());

                    var txt_SysC1 = (TextBox)tableDivide.Rows[i].FindControl("txt_SysCommissionPrice1_" + tableDivide.Rows[i].ID.ToString());
                    var txt_SysC2 = (TextBox)tableDivide.Rows[i].FindControl("txt_SysCommissionPrice2_" + tableDivide.Rows[i].ID.ToString());
                    var txt_SysC3 = (TextBox)tableDivide.Rows[i].FindControl("txt_SysCommissionPrice3_" + tableDivide.Rows[i].ID.ToString());

                    var rbk_checkCarStatus = (RadioButtonList)tableDivide.Rows[i].FindControl("rblCheckCarStatus_" + tableDivide.Rows[i].ID.ToString());
                    var ckeckBond = (RadioButtonList)tableDivide.Rows[i].FindControl("rblCheckBondStatus_" + tableDivide.Rows[i].ID.ToString());
                    var ckeckBondPrice = (TextBox)tableDivide.Rows[i].FindControl("txt_checkBondValue_" + tableDivide.Rows[i].ID.ToString());
                    var serviceStatus = (RadioButtonList)tableDivide.Rows[i].FindControl("rblServiceStatus_" + tableDivide.Rows[i].ID.ToString());
                    var serviceValue = (TextBox)tableDivide.Rows[i].FindControl("txt_ServiceValue_" + tableDivide.Rows[i].ID.ToString());
                    var greenChanel = (RadioButtonList)tableDivide.Rows[i].FindControl("rblIsOpenGreenChanel_" + tableDivide.Rows[i].ID.ToString());
                    var privacyTel1 = (RadioButtonList)tableDivide.Rows[i].FindControl("rblIsPrivacyOrderTel_" + tableDivide.Rows[i].ID.ToString());
                    var privacyTel2 = (RadioButtonList)tableDivide.Rows[i].FindControl("rblIsMovePrivacyOrderTel_" + tableDivide.Rows[i].ID.ToString());
                    var privacyTelsNums = (TextBox)tableDivide.Rows[i].FindControl("txt_orderPrivacyTelNums_" + tableDivide.Rows[i].ID.ToString());
                    var distanceStrategy = (RadioButtonList)tableDivide.Rows[i].FindControl("rblOrderDistanceStrategy_" + tableDivide.Rows[i].ID.ToString());


                    var textFirstKm = (TextBox)tableDivide.Rows[i].FindControl("txt_firstKilometers_" + tableDivide.Rows[i].ID.ToString());
                    var textSecondKm = (TextBox)tableDivide.Rows[i].FindControl("txt_secondKilometers_" + tableDivide.Rows[i].ID.ToString());
                    var textThirdKm = (TextBox)tableDivide.Rows[i].FindControl("txt_thridKilometers_" + tableDivide.Rows[i].ID.ToString());

                    var textFirstInterval = (TextBox)tableDivide.Rows[i].FindControl("txt_firstInterval_" + tableDivide.Rows[i].ID.ToString());
                    var textSecondInterval = (TextBox)tableDivide.Rows[i].FindControl("txt_secondInterval_" + tableDivide.Rows[i].ID.ToString());
                    var textThirdInterval = (TextBox)tableDivide.Rows[i].FindControl("txt_thridInterval_" + tableDivide.Rows[i].ID.ToString());

                    var txtPushRemorks = (TextBox)tableDivide.Rows[i].FindControl("txt_PushRemorks_" + tableDivide.Rows[i].ID.ToString());

                    //套餐定价
                    string packWorkerTimes = "";
                    string txtpackName = ((TextBox)tableDivide.Rows[i].FindControl("txt_dwname_" + tableDivide.Rows[i].ID.ToString())).Text;
                    string txtpackDesc = ((TextBox)tableDivide.Rows[i].FindControl("txt_dwdesc_" + tableDivide.Rows[i].ID.ToString())).Text;
                    string txtpackPrice1 = ((TextBox)tableDivide.Rows[i].FindControl("txt_dwprice1_" + tableDivide.Rows[i].ID.ToString())).Text;
                    string txtpackDanwei = ((TextBox)tableDivide.Rows[i].FindControl("txt_danwei_" + tableDivide.Rows[i].ID.ToString())).Text;
                    string txtpackPrice2 = ((TextBox)tableDivide.Rows[i].FindControl("txt_dwprice2_" + tableDivide.Rows[i].ID.ToString())).Text;
                    string txtpackDanwei2 = ((TextBox)tableDivide.Rows[i].FindControl("txt_danwei2_" + tableDivide.Rows[i].ID.ToString())).Text;
                    // With both first price and unit filled, the package becomes a one-element
                    // array, package id 1, holding one unit price, or two when the second pair is
                    // also filled; otherwise packWorkerTimes stays empty.
                    if (txtpackPrice1 != "" && txtpackDanwei != "")
                    {
                        //[{"Id":1,"Title":"洗衣洗鞋","Desc":"测试简介","UnitPrice":[{"Uid":1,"Unit":"件","Price":5},{"Uid":2,"Unit":"双","Price":10}]},{"Id":2,"Title":"洗衣服","Desc":"","UnitPrice":[{"Uid":1,"Unit":"件","Price":5}]}]
                        var unitPrices = new List<object>
                        {
                            new { uid = 1, unit = txtpackDanwei, price = Convert.ToDecimal(txtpackPrice1) }
                        };
                        // A second unit price needs both its price and unit; one of them alone is
                        // dropped without a message.
                        if (txtpackPrice2 != "" && txtpackDanwei2 != "")
                        {
                            unitPrices.Add(new { uid = 2, unit = txtpackDanwei2, price = Convert.ToDecimal(txtpackPrice2) });
                        }
                        // The lowercase keys are the shape ShowAreaPriceRule checks for with
                        // "unitPrice" before parsing the package back.
                        packWorkerTimes = JsonConvert.SerializeObject(new[]
                        {
                            new { id = 1, title = txtpackName, desc = txtpackDesc, unitPrice = unitPrices }
                        });
                    }

                    // Convert.ToInt32 and Convert.ToDecimal throw on empty or non-numeric text,
                    // which aborts the whole save before SaveWorkerAreaSettings is reached.
                    demo.sortId = Convert.ToInt32(sortItem.Text);
                    demo.AutoOpenCount = Convert.ToInt32(autoOpen.Text);
                    // Same pairing as on load: the per-time box goes to startMileagePrice and the
                    // per-day box to startMileage.
                    demo.startMileagePrice = Convert.ToDecimal(cifeeItem.Text);
                    demo.startMileage = Convert.ToDecimal(txt_dayfee.Text);
                    demo.manpowerPrice = Convert.ToDecimal(txt_manpowerPrice.Text);


                    demo.SysCommissionPrice1 = Convert.ToDecimal(txt_SysC1.Text);
                    demo.SysCommissionPrice2 = Convert.ToDecimal(txt_SysC2.Text);
                    demo.SysCommissionPrice3 = Convert.ToDecimal(txt_SysC3.Text);

                    // Radio values are the strings added in addRows; "1" means true for each flag,
                    // any other value false.
                    demo.location = Convert.ToInt32(rbk_checkCarStatus.SelectedValue);
                    demo.checkBondStatus = (ckeckBond.SelectedValue == "1") ? true : false;
                    demo.checkBondValue = Convert.ToDecimal(ckeckBondPrice.Text);
                    demo.serviceStatus = (serviceStatus.SelectedValue == "1") ? true : false;
                    demo.serviceValue = Convert.ToDecimal(serviceValue.Text);
                    demo.isOpenGreenChanel = (greenChanel.SelectedValue == "1") ? true : false;
                    demo.isPrivacyOrderTel = (privacyTel1.SelectedValue == "1") ? true : false;
                    demo.isMovePrivacyOrderTel = (privacyTel2.SelectedValue == "1") ? true : false;
                    demo.orderPrivacyTelNums = privacyTelsNums.Text;
                    demo.orderDistanceStrategy = ((RadioButtonList)tableDivide.Rows[i].FindControl("rblOrderDistanceStrategy_" + tableDivide.Rows[i].ID.ToString())).SelectedValue.ToInt();
                    demo.firstKilometers = Convert.ToDecimal(textFirstKm.Text);
                    demo.secondKilometers = Convert.ToDecimal(textSecondKm.Text);
                    demo.thridKilometers = Convert.ToDecimal(textThirdKm.Text);
                    demo.firstInterval = Convert.ToDecimal(textFirstInterval.Text);
                    demo.secondInterval = Convert.ToDecimal(textSecondInterval.Text);
                    demo.thridInterval = Convert.ToDecimal(textThirdInterval.Text);
                    demo.remorks = txtPushRemorks.Text;
                    demo.workerPackage = packWorkerTimes;
                    // Settings are tied to the city id as a string, the same key
                    // GetAreaSettingInfo reads them back with.
                    demo.areaId = cityID.ToString();
                    demo.insertTime = DateTime.Now;
                    aslist.Add(demo);
                }
            }
            // All rows go to the service in one list; an empty list is passed when no row
            // qualifies.
            new AreaSettingsService().SaveWorkerAreaSettings(aslist);
            // Clearing the pending ids stops later loads of this area from adding the same types
            // again.
            Session[workerTypeIdPageSession + areaId] = null;
        }

        /// <summary>
        /// Fills the article title, content and client checkboxes from the article linked to city
        /// key; a city without one leaves the form unchanged.
        /// </summary>
        public void ShowInfo(long key, bool IsLook = false)
        {

            models = new ArticleService().GetModelByCity(key);
            if (models == null)
            {
                return;
            }
            this.txtContent.Value = models.content;
            this.txtTitle.Text = models.title;

            if (IsLook)
            {
                this.txtContent.Disabled = false;
                txtTitle.Enabled = false;
                cbShipper.Enabled = false;
                cbDriver.Enabled = false;
                btnSubmit.Visible = false;

            }
            // Category 1 checks the shipper box, 2 the driver box and 3 both; checkboxes are only
            // ever set to checked here.
            if (models.category == 1)
            {
                cbShipper.Checked = true;
            }
            if (models.category == 2)
            {
                cbDriver.Checked = true;
            }
            if (models.category == 3)
            {
                cbShipper.Checked = true;
                cbDriver.Checked = true;
            }
        }

        /// <summary>
        /// Saves the city's pricing-rule article from the form, or returns false, with a
        /// message, on a duplicate title or when no client type is chosen. A key of 0 skips the
        /// lookup and reuses the current models, or a new article when that is null.
        /// </summary>
        public bool DoEdit(long key, string cityName)
        {

            // For a non-zero key this reload replaces whatever ShowInfo loaded earlier.
            if (!key.Equals(0))
            {
                models = new ArticleService().GetModelByCity(key);
            }

            if (models == null)
            {
                models = new Article();
            }
            bool isTitle = false;
            // A title that does not mention the city is replaced, e.g. a blank title for city "北京"
            // becomes "北京计价规则"; makeCity always passes a non-null name.
            if (!txtTitle.Text.Contains(cityName))
            {
                txtTitle.Text = cityName + "计价规则";
            }
            // The repeat check runs only when the title differs from the stored one after
            // trimming, so an unchanged title passes.
            if (models.title != txtTitle.Text.Trim())
            {
                isTitle = new ArticleService().IsRepeatTitle(txtTitle.Text);
            }
            if (isTitle)
            {
                JscriptMsg("标题不能重复！", "");
                return false;
            }



            // Later checks overwrite earlier ones: shipper gives 1, driver 2, and both boxes end
            // at 3 after the third test.
            models.category = 0;
            if (cbShipper.Checked == true)
            {
                models.category = 1;
            }
            if (cbDriver.Checked == true)
            {
                models.category = 2;
            }
            if (cbShipper.Checked == true && cbDriver.Checked == true)
            {
                models.category = 3;
            }
            // The article fields are set before the category check, so a false return still leaves
            // models changed in memory but unsaved.
            models.content = this.txtContent.Value;
            models.title = this.txtTitle.Text;
            models.createTime = DateTime.Now;
            models.key = key.ToString();
            // The key is the city id as text and location is fixed at "2" for pricing-rule
            // articles.
            models.location = "2";

            if (models.category == 0)
            {
                JscriptMsg("请选择客户端！", "");
                return false;
            }

            new ArticleService().Save(models);
            return true;
        }

        /// <summary>
        /// Serves both the disable and delete buttons: it sends status 0 for the type id in the
        /// button id and the current city.
        /// </summary>
        private void BtnDisEnable_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (!string.IsNullOrEmpty(btn.ID))
            {
                // For "btnDisEnable_<type id>" part 1 is the whole type id; the table for this
                // response was built before this update, so the change shows on the next load.
                var id = btn.ID.Split('_')[1].ToString();
                new AreaSettingsService().UpdateWorkerrStatusByWorkerId(0, id, hfCity.Value);
            }
        }

        /// <summary>
        /// Sends status 1 for the type id in the button id, using the same split as
        /// BtnDisEnable_Click.
        /// </summary>
        private void BtnDisable_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (!string.IsNullOrEmpty(btn.ID))
            {
                var id = btn.ID.Split('_')[1].ToString();
                new AreaSettingsService().UpdateWorkerrStatusByWorkerId(1, id, hfCity.Value);
            }
        }
        /// <summary>
        /// 添加修改一条数据
        /// </summary>
        public void SavePushAreaSettings(long cityID)
        {
            // One object is filled and passed four times; only pushLeavel and userLeavelId change,
            // and the status from pushFirstLeavel is shared by all four.
            WorkerPushAreaLeavelSetting model = new WorkerPushAreaLeavelSetting();
            model.areaId = cityID.ToString();
            model.status = Convert.ToInt32(pushFirstLeavel.SelectedValue);
            model.pushLeavel = PushTurn1.SelectedValue;
            // Turns 1 to 4 pair with levels five to two from the hidden inputs filled by
            // ShowLeavelStandard, the same order ShoowPushAreaSettings reads back.
            model.userLeavelId = HidFiveLevel.Value.ToGuid();
            new WorkerPushAreaLeavelSettingService().AddPushAreaLeavelSetting(model);

            model.pushLeavel = PushTurn2.SelectedValue;
            model.userLeavelId = HidFourLevel.Value.ToGuid();
            new WorkerPushAreaLeavelSettingService().AddPushAreaLeavelSetting(model);

            model.pushLeavel = PushTurn3.SelectedValue;
            model.userLeavelId = HidThreeLevel.Value.ToGuid();
            new WorkerPushAreaLeavelSettingService().AddPushAreaLeavelSetting(model);

            model.pushLeavel = PushTurn4.SelectedValue;
            model.userLeavelId = HidTwoLevel.Value.ToGuid();
            new WorkerPushAreaLeavelSettingService().AddPushAreaLeavelSetting(model);
        }
        /// <summary>
        /// One unit price in a stored package: Uid numbers the entry, Unit is the unit text and
        /// Price the amount per unit.
        /// </summary>
        public class WorkerUnitPrice
        {
            public int Uid { get; set; }

            public string Unit { get; set; }

            public decimal Price { get; set; }

        }

        /// <summary>
        /// Target type when ShowAreaPriceRule parses a row's workerPackage JSON; Id, Title, Desc
        /// and UnitPrice match the keys SaveAreaSettings writes.
        /// </summary>
        public class WorkerPackageInfo {
            public int Id { get; set; }

            public string Title { get; set; }

            public string Desc { get; set; }

            
            public List<WorkerUnitPrice> UnitPrice { get; set; }

            /// <summary>
            /// SaveAreaSettings writes no rule list, so after parsing a saved package this stays
            /// empty.
            /// </summary>
            public  List<RuleDic> ruleList { get; set; }
        }

        /// <summary>
        /// Element type of ruleList, pairing a unit text with its price text.
        /// </summary>
        public class RuleDic
        {
            public string UnitAs { get; set; }
            public string UnitAsPrice { get; set; }
        }
    }
}
