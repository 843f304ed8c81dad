/*
 * Serves an admin page that edits one area: its on/off switches, a table of per-car-type pricing
 * and dispatch rows, four push-level choices and a pricing-rule article. Page_Load reads action
 * and areaid, then runs three steps: Show loads the Area and builds one table row for each of its
 * settings with status 1, Common fills the level hidden fields on the first load, and Edit appends
 * rows for car type ids passed in the request or kept in the session. The rows are built in code,
 * so they are rebuilt on every request, postbacks included, and their controls exist again under
 * the same IDs when posted values and button clicks are processed. btnSubmit_Click picks a
 * national, province or single-city path and calls makeCity for each area it saves, which writes
 * the Area, then the table rows, the article and the push levels. The per-row buttons write one
 * car type's status straight away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;


namespace RENVENIX.Web.admin.settings
{
    public partial class area_settings : ManagePage
    {
        /// <summary>
        /// The Area being edited. Show replaces it with the lookup for areaId, and it becomes null
        /// when no area matches, after which nothing else on the page is filled for that request.
        /// </summary>
        public Area model = new Area();
        /// <summary>
        /// Replaced in Page_Load by the "action" query value; the code compares it only with "edit"
        /// and "addcarTypeIds".
        /// </summary>
        public String action = DTEnums.ActionEnum.Add.ToString();//当前对象
        /// <summary>
        /// Pricing-rule article for the city; ShowInfo fills it on the first load and DoEdit loads,
        /// edits and saves it, keeping the current object when the key is 0.
        /// </summary>
        public Article models = new Article();
        /// <summary>
        /// Push-level records read on the first load; once any exist, four are indexed in order as
        /// turns 1 to 4.
        /// </summary>
        public List<PushAreaLeavelSetting> pushLeavel = new List<PushAreaLeavelSetting>();
        /// <summary>
        /// Level standards from the view service; the first four entries feed the four level hidden
        /// fields.
        /// </summary>
        public List<V_UserLeavelInfoStandard> leavelStandardList = new List<V_UserLeavelInfoStandard>();

        /// <summary>
        /// Saved settings for the area's city, reloaded on every request by GetAreaSettingInfo;
        /// only entries with status 1 become table rows.
        /// </summary>
        private List<AreaSettings> areasettingList = new List<AreaSettings>();
        /// <summary>
        /// The "areaid" request value, used both as the Area's Guid and as the suffix of the
        /// session key for pending car type ids.
        /// </summary>
        public String areaId = "";
        public string name;

        //选中的车型id
        public string carTypeId;
        /// <summary>
        /// Session key prefix; areaId is appended so each area keeps its own pending list, e.g.
        /// areaId "x" gives the key "carTypeIdPageSessionx".
        /// </summary>
        private const string carTypeIdPageSession = "carTypeIdPageSession";
        /// <summary>
        /// Parsed pending car type ids; a new field instance per request, so it starts empty each
        /// time and is filled only by GetCarTypeIds.
        /// </summary>
        private List<Guid> carTypeIdList = new List<Guid>();
        // 开放全国状态
        private const string Labeltips = "选择开放全国，现有开放的城市计价不变，未开放的城市执行全国标准";
        /// <summary>
        /// Converted with Convert.ToInt64 to 1, both to recognise the national area and as the city
        /// id saved for it.
        /// </summary>
        private const string NationalCityCode = "1";
        /// <summary>
        /// Name the national area is looked up by, and the name makeCity gives an area whose city
        /// lookup yields no name.
        /// </summary>
        private const string NationalCityName = "全国";

        //取出传过来的车型ids
        private void GetCarTypeIds( )
        {
            // The session value is used only when carTypeId is still blank, so ids taken from the
            // request by Edit for action addcarTypeIds win over the stored list.
            if( string.IsNullOrWhiteSpace(carTypeId) && Session[carTypeIdPageSession + areaId] != null )
            {
                carTypeId = Session[carTypeIdPageSession + areaId]?.ToString( );
            }
            if( !string.IsNullOrWhiteSpace(carTypeId) )
            {
                // Comma-separated list, e.g. "A,B" gives two entries, added in that order.
                var ids = carTypeId.Split(',');
                for( int i = 0; i < ids.Length; i++ )
                {
                    // List order matters: Edit uses each id's position in this list as the new
                    // row's default sort and auto-open count.
                    carTypeIdList.Add(ids[ i ].ToGuid( ));
                }
            }


        }

        //界面第一次加载需要进行的事件
        private void Common( )
        {
            // The hidden level fields post their values back, so filling them on the first load is
            // enough for SavePushAreaSettings on a later submit.
            if( !IsPostBack )
            {
                ShowLeavelStandard( ); //加载等级标准
            }
        }

        //编辑时加载行列
        private void Edit( )
        {

            // Only this action takes ids from the request; putting them in the session under the
            // area's key lets later requests for the same area rebuild these rows until
            // SaveAreaSettings clears the key.
            if( action == "addcarTypeIds" )
            {
                carTypeId = DTRequest.GetString("carTypeIds");
                Session[carTypeIdPageSession + areaId] = carTypeId;
            }
            // Runs for every action, so pending ids kept in the session are turned into rows even
            // when action is "edit".
            GetCarTypeIds( );//取掉值
            // Page_Load calls this after Show, so rows for saved settings already exist when the
            // duplicate check below runs.
            foreach( Guid i in carTypeIdList )
            {
                if( tableDivide.Rows.Cast<TableRow>( ).Any(r => r.ID == i.ToString( )) ) continue; // a type the city has already: one row per ID
                // IndexOf gives the id's place in the list, used by addRows as the default sort
                // and auto-open count: for "A,B", A gets 0 and B gets 1. The ?. lets a car type
                // with no dictionary entry still get a row, with an empty name label.
                addRows(tableDivide, new CarTypeDictionaryService( ).GetCarListById(i)?.name, i.ToString( ), carTypeIdList.IndexOf(i));
            }
        }

        /// <summary>
        /// 是否开放全国城市
        /// </summary>
        private void ShowNationalCityStatus( )
        {
            // The tip and the status label are set on every request that reaches this method, not
            // only on the first load.
            LblOpenFullCityTips.Text = Labeltips;
            lblOpenNationalCity.Visible = true;
            var areaService = new AreaService( );
            // The national area is found by its name, not by id.
            Area nationalCity = areaService.GetAreaByName(NationalCityName);
            if( nationalCity != null )
            {
                // Both the name and city id 1 must match; then the box is shown checked and
                // disabled. Because Page_Load runs this on every request, Checked is set again
                // from the stored area before btnSubmit_Click reads it.
                if( nationalCity.name.Equals(NationalCityName) && nationalCity.cityId.Equals(Convert.ToInt64(NationalCityCode)) )
                {
                    lblOpenNationalCity.Text = "已开放全国";
                    IsOpenFullCity.Checked = true;
                    IsOpenFullCity.Enabled = false;
                    return;
                }
            }
            // Reached when no area is named 全国 or the one found does not have city id 1.
            lblOpenNationalCity.Text = "未开放全国";
            IsOpenFullCity.Checked = false;

        }

        #region 加载数据
        //加载数据
        private void Show( )
        {
            // areaId must convert to an existing Area's Guid; with no match Show stops here, so
            // the national status, saved rows and hfId/hfCity are not filled on this request.
            model = new AreaService( ).GetModel(areaId.ToGuid( ));
            if( model == null ) return;

            // Needs model to be loaded, so it stays behind the null check above.
            ShowNationalCityStatus( );

            // Loaded on every request, not just the first, because the rows built from it must
            // exist again on postbacks for their posted values and button clicks to be found.
            GetAreaSettingInfo( );
            //设置绑定值
            ShowAreaPriceRule( );
            //第一次进入
            if( !IsPostBack )
            {
                //附加详情加载
                ShowAreaPriceRuleFileResources( );
                // Only on the first load; afterwards the drop-down selections come back with the
                // post and are read by SavePushAreaSettings.
                ShoowPushAreaSettings( );
            }
        }

        /// <summary>
        /// Settings are keyed by the city id as text, not by the Area's Guid; SaveAreaSettings
        /// writes areaId the same way.
        /// </summary>
        private void GetAreaSettingInfo( )
        {
            areasettingList = new AreaSettingsService( ).GetAreaSettingsInfo(model.cityId.ToString( ));
        }

        /// <summary>
        /// 添加等级标准数据
        /// </summary>
        public void ShowLeavelStandard( )
        {
            // Needs at least four standards, or the list indexer throws; entries 0 to 3 go, in
            // list order, to the five-, four-, three- and two-level hidden fields, which
            // SavePushAreaSettings pairs with PushTurn1 to PushTurn4.
            leavelStandardList = new V_UserLeavelInfoStandardService( ).GetLeavelInfoStandardList( );
            HidFiveLevel.Value = leavelStandardList[ 0 ].UserLeavel_id.ToString( );
            HidFourLevel.Value = leavelStandardList[ 1 ].UserLeavel_id.ToString( );
            HidThreeLevel.Value = leavelStandardList[ 2 ].UserLeavel_id.ToString( );
            HidTwoLevel.Value = leavelStandardList[ 3 ].UserLeavel_id.ToString( );
        }

        private void ShowAreaPriceRuleFileResources( )
        {
            // The article is loaded only when editing; for other actions the title and content
            // start as the markup leaves them.
            if( action == "edit" )
            {
                // With no areaid the page passes an error message and "back" to JscriptMsg and
                // loads nothing else.
                if( string.IsNullOrEmpty(areaId) )
                {
                    JscriptMsg("传输参数不正确！", "back");
                    return;
                }
                // The article is keyed by the city id, not by the Area's Guid.
                ShowInfo(model.cityId);
            }
        }

        private void ShoowPushAreaSettings( )
        {
            // Push records are keyed by the city id as text, the same key SavePushAreaSettings
            // writes.
            pushLeavel = new PushAreaLeavelSettingService( ).GetLeavelPushByAreadId(model.cityId.ToString( ));
            // The == true comparison is false for both a null and an empty result, so the lists
            // keep their defaults then.
            if( pushLeavel?.Any( ) == true )
            {
                // Only the first record's status is shown; records 1 to 3 give only their
                // pushLeavel, so four records are needed once any exist. SavePushAreaSettings
                // writes the same status on all four.
                pushFirstLeavel.SelectedValue = pushLeavel[ 0 ].status.ToString( );
                PushTurn1.SelectedValue = pushLeavel[ 0 ].pushLeavel;
                PushTurn2.SelectedValue = pushLeavel[ 1 ].pushLeavel;
                PushTurn3.SelectedValue = pushLeavel[ 2 ].pushLeavel;
                PushTurn4.SelectedValue = pushLeavel[ 3 ].pushLeavel;
            }
        }

        //显示AreaPriceRule对象数据
        private void ShowAreaPriceRule( )
        {
            // Set on every request so btnSubmit_Click can choose its path from them; e.g. an area
            // whose cityId is 0 posts hfCity "0", which sends the submit down the national path.
            hfCity.Value = model.cityId.ToString( );
            hfId.Value = model.id.ToString( );
            if( !IsPostBack ) { // on a postback the switches keep what was posted, for btnSubmit_Click to save
            txtUnifyCity.Text = model.unifyCity;
            rbRuleSetStatus.SelectedValue = model.status.ToString( );

            rbZiying.SelectedValue = model.isOpenDriverQuality.ToString( );
            rbMoveHouse.SelectedValue = model.isOpenMoveHouse.ToString( );
            rbWorker.SelectedValue = model.isOpenWorker.ToString( );
            rbFreight.SelectedValue = model.isOpenFreight.ToString( );
            }

            // index counts only the rows added by this loop, so the nth enabled setting gets n as
            // the default sort and auto-open count before the stored values replace them below.
            var index = 0;
            foreach( var item in areasettingList )
            {
                // Settings with any other status get no row, so they are neither shown nor read
                // back by SaveAreaSettings.
                if( item.status == 1 )
                {
                    // The row ID is areaSettingsCarTypeId; SaveAreaSettings later looks this id up
                    // in the car type dictionary, the same id Edit passes for newly added car
                    // types.
                    addRows(tableDivide, item.carTypeData.name, item.areaSettingsCarTypeId.ToString( ), index);

                    // Controls are found by an ID prefix plus the car type id, the naming addRows
                    // uses. Each result is cast and used without a null check, so renaming an ID
                    // in addRows means renaming it here and in SaveAreaSettings too.
                    Button btnEnable = (Button)tableDivide.Rows[ index ].FindControl("btnDisEnable_" + item.areaSettingsCarTypeId.ToString( ));
                    Button btnDisable = (Button)tableDivide.Rows[ index ].FindControl("btnDisable_" + item.areaSettingsCarTypeId.ToString( ));

                    if( item.status == 0 )
                    {
                        btnEnable.Text = "已禁用";
                        btnEnable.Enabled = false;
                        btnDisable.Text = "启用";
                        btnDisable.Enabled = true;
                    }
                    else
                    {
                        // btnEnable holds the btnDisEnable_ button, whose handler writes status 0,
                        // so an enabled row offers only disabling and its enable button is greyed
                        // out.
                        btnEnable.Text = "禁用";
                        btnEnable.Enabled = true;
                        btnDisable.Text = "已启用";
                        btnDisable.Enabled = false;
                    }

                    // The remaining lookups follow the same prefix-plus-id pattern, one per
                    // control built by addRows.
                    Button btnDelete = (Button)tableDivide.Rows[ index ].FindControl("btnDelete_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox listboxSortId = (TextBox)tableDivide.Rows[ index ].FindControl("listboxSortId_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox listboxFreeOrdersNotVip = (TextBox)tableDivide.Rows[ index ].FindControl("listboxFreeOrdersNotVip_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox listboxAutoOpen = (TextBox)tableDivide.Rows[ index ].FindControl("listboxAutoOpen_" + item.areaSettingsCarTypeId.ToString( ));

                    Label txtCarTypeName = (Label)tableDivide.Rows[ index ].FindControl("txtCarTypeName_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtStartMileagePrice = (TextBox)tableDivide.Rows[ index ].FindControl("txt_startMileagePrice_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtStartMileage = (TextBox)tableDivide.Rows[ index ].FindControl("txt_startMileage_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtOverStartMileagePrice = (TextBox)tableDivide.Rows[ index ].FindControl("txt_overStartMileagePrice_" + item.areaSettingsCarTypeId.ToString( ));

                    TextBox txtManpowerPrice = (TextBox)tableDivide.Rows[ index ].FindControl("txt_manpowerPrice_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtManpowerPriceAsOrder = (TextBox)tableDivide.Rows[ index ].FindControl("txt_manpowerPriceAsOrder_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtOrderBargin = (TextBox)tableDivide.Rows[ index ].FindControl("txt_OrderBargin_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtManpowerTimeOutPrice = (TextBox)tableDivide.Rows[ index ].FindControl("txt_manpowerTimeOutPrice_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtLoadUnloadFreeTime = (TextBox)tableDivide.Rows[ index ].FindControl("txt_loadUnloadFreeTime_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtLoadUnloadTimeOutPrice = (TextBox)tableDivide.Rows[ index ].FindControl("txt_loadUnloadTimeOutPrice_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtSysCommissionPrice1 = (TextBox)tableDivide.Rows[ index ].FindControl("txt_SysCommissionPrice1_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtSysCommissionPrice2 = (TextBox)tableDivide.Rows[ index ].FindControl("txt_SysCommissionPrice2_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtSysCommissionPrice3 = (TextBox)tableDivide.Rows[ index ].FindControl("txt_SysCommissionPrice3_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtSysCommissionFre1 = (TextBox)tableDivide.Rows[ index ].FindControl("txt_SysCommissionFre1_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtSysCommissionFre2 = (TextBox)tableDivide.Rows[ index ].FindControl("txt_SysCommissionFre2_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtSysCommissionFre3 = (TextBox)tableDivide.Rows[ index ].FindControl("txt_SysCommissionFre3_" + item.areaSettingsCarTypeId.ToString( ));

                    TextBox txtOutWorkStartTime = (TextBox)tableDivide.Rows[ index ].FindControl("txt_outWorkStartTime_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtOutWorkEndTime = (TextBox)tableDivide.Rows[ index ].FindControl("txt_outWorkEndTime_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtOutWorkPrice = (TextBox)tableDivide.Rows[ index ].FindControl("txt_outWorkPrice_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtOutWorkPriceByMin = (TextBox)tableDivide.Rows[ index ].FindControl("txt_outWorkPriceByMin_" + item.areaSettingsCarTypeId.ToString( ));

                    RadioButtonList rblCheckBondStatus = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblCheckBondStatus_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtCheckBondValue = (TextBox)tableDivide.Rows[ index ].FindControl("txt_checkBondValue_" + item.areaSettingsCarTypeId.ToString( ));
                    RadioButtonList rblServiceStatus = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblServiceStatus_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtServiceValue = (TextBox)tableDivide.Rows[ index ].FindControl("txt_ServiceValue_" + item.areaSettingsCarTypeId.ToString( ));
                    RadioButtonList rblSettledStatus = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblSettledStatus_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtSettledValue = (TextBox)tableDivide.Rows[ index ].FindControl("txt_SettledValue_" + item.areaSettingsCarTypeId.ToString( ));
                    RadioButtonList rblInfoFeeStatus = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblInfoFeeStatus_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtInfoFeeValue = (TextBox)tableDivide.Rows[ index ].FindControl("txt_InfoFeeValue_" + item.areaSettingsCarTypeId.ToString( ));

                    RadioButtonList rblIsOpenGreenChanel = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblIsOpenGreenChanel_" + item.areaSettingsCarTypeId.ToString( ));
                    RadioButtonList rblIsPrivacyOrderTel = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblIsPrivacyOrderTel_" + item.areaSettingsCarTypeId.ToString( ));
                    RadioButtonList rblIsMovePrivacyOrderTel = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblIsMovePrivacyOrderTel_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtOrderPrivacyTelNums = (TextBox)tableDivide.Rows[ index ].FindControl("txt_orderPrivacyTelNums_" + item.areaSettingsCarTypeId.ToString( ));
                    RadioButtonList rblOrderDistanceStrategy = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblOrderDistanceStrategy_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtFirstKilometers = (TextBox)tableDivide.Rows[ index ].FindControl("txt_firstKilometers_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtSecondKilometers = (TextBox)tableDivide.Rows[ index ].FindControl("txt_secondKilometers_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtThridKilometers = (TextBox)tableDivide.Rows[ index ].FindControl("txt_thridKilometers_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtFirstInterval = (TextBox)tableDivide.Rows[ index ].FindControl("txt_firstInterval_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtSecondInterval = (TextBox)tableDivide.Rows[ index ].FindControl("txt_secondInterval_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtThridInterval = (TextBox)tableDivide.Rows[ index ].FindControl("txt_thridInterval_" + item.areaSettingsCarTypeId.ToString( ));
                    TextBox txtPushRemorks = (TextBox)tableDivide.Rows[ index ].FindControl("txt_PushRemorks_" + item.areaSettingsCarTypeId.ToString( ));

                    RadioButtonList rblCheckCarStatus = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblCheckCarStatus_" + item.areaSettingsCarTypeId.ToString( ));
                    RadioButtonList RblShowOrderTypes = (RadioButtonList)tableDivide.Rows[ index ].FindControl("rblShowOrderTypes_" + item.areaSettingsCarTypeId.ToString( ));

                    btnDelete.Text = "删除";
                    // Stored values overwrite the defaults addRows put in, e.g. the loop index in
                    // the sort box becomes item.sortId.
                    listboxSortId.Text = item.sortId.ToString( );
                    // Stored counts are shown as their plain ToString text and are parsed back
                    // with Convert.ToInt32 on save.
                    listboxFreeOrdersNotVip.Text = item.freeOrdersNotVip.ToString( );
                    listboxAutoOpen.Text = item.AutoOpenCount.ToString( );
                    txtCarTypeName.Text = item.carTypeData.name;
                    // Decimal prices are shown with ToString, so they come back in the same
                    // culture format that Convert.ToDecimal reads on save.
                    txtStartMileagePrice.Text = item.startMileagePrice.ToString( );
                    txtStartMileage.Text = item.startMileage.ToString( );
                    txtOverStartMileagePrice.Text = item.overStartMileagePrice.ToString( );
                    txtManpowerPrice.Text = item.manpowerPrice.ToString( );
                    txtManpowerPriceAsOrder.Text = item.ManpowerPriceAsOrder.ToString( );
                    txtOrderBargin.Text = item.OrderBargain.ToString( );
                    txtManpowerTimeOutPrice.Text = item.manpowerTimeOutPrice.ToString( );
                    txtLoadUnloadFreeTime.Text = item.loadUnloadFreeTime.ToString( );
                    txtLoadUnloadTimeOutPrice.Text = item.loadUnloadTimeOutPrice.ToString( );
                    txtSysCommissionPrice1.Text = item.SysCommissionPrice1.ToString( );
                    txtSysCommissionPrice2.Text = item.SysCommissionPrice2.ToString( );
                    txtSysCommissionPrice3.Text = item.SysCommissionPrice3.ToString( );
                    txtSysCommissionFre1.Text = item.SysCommissionFre1.ToString( );
                    txtSysCommissionFre2.Text = item.SysCommissionFre2.ToString( );
                    txtSysCommissionFre3.Text = item.SysCommissionFre3.ToString( );
                    txtOutWorkStartTime.Text = item.outWorkStartTime.ToString( );
                    txtOutWorkEndTime.Text = item.outWorkEndTime.ToString( );
                    txtOutWorkPrice.Text = item.outWorkPrice.ToString( );
                    txtOutWorkPriceByMin.Text = item.outWorkPriceByMin.ToString( );
                    // Booleans become "1" or "0", the item values addRows uses; setting Text on a
                    // RadioButtonList selects the item whose value matches.
                    rblCheckBondStatus.Text = item.checkBondStatus ? "1" : "0";
                    txtCheckBondValue.Text = item.checkBondValue.ToString( );
                    rblServiceStatus.Text = item.serviceStatus ? "1" : "0";
                    txtServiceValue.Text = item.serviceValue.ToString( );
                    rblSettledStatus.Text = item.SettledStatus ? "1" : "0";
                    txtSettledValue.Text = item.SettledValue.ToString( );
                    rblInfoFeeStatus.Text = item.InfoFeeStatus ? "1" : "0";
                    txtInfoFeeValue.Text = item.InfoFeeValue.ToString( );

                    rblIsOpenGreenChanel.Text = item.isOpenGreenChanel ? "1" : "0";
                    rblIsPrivacyOrderTel.Text = item.isPrivacyOrderTel ? "1" : "0";
                    rblIsMovePrivacyOrderTel.Text = item.isMovePrivacyOrderTel ? "1" : "0";
                    // Plain multi-line text, saved back unchanged by SaveAreaSettings.
                    txtOrderPrivacyTelNums.Text = item.orderPrivacyTelNums;
                    // The stored value must be one of the item values addRows defines, 0, 1 or 2;
                    // a list control rejects any other value with an exception.
                    rblOrderDistanceStrategy.Text = item.orderDistanceStrategy.ToString( );
                    txtFirstKilometers.Text = item.firstKilometers.ToString( );
                    txtSecondKilometers.Text = item.secondKilometers.ToString( );
                    txtThridKilometers.Text = item.thridKilometers.ToString( );
                    txtFirstInterval.Text = item.firstInterval.ToString( );
                    txtSecondInterval.Text = item.secondInterval.ToString( );
                    txtThridInterval.Text = item.thridInterval.ToString( );
                    // remorks may be null; the ?. then leaves the box with null text instead of
                    // throwing.
                    txtPushRemorks.Text = item.remorks?.ToString( );
                    // Must be 1, 2 or 3, the values addRows gives this list.
                    rblCheckCarStatus.Text = item.location.ToString( );
                    // Must be 0, 1, 2 or 5, the values addRows gives this list.
                    RblShowOrderTypes.Text = item.ordertype.ToString( );
                    // Incremented only for rows actually added, keeping index in step with the
                    // count of enabled settings.
                    index += 1;
                }
            }
        }
        #endregion

        #region 插入数据
        /// <summary>
        /// Creates or updates one Area and everything under it for a city; id may be Guid.Empty
        /// when the province path creates new areas.
        /// </summary>
        private void makeCity(Guid id,long cityID)
        {
            //插入或编辑城市数。
            var areaService = new AreaService( );
            // An existing Area is updated in place; otherwise a new one is filled and saved with
            // the given id.
            Area area = areaService.GetModel(id);
            if( area == null )
            {
                area = new Area( );
            }
            // Name from the city table; when the lookup gives no name, the area is named 全国 below.
            string cityName = new CityService( ).GetModel(cityID)?.name;
            bool repeat = false;
            // The duplicate check runs only when the name changes, so saving an area again under
            // its own name passes.
            if( area.name != cityName )
            {
                repeat = areaService.IsRepeatTitle(cityName);
            }
            // A duplicate stops here, before anything is saved.
            if( repeat )
            {
                JscriptMsg("地区名不能重复！", "");
                return;
            }
            // One try covers every save below, so a FormatException from a row's Convert call, or
            // a service error, is passed to JscriptMsg as its message; nothing here undoes saves
            // that already ran before the failure.
            try
            {
                area.id = id;
                area.cityId = cityID;
                // The switches come from the page-level controls, so on the province path every
                // city saved in one submit gets the same values.
                area.status = Convert.ToInt32(rbRuleSetStatus.SelectedValue);
                area.isOpenFreight = Convert.ToInt32(rbFreight.SelectedValue);
                area.isOpenDriverQuality = Convert.ToInt32(rbZiying.SelectedValue);
                area.isOpenMoveHouse = Convert.ToInt32(rbMoveHouse.SelectedValue);
                area.isOpenWorker = Convert.ToInt32(rbWorker.SelectedValue);
                area.unifyCity = txtUnifyCity.Text;
                // When the city lookup gave no name, e.g. for the national code 1, the area takes
                // the national name.
                area.name = cityName ?? NationalCityName;

                //保存Area信息
                areaService.Save(area);



                //保存详情
                SaveAreaSettings(cityID);
                // Runs after the Area save, with area.name already set, since DoEdit builds the
                // article title from it.
                SaveAreaPriceFileResources(cityID, area);
                //保推送等级设置
                SavePushAreaSettings(cityID);
                // Packages are looked up by area name; when none exist, the message says the area
                // was saved but has no service items.
                var cityPackages = new PackageService( ).GetCityPackage(area.name, 0);
                if( cityPackages == null || !cityPackages.Any( ) )
                {
                    JscriptMsg(cityName + "区域信息修改成功，但是没有添加服务项目！");
                }
            }
            catch( Exception ex )
            {
                JscriptMsg(ex.Message, "");
            }
        }

        /// <summary>
        /// makeCity sets area.cityId to cityID before calling, so both branches pass the same city
        /// id and the area's name to DoEdit.
        /// </summary>
        private void SaveAreaPriceFileResources(long cityID,Area area)
        {
            if(action =="edit")
            {
                // Success leads the page to area_list.aspx through JscriptMsg; when DoEdit returns
                // false it has already shown its own message.
                if(DoEdit(area.cityId,area.name))
                {
                    JscriptMsg("修改信息成功！","area_list.aspx");
                }
            }
            else
            {
                if(DoEdit(cityID,area.name))
                {
                    JscriptMsg("修改信息成功！","area_list.aspx");
                }
            }
        }

        //动态添加行列
        private void addRows(Table table, string carname, string cartypeId, int i = 0)
        {
            // The row ID is the car type id, and each control ID is a prefix plus that id, so IDs
            // stay unique across rows and are the same on every rebuild, which lets posted values
            // and clicks find their controls.
            TableRow newRow = new TableRow( );
            newRow.ID = cartypeId;
            TableCell btnCell = new TableCell( );
            btnCell.Width = 150;
            Button btnDisEnable = new Button( );
            btnDisEnable.ID = "btnDisEnable_" + cartypeId;
            // The browser confirm runs first; cancelling it returns false and stops the postback,
            // so the handler never runs.
            btnDisEnable.OnClientClick = "return confirm('确认要禁用吗?')";
            btnDisEnable.Text = "禁用";
            btnDisEnable.Width = 45;
            // The handler is attached each time the row is built; a click reaches it only if this
            // row is rebuilt on the postback that carries it.
            btnDisEnable.Click += new EventHandler(BtnDisEnable_Click);
            btnCell.Controls.Add(btnDisEnable);

            Button btnDisable = new Button( );
            btnDisable.ID = "btnDisable_" + cartypeId;
            btnDisable.OnClientClick = "return confirm('确认要启用吗?')";
            btnDisable.Text = "启用";
            btnDisable.Width = 45;
            // This button's handler writes status 1 for the row's car type.
            btnDisable.Click += new EventHandler(BtnDisable_Click);
            btnCell.Controls.Add(btnDisable);

            Button btnDelete = new Button( );
            btnDelete.ID = "btnDelete_" + cartypeId;
            btnDelete.OnClientClick = "return confirm('确认要删除吗?')";
            btnDelete.Text = "删除";
            btnDelete.Width = 45;
            btnDelete.Click += new EventHandler(BtnDisEnable_Click); // no delete handler: delete disables the row (disabled rows are not shown)
            btnCell.Controls.Add(btnDelete);

            RadioButtonList rblCheckCarStatus = new RadioButtonList( ); //车辆类型展示
            rblCheckCarStatus.ID = "rblCheckCarStatus_" + cartypeId;
            // Values 2, 1 and 3; the default 3 is saved into location unless changed.
            rblCheckCarStatus.Items.Add(new ListItem("B端展示", "2"));
            rblCheckCarStatus.Items.Add(new ListItem("C端展示", "1"));
            rblCheckCarStatus.Items.Add(new ListItem("BC端展示", "3"));
            rblCheckCarStatus.SelectedValue = "3";
            btnCell.Controls.Add(rblCheckCarStatus);

            TableCell listBoxInfo = new TableCell( );
            listBoxInfo.Width = 100;
            TextBox listboxSortId = new TextBox( );
            // i is the caller's position for this row and becomes the default sort; Show replaces
            // it with the stored sortId.
            listboxSortId.Text = i.ToString( );
            listboxSortId.ID = "listboxSortId_" + cartypeId;
            listboxSortId.Width = 20;
            listBoxInfo.Controls.Add(listboxSortId);

            TableCell listBoxInfo1 = new TableCell( );
            listBoxInfo1.Width = 100;
            TextBox listboxFreeOrdersNotVip = new TextBox( );
            // New rows default to 2 in this box.
            listboxFreeOrdersNotVip.Text = "2";
            listboxFreeOrdersNotVip.ID = "listboxFreeOrdersNotVip_" + cartypeId;
            listboxFreeOrdersNotVip.Width = 20;
            listBoxInfo1.Controls.Add(listboxFreeOrdersNotVip);

            TableCell listBoxInfoAutoOpen = new TableCell( );
            listBoxInfoAutoOpen.Width = 100;
            TextBox listboxAutoOpen = new TextBox( );
            // The same i is the default auto-open count.
            listboxAutoOpen.Text = i.ToString( );
            listboxAutoOpen.ID = "listboxAutoOpen_" + cartypeId;
            listboxAutoOpen.Width = 20;
            listBoxInfoAutoOpen.Controls.Add(listboxAutoOpen);

            TableCell listBoxInfoOrderTypes = new TableCell( );
            listBoxInfoOrderTypes.Width = 150;
            RadioButtonList rblShowOrderTypes = new RadioButtonList( );
            rblShowOrderTypes.ID = "rblShowOrderTypes_" + cartypeId;
            // Values 0, 1, 2 and 5, default 0; the selection is saved as ordertype.
            rblShowOrderTypes.Items.Add(new ListItem("搬家货运", "0"));
            rblShowOrderTypes.Items.Add(new ListItem("搬家", "1"));
            rblShowOrderTypes.Items.Add(new ListItem("货运", "2"));
            rblShowOrderTypes.Items.Add(new ListItem("特殊车辆", "5"));
            rblShowOrderTypes.SelectedValue = "0";
            listBoxInfoOrderTypes.Controls.Add(rblShowOrderTypes);

            TableCell TableHeaderCell4 = new TableCell( );
            TableHeaderCell4.Width = 100;
            Label txtCarTypeName = new Label( );
            // A Label is not posted back, and SaveAreaSettings does not read it; the name is only
            // for display.
            txtCarTypeName.Text = carname;
            txtCarTypeName.ID = "txtCarTypeName_" + cartypeId;
            txtCarTypeName.Width = 20;
            TableHeaderCell4.Controls.Add(txtCarTypeName);

            //里程费
            var TableHeaderCell5 = new TableCell( );
            // Defaults for a new row: 33 yuan for the first 5 km, then 3 yuan per km beyond.
            TableHeaderCell5.Width = 172;
            TextBox txtStartMileagePrice = new TextBox( );
            txtStartMileagePrice.ID = "txt_startMileagePrice_" + cartypeId;
            txtStartMileagePrice.Text = "33";
            txtStartMileagePrice.Width = 45;
            txtStartMileagePrice.CssClass = "input normal";

            Label lbl1 = new Label( );
            lbl1.Text = "元/";
            lbl1.Width = 25;

            TextBox txtStartMileage = new TextBox( );
            txtStartMileage.ID = "txt_startMileage_" + cartypeId;
            txtStartMileage.Text = "5";
            txtStartMileage.CssClass = "input normal";
            txtStartMileage.Width = 40;

            Label lbl2 = new Label( );
            lbl2.Text = "公里  超里程";
            lbl2.Width = 65;

            TextBox txtOverStartMileagePrice = new TextBox( );
            txtOverStartMileagePrice.ID = "txt_overStartMileagePrice_" + cartypeId;
            txtOverStartMileagePrice.CssClass = "input normal";
            txtOverStartMileagePrice.Text = "3";
            txtOverStartMileagePrice.Width = 35;
            Label lbl3 = new Label( );
            lbl3.Text = "元/公里";
            lbl3.Width = 55;

            // Controls are added in reading order: start price, unit label, start distance, label,
            // over-distance price, label.
            TableHeaderCell5.Controls.Add(txtStartMileagePrice);
            TableHeaderCell5.Controls.Add(lbl1);
            TableHeaderCell5.Controls.Add(txtStartMileage);
            TableHeaderCell5.Controls.Add(lbl2);
            TableHeaderCell5.Controls.Add(txtOverStartMileagePrice);
            TableHeaderCell5.Controls.Add(lbl3);

            //装卸费
            TableCell TableHeaderCell6 = new TableCell( );
            TableHeaderCell6.Width = 173;
            TextBox txtManpowerPrice = new TextBox( );
            txtManpowerPrice.ID = "txt_manpowerPrice_" + cartypeId;
            txtManpowerPrice.CssClass = "input normal";
            txtManpowerPrice.Width = 35;
            // Defaults: 80 yuan per 60 minutes, with overtime at 50 yuan per 20 minutes added
            // below.
            txtManpowerPrice.Text = "80";
            Label lbl4 = new Label( );
            lbl4.Text = "元/60分钟";
            lbl4.Width = 65;

            Label lbl5 = new Label( );
            lbl5.Text = "超时";
            lbl5.Width = 25;

            TextBox txtManpowerTimeOutPrice = new TextBox( );
            txtManpowerTimeOutPrice.ID = "txt_manpowerTimeOutPrice_" + cartypeId;
            txtManpowerTimeOutPrice.CssClass = "input normal";
            txtManpowerTimeOutPrice.Width = 35;
            txtManpowerTimeOutPrice.Text = "50";
            Label lbl6 = new Label( );
            lbl6.Text = "元/20分钟";
            lbl6.Width = 65;

            TableHeaderCell6.Controls.Add(txtManpowerPrice);
            TableHeaderCell6.Controls.Add(lbl4);
            TableHeaderCell6.Controls.Add(lbl5);
            TableHeaderCell6.Controls.Add(txtManpowerTimeOutPrice);
            TableHeaderCell6.Controls.Add(lbl6);

            TableCell TableHeaderCell6_1 = new TableCell( );
            TableHeaderCell6_1.Width = 173;
            TextBox txtManpowerPriceAsOrder = new TextBox( );
            txtManpowerPriceAsOrder.ID = "txt_manpowerPriceAsOrder_" + cartypeId;
            txtManpowerPriceAsOrder.CssClass = "input normal";
            txtManpowerPriceAsOrder.Width = 35;
            // Default 80 yuan per person.
            txtManpowerPriceAsOrder.Text = "80";
            Label Label1 = new Label( );
            Label1.Text = "元/人";
            Label1.Width = 65;

            TableHeaderCell6_1.Controls.Add(txtManpowerPriceAsOrder);
            TableHeaderCell6_1.Controls.Add(Label1);

            TableCell TableHeaderCell6_2 = new TableCell( );
            TableHeaderCell6_2.Width = 173;
            TextBox txtOrderBargin = new TextBox( );
            txtOrderBargin.ID = "txt_OrderBargin_" + cartypeId;
            txtOrderBargin.CssClass = "input normal";
            txtOrderBargin.Width = 35;
            // Default 80 yuan.
            txtOrderBargin.Text = "80";

            Label Label2 = new Label( );
            Label2.Text = "元";
            Label2.Width = 65;

            TableHeaderCell6_2.Controls.Add(txtOrderBargin);
            TableHeaderCell6_2.Controls.Add(Label2);

            //装卸等待时间
            TableCell TableHeaderCell7 = new TableCell( );
            TableHeaderCell7.Width = 174;
            Label lbl7 = new Label( );
            lbl7.Text = "基本装卸等待时间";
            lbl7.Width = 100;

            TextBox txtLoadUnloadFreeTime = new TextBox( );
            txtLoadUnloadFreeTime.ID = "txt_loadUnloadFreeTime_" + cartypeId;
            txtLoadUnloadFreeTime.CssClass = "input normal";
            txtLoadUnloadFreeTime.Width = 35;
            // Defaults: 40 free minutes, then 5 yuan per 10 minutes.
            txtLoadUnloadFreeTime.Text = "40";
            Label lbl8 = new Label( );
            lbl8.Text = "分钟，超时";
            lbl8.Width = 60;

            TextBox txtLoadUnloadTimeOutPrice = new TextBox( );
            txtLoadUnloadTimeOutPrice.ID = "txt_loadUnloadTimeOutPrice_" + cartypeId;
            txtLoadUnloadTimeOutPrice.CssClass = "input normal";
            txtLoadUnloadTimeOutPrice.Width = 35;
            txtLoadUnloadTimeOutPrice.Text = "5";

            Label lbl9 = new Label( );
            lbl9.Text = "元/10分钟";
            lbl9.Width = 65;

            TableHeaderCell7.Controls.Add(lbl7);
            TableHeaderCell7.Controls.Add(txtLoadUnloadFreeTime);
            TableHeaderCell7.Controls.Add(lbl8);
            TableHeaderCell7.Controls.Add(txtLoadUnloadTimeOutPrice);
            TableHeaderCell7.Controls.Add(lbl9);

            TableCell TableHeaderCell8 = new TableCell( );
            TableHeaderCell8.Width = 174;
            Label lbl10 = new Label( );
            lbl10.Text = "下班搬运时间";
            lbl10.Width = 75;

            TextBox txtOutWorkStartTime = new TextBox( );
            txtOutWorkStartTime.ID = "txt_outWorkStartTime_" + cartypeId;
            txtOutWorkStartTime.CssClass = "input normal";
            txtOutWorkStartTime.Width = 35;
            // Start, end, total price and per-10-minute price all default to 0.
            txtOutWorkStartTime.Text = "0";
            Label lbl11 = new Label( );
            lbl11.Text = "-";
            lbl11.Width = 5;

            TextBox txtOutWorkEndTime = new TextBox( );
            txtOutWorkEndTime.ID = "txt_outWorkEndTime_" + cartypeId;
            txtOutWorkEndTime.CssClass = "input normal";
            txtOutWorkEndTime.Width = 35;
            txtOutWorkEndTime.Text = "0";
            Label lbl12 = new Label( );
            lbl12.Text = ",总价";
            lbl12.Width = 35;

            TextBox txtOutWorkPrice = new TextBox( );
            txtOutWorkPrice.ID = "txt_outWorkPrice_" + cartypeId;
            txtOutWorkPrice.CssClass = "input normal";
            txtOutWorkPrice.Width = 35;
            txtOutWorkPrice.Text = "0";
            Label Label3 = new Label( );
            Label3.Text = "，";
            Label3.Width = 5;

            TextBox txtOutWorkPriceByMin = new TextBox( );
            txtOutWorkPriceByMin.ID = "txt_outWorkPriceByMin_" + cartypeId;
            txtOutWorkPriceByMin.CssClass = "input normal";
            txtOutWorkPriceByMin.Width = 35;
            txtOutWorkPriceByMin.Text = "0";
            Label lbl13 = new Label( );
            lbl13.Text = "元/10分钟";
            lbl13.Width = 65;

            TableHeaderCell8.Controls.Add(lbl10);
            TableHeaderCell8.Controls.Add(txtOutWorkStartTime);
            TableHeaderCell8.Controls.Add(lbl11);
            TableHeaderCell8.Controls.Add(txtOutWorkEndTime);
            TableHeaderCell8.Controls.Add(lbl12);
            TableHeaderCell8.Controls.Add(txtOutWorkPrice);
            TableHeaderCell8.Controls.Add(Label3);
            TableHeaderCell8.Controls.Add(txtOutWorkPriceByMin);
            TableHeaderCell8.Controls.Add(lbl13);

            TableCell tbABC1 = new TableCell( );
            tbABC1.Width = 55;
            TextBox txtSysCommissionPrice1 = new TextBox( );
            txtSysCommissionPrice1.ID = "txt_SysCommissionPrice1_" + cartypeId;
            txtSysCommissionPrice1.CssClass = "input normal";
            txtSysCommissionPrice1.Width = 35;
            // Commission defaults are 10, 10 and 15 percent for boxes 1, 2 and 3.
            txtSysCommissionPrice1.Text = "10";

            Label lbl15 = new Label( );
            lbl15.Text = "%";
            lbl15.Width = 10;

            tbABC1.Controls.Add(txtSysCommissionPrice1);
            tbABC1.Controls.Add(lbl15);

            TableCell tbABC2 = new TableCell( );
            tbABC2.Width = 55;
            TextBox txtSysCommissionPrice2 = new TextBox( );
            txtSysCommissionPrice2.ID = "txt_SysCommissionPrice2_" + cartypeId;
            txtSysCommissionPrice2.CssClass = "input normal";
            txtSysCommissionPrice2.Width = 35;
            txtSysCommissionPrice2.Text = "10";

            Label lbl16 = new Label( );
            lbl16.Text = "%";
            lbl16.Width = 10;

            tbABC2.Controls.Add(txtSysCommissionPrice2);
            tbABC2.Controls.Add(lbl16);

            TableCell tbABC3 = new TableCell( );
            tbABC3.Width = 57;
            TextBox txtSysCommissionPrice3 = new TextBox( );
            txtSysCommissionPrice3.ID = "txt_SysCommissionPrice3_" + cartypeId;
            txtSysCommissionPrice3.CssClass = "input normal";
            txtSysCommissionPrice3.Width = 35;
            txtSysCommissionPrice3.Text = "15";

            Label lbl17 = new Label( );
            lbl17.Text = "%";
            lbl17.Width = 10;

            tbABC3.Controls.Add(txtSysCommissionPrice3);
            tbABC3.Controls.Add(lbl17);

            TableCell fre1 = new TableCell( );
            fre1.Width = 55;
            TextBox txtSysCommissionFre1 = new TextBox( );
            txtSysCommissionFre1.ID = "txt_SysCommissionFre1_" + cartypeId;
            txtSysCommissionFre1.CssClass = "input normal";
            txtSysCommissionFre1.Width = 35;
            // These three percent boxes all default to 0.
            txtSysCommissionFre1.Text = "0";

            Label lbl19 = new Label( );
            lbl19.Text = "%";
            lbl19.Width = 10;

            fre1.Controls.Add(txtSysCommissionFre1);
            fre1.Controls.Add(lbl19);

            TableCell fre2 = new TableCell( );
            fre2.Width = 55;
            TextBox txtSysCommissionFre2 = new TextBox( );
            txtSysCommissionFre2.ID = "txt_SysCommissionFre2_" + cartypeId;
            txtSysCommissionFre2.CssClass = "input normal";
            txtSysCommissionFre2.Width = 35;
            txtSysCommissionFre2.Text = "0";

            Label lbl20 = new Label( );
            lbl20.Text = "%";
            lbl20.Width = 10;

            fre2.Controls.Add(txtSysCommissionFre2);
            fre2.Controls.Add(lbl20);

            TableCell fre3 = new TableCell( );
            fre3.Width = 57;
            TextBox txtSysCommissionFre3 = new TextBox( );
            txtSysCommissionFre3.ID = "txt_SysCommissionFre3_" + cartypeId;
            txtSysCommissionFre3.CssClass = "input normal";
            txtSysCommissionFre3.Width = 35;
            txtSysCommissionFre3.Text = "0";

            Label lbl21 = new Label( );
            lbl21.Text = "%";
            lbl21.Width = 10;

            fre3.Controls.Add(txtSysCommissionFre3);
            fre3.Controls.Add(lbl21);

            //保证金
            TableCell tbBondStatus = new TableCell( );
            tbBondStatus.Width = 55;
            RadioButtonList rblCheckBondStatus = new RadioButtonList( );
            rblCheckBondStatus.ID = "rblCheckBondStatus_" + cartypeId;
            rblCheckBondStatus.Items.Add(new ListItem("是", "1"));
            rblCheckBondStatus.Items.Add(new ListItem("否", "0"));
            // Bond, agreement, service and info fees each start at "no" with a value of 0.
            rblCheckBondStatus.SelectedValue = "0";

            TextBox txtCheckBondValue = new TextBox( );
            txtCheckBondValue.ID = "txt_checkBondValue_" + cartypeId;
            txtCheckBondValue.CssClass = "input normal";
            txtCheckBondValue.Width = 55;
            txtCheckBondValue.Text = "0";

            Label lbl26 = new Label( );
            lbl26.Text = "元";
            lbl26.Width = 60;

            tbBondStatus.Controls.Add(rblCheckBondStatus);
            tbBondStatus.Controls.Add(txtCheckBondValue);
            tbBondStatus.Controls.Add(lbl26);

            //协议费
            TableCell tbServiceStatus = new TableCell( );
            tbServiceStatus.Width = 55;
            RadioButtonList rblServiceStatus = new RadioButtonList( );
            rblServiceStatus.ID = "rblServiceStatus_" + cartypeId;
            rblServiceStatus.Items.Add(new ListItem("是", "1"));
            rblServiceStatus.Items.Add(new ListItem("否", "0"));
            rblServiceStatus.SelectedValue = "0";

            TextBox txtServiceValue = new TextBox( );
            txtServiceValue.ID = "txt_ServiceValue_" + cartypeId;
            txtServiceValue.CssClass = "input normal";
            txtServiceValue.Width = 55;
            txtServiceValue.Text = "0";

            Label lbl28 = new Label( );
            lbl28.Text = "元";
            lbl28.Width = 60;

            tbServiceStatus.Controls.Add(rblServiceStatus);
            tbServiceStatus.Controls.Add(txtServiceValue);
            tbServiceStatus.Controls.Add(lbl28);

            //服务费
            TableCell tbSettledStatus = new TableCell( );
            tbSettledStatus.Width = 55;
            RadioButtonList rblSettledStatus = new RadioButtonList( );
            rblSettledStatus.ID = "rblSettledStatus_" + cartypeId;
            rblSettledStatus.Items.Add(new ListItem("是", "1"));
            rblSettledStatus.Items.Add(new ListItem("否", "0"));
            rblSettledStatus.SelectedValue = "0";

            TextBox txtSettledValue = new TextBox( );
            txtSettledValue.ID = "txt_SettledValue_" + cartypeId;
            txtSettledValue.CssClass = "input normal";
            txtSettledValue.Width = 55;
            txtSettledValue.Text = "0";

            Label lbl30 = new Label( );
            lbl30.Text = "元";
            lbl30.Width = 60;

            tbSettledStatus.Controls.Add(rblSettledStatus);
            tbSettledStatus.Controls.Add(txtSettledValue);
            tbSettledStatus.Controls.Add(lbl30);

            //信息费
            TableCell tbInfoFeeStatus = new TableCell( );
            tbInfoFeeStatus.Width = 55;
            RadioButtonList rblInfoFeeStatus = new RadioButtonList( );
            rblInfoFeeStatus.ID = "rblInfoFeeStatus_" + cartypeId;
            rblInfoFeeStatus.Items.Add(new ListItem("是", "1"));
            rblInfoFeeStatus.Items.Add(new ListItem("否", "0"));
            rblInfoFeeStatus.SelectedValue = "0";

            TextBox txtInfoFeeValue = new TextBox( );
            txtInfoFeeValue.ID = "txt_InfoFeeValue_" + cartypeId;
            txtInfoFeeValue.CssClass = "input normal";
            txtInfoFeeValue.Width = 55;
            txtInfoFeeValue.Text = "0";

            Label lbl32 = new Label( );
            lbl32.Text = "元";
            lbl32.Width = 60;

            tbInfoFeeStatus.Controls.Add(rblInfoFeeStatus);
            tbInfoFeeStatus.Controls.Add(txtInfoFeeValue);
            tbInfoFeeStatus.Controls.Add(lbl32);

            //推送轮次
            TableCell tb15 = new TableCell( );
            tb15.Width = 250;
            Label lbl33 = new Label( );
            lbl33.Text = "第一轮";
            lbl33.Width = 50;

            TextBox txtFirstKilometers = new TextBox( );
            txtFirstKilometers.ID = "txt_firstKilometers_" + cartypeId;
            txtFirstKilometers.CssClass = "input normal";
            txtFirstKilometers.Width = 35;
            // Push defaults: round one 20 km with a 20 s interval, rounds two and three 40 km with
            // 20 s each.
            txtFirstKilometers.Text = "20";

            Label lbl34 = new Label( );
            lbl34.Text = "公里,间隔";
            lbl34.Width = 60;

            TextBox txtFirstInterval = new TextBox( );
            txtFirstInterval.ID = "txt_firstInterval_" + cartypeId;
            txtFirstInterval.CssClass = "input normal";
            txtFirstInterval.Width = 35;
            txtFirstInterval.Text = "20";

            Label lbl35 = new Label( );
            lbl35.Text = "秒";
            lbl35.Width = 30;

            Label lbl36 = new Label( );
            lbl36.Text = "第二轮";
            lbl36.Width = 50;

            TextBox txtSecondKilometers = new TextBox( );
            txtSecondKilometers.ID = "txt_secondKilometers_" + cartypeId;
            txtSecondKilometers.CssClass = "input normal";
            txtSecondKilometers.Width = 35;
            txtSecondKilometers.Text = "40";

            Label lbl37 = new Label( );
            lbl37.Text = "公里,间隔";
            lbl37.Width = 60;

            TextBox txtSecondInterval = new TextBox( );
            txtSecondInterval.ID = "txt_secondInterval_" + cartypeId;
            txtSecondInterval.CssClass = "input normal";
            txtSecondInterval.Width = 35;
            txtSecondInterval.Text = "20";

            Label lbl38 = new Label( );
            lbl38.Text = "秒";
            lbl38.Width = 30;

            Label lbl39 = new Label( );
            lbl39.Text = "第三轮";
            lbl39.Width = 50;

            TextBox txtThridKilometers = new TextBox( );
            txtThridKilometers.ID = "txt_thridKilometers_" + cartypeId;
            txtThridKilometers.CssClass = "input normal";
            txtThridKilometers.Width = 35;
            txtThridKilometers.Text = "40";

            Label lbl40 = new Label( );
            lbl40.Text = "公里,间隔";
            lbl40.Width = 60;

            TextBox txtThridInterval = new TextBox( );
            txtThridInterval.ID = "txt_thridInterval_" + cartypeId;
            txtThridInterval.CssClass = "input normal";
            txtThridInterval.Width = 35;
            txtThridInterval.Text = "20";

            Label lbl41 = new Label( );
            lbl41.Text = "秒";
            lbl41.Width = 30;

            tb15.Controls.Add(lbl33);
            tb15.Controls.Add(txtFirstKilometers);
            tb15.Controls.Add(lbl34);
            tb15.Controls.Add(txtFirstInterval);
            tb15.Controls.Add(lbl35);
            tb15.Controls.Add(lbl36);
            tb15.Controls.Add(txtSecondKilometers);
            tb15.Controls.Add(lbl37);
            tb15.Controls.Add(txtSecondInterval);
            tb15.Controls.Add(lbl38);
            tb15.Controls.Add(lbl39);
            tb15.Controls.Add(txtThridKilometers);
            tb15.Controls.Add(lbl40);
            tb15.Controls.Add(txtThridInterval);
            tb15.Controls.Add(lbl41);

            //推送备注
            TableCell tb16 = new TableCell( );
            tb16.Width = 55;
            Label lbl42 = new Label( );
            lbl42.Text = "每日接单总数:";
            lbl42.Width = 50;

            TextBox txtPushRemorks = new TextBox( );
            txtPushRemorks.ID = "txt_PushRemorks_" + cartypeId;
            txtPushRemorks.CssClass = "input normal";
            txtPushRemorks.Width = 35;
            // Default "80"; the text is saved as-is into the remorks field, not parsed as a
            // number.
            txtPushRemorks.Text = "80";

            tb16.Controls.Add(lbl42);
            tb16.Controls.Add(txtPushRemorks);

            //绿色通道
            TableCell tb42 = new TableCell( );
            tb42.Width = 55;
            RadioButtonList rblIsOpenGreenChanel = new RadioButtonList( );
            rblIsOpenGreenChanel.ID = "rblIsOpenGreenChanel_" + cartypeId;
            rblIsOpenGreenChanel.Items.Add(new ListItem("是", "1"));
            rblIsOpenGreenChanel.Items.Add(new ListItem("否", "0"));
            rblIsOpenGreenChanel.SelectedValue = "0";

            tb42.Controls.Add(rblIsOpenGreenChanel);
            //隐私号码
            TableCell tb43 = new TableCell( );
            tb43.Width = 55;
            RadioButtonList rblIsPrivacyOrderTel = new RadioButtonList( );
            rblIsPrivacyOrderTel.ID = "rblIsPrivacyOrderTel_" + cartypeId;
            rblIsPrivacyOrderTel.Items.Add(new ListItem("是", "1"));
            rblIsPrivacyOrderTel.Items.Add(new ListItem("否", "0"));
            rblIsPrivacyOrderTel.SelectedValue = "0";

            TextBox txtOrderPrivacyTelNums = new TextBox( );
            txtOrderPrivacyTelNums.ID = "txt_orderPrivacyTelNums_" + cartypeId;
            txtOrderPrivacyTelNums.CssClass = "input normal";
            txtOrderPrivacyTelNums.Width = 97;
            txtOrderPrivacyTelNums.Wrap = true;
            // Multi-line box; its text is saved as-is into orderPrivacyTelNums.
            txtOrderPrivacyTelNums.TextMode = TextBoxMode.MultiLine;
            txtOrderPrivacyTelNums.Height = 100;
            txtOrderPrivacyTelNums.Text = "";

            tb43.Controls.Add(rblIsPrivacyOrderTel);
            tb43.Controls.Add(txtOrderPrivacyTelNums);

            //搬家隐私号码
            TableCell tb44 = new TableCell( );
            tb44.Width = 55;
            RadioButtonList rblIsMovePrivacyOrderTel = new RadioButtonList( );
            rblIsMovePrivacyOrderTel.ID = "rblIsMovePrivacyOrderTel_" + cartypeId;
            rblIsMovePrivacyOrderTel.Items.Add(new ListItem("是", "1"));
            rblIsMovePrivacyOrderTel.Items.Add(new ListItem("否", "0"));
            rblIsMovePrivacyOrderTel.SelectedValue = "0";

            tb44.Controls.Add(rblIsMovePrivacyOrderTel);

            //计价策略
            TableCell tb45 = new TableCell( );
            tb45.Width = 55;
            RadioButtonList rblOrderDistanceStrategy = new RadioButtonList( );
            rblOrderDistanceStrategy.ID = "rblOrderDistanceStrategy_" + cartypeId;
            // Values 2, 1 and 0, default 0; saved as orderDistanceStrategy through ToInt.
            rblOrderDistanceStrategy.Items.Add(new ListItem("货车导航", "2"));
            rblOrderDistanceStrategy.Items.Add(new ListItem("躲避拥堵", "1"));
            rblOrderDistanceStrategy.Items.Add(new ListItem("最短距离", "0"));
            rblOrderDistanceStrategy.SelectedValue = "0";

            tb45.Controls.Add(rblOrderDistanceStrategy);

            // Cells are appended in this order, which is the on-screen column order; the
            // commission and percentage cells go in as 2, 1, 3, not in the order they were built.
            newRow.Cells.Add(btnCell);

            newRow.Cells.Add(listBoxInfo);
            newRow.Cells.Add(listBoxInfo1);
            newRow.Cells.Add(listBoxInfoAutoOpen);
            newRow.Cells.Add(listBoxInfoOrderTypes);
            newRow.Cells.Add(TableHeaderCell4);
            newRow.Cells.Add(TableHeaderCell5);
            newRow.Cells.Add(TableHeaderCell6);
            newRow.Cells.Add(TableHeaderCell6_1);
            newRow.Cells.Add(TableHeaderCell6_2);

            newRow.Cells.Add(TableHeaderCell7);
            newRow.Cells.Add(TableHeaderCell8);
            newRow.Cells.Add(tbABC2);
            newRow.Cells.Add(tbABC1);
            newRow.Cells.Add(tbABC3);

            newRow.Cells.Add(fre2);
            newRow.Cells.Add(fre1);
            newRow.Cells.Add(fre3);

            newRow.Cells.Add(tbBondStatus);
            newRow.Cells.Add(tbServiceStatus);
            newRow.Cells.Add(tbSettledStatus);
            newRow.Cells.Add(tbInfoFeeStatus);

            newRow.Cells.Add(tb15);
            newRow.Cells.Add(tb16);
            newRow.Cells.Add(tb42);
            newRow.Cells.Add(tb43);
            newRow.Cells.Add(tb44);
            newRow.Cells.Add(tb45);
            // The row goes to the end of the table, after any rows already present.
            table.Rows.Add(newRow);
        }

        private void SaveAreaSettings(long cityID)
        {
            List<AreaSettings> list = new List<AreaSettings>( );
            // Starts at row 5: the first five rows of tableDivide are not read as car type rows.
            for( int i = 5; i < tableDivide.Rows.Count; i++ )
            {
                // Rows whose ID converts to Guid.Empty are skipped and get no setting.
                if( Guid.Empty.Equals(tableDivide.Rows[ i ].ID.ToGuid( )) )
                {
                    continue;
                }
                AreaSettings airset = new AreaSettings( );
                // Every row takes the page-level status, so saving with that status off writes it
                // on each row, and Show rebuilds only rows whose status is 1.
                airset.status = Convert.ToInt32(rbRuleSetStatus.SelectedValue);
                airset.areaSettingsCarTypeId = tableDivide.Rows[ i ].ID.ToGuid( );
                // carTypeId stores the dictionary code, while areaSettingsCarTypeId keeps the row
                // id itself.
                airset.carTypeId = new CarTypeDictionaryService( ).GetCarListById(tableDivide.Rows[ i ].ID.ToGuid( )).code;


                // Convert.ToInt32 and Convert.ToDecimal throw FormatException on empty or
                // non-numeric text, e.g. a blank sort box; makeCity's catch then shows the
                // message, and since the list is saved only after the loop, none of these rows is
                // saved.
                airset.sortId = Convert.ToInt32(((TextBox)tableDivide.Rows[ i ].FindControl("listboxSortId_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.freeOrdersNotVip = Convert.ToInt32(((TextBox)tableDivide.Rows[ i ].FindControl("listboxFreeOrdersNotVip_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.AutoOpenCount = Convert.ToInt32(((TextBox)tableDivide.Rows[ i ].FindControl("listboxAutoOpen_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.ordertype = Convert.ToInt32(((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblShowOrderTypes_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue);
                airset.startMileagePrice = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_startMileagePrice_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.startMileage = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_startMileage_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.overStartMileagePrice = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_overStartMileagePrice_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.manpowerPrice = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_manpowerPrice_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.ManpowerPriceAsOrder = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_manpowerPriceAsOrder_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.OrderBargain = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_OrderBargin_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.manpowerTimeOutPrice = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_manpowerTimeOutPrice_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.loadUnloadFreeTime = Convert.ToInt32(((TextBox)tableDivide.Rows[ i ].FindControl("txt_loadUnloadFreeTime_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.loadUnloadTimeOutPrice = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_loadUnloadTimeOutPrice_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.SysCommissionPrice1 = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_SysCommissionPrice1_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.SysCommissionPrice2 = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_SysCommissionPrice2_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.SysCommissionPrice3 = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_SysCommissionPrice3_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.SysCommissionFre1 = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_SysCommissionFre1_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.SysCommissionFre2 = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_SysCommissionFre2_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.SysCommissionFre3 = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_SysCommissionFre3_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.outWorkStartTime = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_outWorkStartTime_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.outWorkEndTime = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_outWorkEndTime_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.outWorkPrice = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_outWorkPrice_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.outWorkPriceByMin = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_outWorkPriceByMin_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.location = Convert.ToInt32(((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblCheckCarStatus_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue);

                // Each yes/no list counts as true only for the value "1".
                airset.checkBondStatus = ((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblCheckBondStatus_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue == "1" ? true : false;
                airset.checkBondValue = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_checkBondValue_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.serviceStatus = ((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblServiceStatus_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue == "1" ? true : false;
                airset.serviceValue = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_ServiceValue_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.SettledStatus = ((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblSettledStatus_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue == "1" ? true : false;
                airset.SettledValue = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_SettledValue_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.InfoFeeStatus = ((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblInfoFeeStatus_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue == "1" ? true : false;
                airset.InfoFeeValue = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_InfoFeeValue_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.isOpenGreenChanel = ((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblIsOpenGreenChanel_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue == "1" ? true : false;
                airset.isPrivacyOrderTel = ((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblIsPrivacyOrderTel_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue == "1" ? true : false;
                airset.isMovePrivacyOrderTel = ((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblIsMovePrivacyOrderTel_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue == "1" ? true : false;
                airset.orderPrivacyTelNums = ((TextBox)tableDivide.Rows[ i ].FindControl("txt_orderPrivacyTelNums_" + tableDivide.Rows[ i ].ID.ToString( ))).Text;
                // The selected value is converted with the ToInt extension rather than Convert.
                airset.orderDistanceStrategy = ((RadioButtonList)tableDivide.Rows[ i ].FindControl("rblOrderDistanceStrategy_" + tableDivide.Rows[ i ].ID.ToString( ))).SelectedValue.ToInt( );
                airset.firstKilometers = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_firstKilometers_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.secondKilometers = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_secondKilometers_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.thridKilometers = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_thridKilometers_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.firstInterval = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_firstInterval_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.secondInterval = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_secondInterval_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.thridInterval = Convert.ToDecimal(((TextBox)tableDivide.Rows[ i ].FindControl("txt_thridInterval_" + tableDivide.Rows[ i ].ID.ToString( ))).Text);
                airset.remorks = ((TextBox)tableDivide.Rows[ i ].FindControl("txt_PushRemorks_" + tableDivide.Rows[ i ].ID.ToString( ))).Text;
                // The city id as text, the same key GetAreaSettingsInfo reads with.
                airset.areaId = cityID.ToString( );
                // Each row gets the same timestamp of this save.
                airset.insertTime = DateTime.Now;
                list.Add(airset);
            }

            // One call saves the whole list for the city.
            new AreaSettingsService( ).SaveAreaSettings(list);
            // Clears this area's pending car type ids, so Edit does not add them again after the
            // save; if a row fails above, this line is not reached and the pending rows stay.
            Session[carTypeIdPageSession + areaId] = null;
        }

        public void ShowInfo( long key, bool IsLook = false )
        {
            // Article and area are both looked up by the city id.
            models = new ArticleService( ).GetModelByCity(key);
            // The long key goes through its text to an int, e.g. 12 becomes "12" and then 12.
            Area areaModel = new AreaService( ).getModelByCityId(key.ToString( ).ToInt( ));

            // With no article, title, content and the category boxes are left as they are.
            if( models == null )
            {
                return;
            }

            txtContent.Value = models.content;
            txtTitle.Text = models.title;
            // Replaces the unify-city text that ShowAreaPriceRule set from model on the first load
            // with the value from the area found by city id.
            txtUnifyCity.Text = areaModel.unifyCity;
            // The only caller here passes no second argument, so this block does not run from this
            // page.
            if( IsLook )
            {
                txtContent.Disabled = false;
                txtTitle.Enabled = false;
                cbShipper.Enabled = false;
                cbDriver.Enabled = false;

                btnSubmit.Visible = false;
            }

            // The mapping is 1 shipper, 2 driver, 3 both, the reverse of what DoEdit writes.
            if( models.category == 1 )
            {
                cbShipper.Checked = true;
            }
            if( models.category == 2 )
            {
                cbDriver.Checked = true;
            }
            if( models.category == 3 )
            {
                cbShipper.Checked = true;
                cbDriver.Checked = true;
            }
        }

        public bool DoEdit( long key,string cityName)
        {
            // With key 0 the current models object is kept, whatever it holds at that point in the
            // request.
            if( !key.Equals(0) )
            {
                models = new ArticleService( ).GetModelByCity(key);
            }

            if( models == null )
            {
                models = new Article( );
            }

            bool repeat = false;

            // A title that does not contain the city name is replaced; e.g. cityName "全国" with a
            // blank title gives "全国计价规则".
            if( !txtTitle.Text.Contains(cityName) ) txtTitle.Text = cityName + "计价规则";

            // The duplicate check runs only when the title changes, so saving under the same title
            // passes.
            if( models.title != txtTitle.Text.Trim( ) )
            {
                repeat = new ArticleService( ).IsRepeatTitle(txtTitle.Text);
            }
            if( repeat )
            {
                JscriptMsg("标题不能重复！", "");
                return false;
            }
            // Category from the two boxes: shipper alone 1, driver alone 2, both 3 (the third line
            // overrides the first two); neither leaves 0.
            models.category = 0;
            if( cbShipper.Checked ) { models.category = 1; }
            if( cbDriver.Checked ) { models.category = 2; }
            if( cbShipper.Checked && cbDriver.Checked ) { models.category = 3; }
            models.content = txtContent.Value;
            models.title = txtTitle.Text;
            models.createTime = DateTime.Now;
            // The key is stored as the city id text.
            models.key = key.ToString( );
            models.location = "2";
            // The category check comes after the fields are set but before Save, so a missing
            // client choice saves nothing.
            if( models.category == 0 )
            {
                JscriptMsg("请选择客户端！", "");
                return false;
            }
            // Reached only after both checks pass; the caller treats true as success.
            new ArticleService( ).Save(models);
            return true;
        }

        public void SavePushAreaSettings(long cityID)
        {
            // One object is passed four times; areaId and status stay the same and only pushLeavel
            // and userLeavelId change between calls.
            var el = new PushAreaLeavelSetting( );
            el.areaId = cityID.ToString( );
            // pushFirstLeavel's status is written on all four records, matching
            // ShoowPushAreaSettings, which reads status from the first only.
            el.status = Convert.ToInt32(pushFirstLeavel.SelectedValue);
            el.pushLeavel = PushTurn1.SelectedValue;
            // The hidden level ids were filled by ShowLeavelStandard on the first load and posted
            // back; turn 1 pairs with the first standard, turn 4 with the fourth.
            el.userLeavelId = HidFiveLevel.Value.ToGuid( );
            new PushAreaLeavelSettingService( ).AddPushAreaLeavelSetting(el);
            el.pushLeavel = PushTurn2.SelectedValue;
            el.userLeavelId = HidFourLevel.Value.ToGuid( );
            new PushAreaLeavelSettingService( ).AddPushAreaLeavelSetting(el);
            el.pushLeavel = PushTurn3.SelectedValue;
            el.userLeavelId = HidThreeLevel.Value.ToGuid( );
            new PushAreaLeavelSettingService( ).AddPushAreaLeavelSetting(el);
            el.pushLeavel = PushTurn4.SelectedValue;
            el.userLeavelId = HidTwoLevel.Value.ToGuid( );
            new PushAreaLeavelSettingService( ).AddPushAreaLeavelSetting(el);
        }
        #endregion


        protected void Page_Load(object sender, EventArgs e)
        {
            // Read first, since every loader below depends on action and areaId.
            action = DTRequest.GetQueryString("action");
            areaId = DTRequest.GetString("areaid");
            // Runs on every request, postbacks included, so saved rows are rebuilt before any
            // button handler runs.
            Show( );
            Common( );
            // Runs after Show so the duplicate check in Edit sees the rows for saved settings.
            Edit( );
            // Any user whose name contains "admin", e.g. "siteadmin", keeps the submit button;
            // everyone else has it hidden.
            if( !GetAdminInfo( ).user_name.Contains("admin") )
            {
                btnSubmit.Visible = false;
            }
        }


        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Read after Page_Load, which sets Checked from the stored national area when Show
            // finds the page's area.
            var isOpenFullCity = IsOpenFullCity.Checked;
            // The national path is taken when the box is checked and hfId is empty, or when hfCity
            // converts to 0; e.g. hfCity "0" takes it whatever the box shows.
            if( (isOpenFullCity && (hfId.Value.Equals(""))) || ((hfCity.Value.ToInt( )).Equals(0)) )
            {
                // 开放全国
                makeCity(hfId.Value.ToGuid(), Convert.ToInt64(NationalCityCode));
            }
            else
            { // 开放省
                // The literal "0000" in hfId with a nonzero hfCity selects the province path; any
                // other hfId saves a single area.
                if( hfId.Value.Equals("0000") && hfCity.Value.ToInt( ) != 0 )
                {
                    var provinceName = new CityService( ).GetModel(hfCity.Value.ToInt( )).name;
                    // Cities listed under the hfCity id, each handled on its own below.
                    var provices = new CityService( ).GetListByPronce(hfCity.Value.ToInt( ));
                    foreach( var province in provices )
                    {
                        // isOpened is true when no area is found by that name, so only cities
                        // without an area get one, and existing areas are left as they are.
                        var isOpened = new AreaService( ).GetArea(province.name) == null;
                        if( isOpened )
                        {
                            // Each new area is saved with Guid.Empty as its id and the listed
                            // city's id.
                            this.makeCity(Guid.Empty, province.id);
                        }
                    }
                }
                else
                { // 或单个城市如泉州
                    // Saves the area whose id and city id ShowAreaPriceRule put into the hidden
                    // fields.
                    this.makeCity(hfId.Value.ToGuid( ), hfCity.Value.ToInt( ));
                }
            }
        }

        #region 按钮事件

        /// <summary>
        /// Also bound to the delete buttons. The car type id is the text after the first
        /// underscore: "btnDisEnable_&lt;id&gt;" gives &lt;id&gt;, which holds because a Guid's
        /// text has hyphens, not underscores. The status change is written at once, but the table
        /// for this response was built before the click, so it still shows the old state.
        /// </summary>
        private void BtnDisEnable_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            if( !string.IsNullOrEmpty(button.ID) )
            {
                var cardId = button.ID.Split('_')[ 1 ].ToString( );
                // Status 0 for this car type, scoped to the city id from hfCity.
                new AreaSettingsService( ).UpdateCarStatusByCarId(0, cardId, hfCity.Value);
            }
        }

        /// <summary>
        /// Same id parsing as BtnDisEnable_Click, but writes status 1 for the car type in hfCity's
        /// city.
        /// </summary>
        private void BtnDisable_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            if( !string.IsNullOrEmpty(button.ID) )
            {
                var carId = button.ID.Split('_')[ 1 ].ToString( );
                new AreaSettingsService( ).UpdateCarStatusByCarId(1, carId, hfCity.Value);
            }
        }

        #endregion
    }

}
