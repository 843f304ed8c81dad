/*
 * Admin page for viewing and editing one driver account. Page_Load reads the driver id from the
 * query string and loads the driver, the validation setting for the driver's city, the latest
 * validation history record, the level, the last admin log entry and the inviter. On the first
 * request it fills the form; on every request it fetches six paged histories, qualification checks
 * and messages, and writes the pager HTML. btnSubmit_Click reloads the driver by the hidden id,
 * copies the form onto it, saves it with its validation record, list memberships and certificate
 * statuses, then logs and notifies the driver. Separate buttons unbind an account, clear SMS rows,
 * refund the settlement fee, deduct bond or deduct balance, and each reuses the fields Page_Load
 * filled earlier in the same request.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System.Collections.Generic;
using System.Data;
using RENVENIX.Content.Dto;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace RENVENIX.Web.admin.user
{
    /// <summary>
    /// 司机管理编辑
    /// </summary>
    public class driver_edit : ManagePage
    {
        /// <summary>
        /// Server controls for the markup page. ASP.NET binds each protected field to the control
        /// whose ID matches its name, so renaming a field requires the same change in the .aspx
        /// markup.
        /// </summary>
        protected HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected HtmlButton btnoperate;
        protected TextBox txtPictureId;
        protected TextBox txtDriverName;
        protected TextBox txtFreeSnap;
        protected TextBox txtFreeSnap2;
        protected TextBox txtDriverIdCard;
        protected HtmlInputText settleCount;
        protected RadioButtonList rbQuality;
        protected RadioButtonList rbZhuxiao;
        protected DropDownList rbSettledStatus;
        protected DropDownList rbServiceStatusQuality;
        protected Button Button5;
        protected TextBox TextBox1;
        protected Panel plDriverTotalAmountInfo;
        protected TextBox txtMinus;
        protected TextBox txtReason;
        protected Button btnMinus;
        protected Button btnBondMinus;
        protected Button btnSettleMinus;
        protected TextBox txtDriverCarNo;
        protected CheckBoxList carAttribute;
        protected CheckBox isCheckSFCarStatus;
        protected System.Web.UI.UpdatePanel UpdatePanel2;
        protected DropDownList carTypebin;
        protected DropDownList carTypeFeature;
        protected TextBox txtimgJiashi;
        protected TextBox txtimgXingshi;
        protected TextBox txtcarNo;
        protected TextBox txtimgBaoxian;
        protected HiddenField hfId;
        protected TextBox txtPwd;
        protected RadioButtonList rbLock;
        protected RadioButtonList rbStatus;
        protected TextBox txtStatus;
        protected RadioButtonList rbBaseInfoStatus;
        protected TextBox txtBaseInfoStatus;
        protected ListBox ListBoxBaseInfoStatus;
        protected DropDownList ddlFaildType;
        protected RadioButtonList rbBondStatus;
        protected CheckBox cbxUpdateBondStatus;
        protected TextBox txtBondStatus;
        protected TextBox BondAccount;
        protected Button btnRemoveAccount;
        protected TextBox txtRemoveAccount;
        protected RadioButtonList rbTrainStatus;
        protected TextBox txtTrainStatus;
        protected RadioButtonList rbAddWhiteList;
        protected RadioButtonList rbAddBlackList;
        protected TextBox txtCarNoCreateTime;
        protected RadioButtonList carvarifyState;
        protected RadioButtonList carState;
        protected TextBox txtMonthPic;
        protected TextBox txtDriverUpload;
        protected Button btnSubmit;
        protected HtmlInputHidden jobcheckStr;
        protected HtmlGenericControl PageContentJob;
        protected HtmlGenericControl page5;
        protected HtmlGenericControl PageContent;
        protected HtmlGenericControl page2;
        protected HtmlGenericControl page6;
        protected HtmlGenericControl page4;
        protected HtmlGenericControl page3;
        protected HtmlGenericControl Div1;

        /// <summary>
        /// 司机绑定的提现账户
        /// </summary>
        private List<UserBank> alipayList;

        /// <summary>
        /// Driver id taken from the "id" query value after ToGuid and ToString. Set on every load,
        /// including postbacks.
        /// </summary>
        public string DriverId;

        /// <summary>
        /// Level name from UserLeavelService for this driver; null when no level model is found.
        /// </summary>
        public string DriverLevel;

        /// <summary>
        /// Insert time of the latest validation history record; null when the driver has no such
        /// record.
        /// </summary>
        public DateTime? showHtml;

        /// <summary>
        /// 当前司机对象
        /// </summary>
        public UserBusiness Driver = new UserBusiness();
        /// <summary>
        /// 司机资格证信息
        /// </summary>
        public List<UserDriverJobCheck> jobCheckList = new List<UserDriverJobCheck>();
        /// <summary>
        /// 司机认证后台设置
        /// </summary>
        public DriverValidateSetting DriverSetting = new DriverValidateSetting();

        /// <summary>
        /// Names of the driver's packages joined with "、", for example "A、B". Empty when the driver
        /// has no packages.
        /// </summary>
        public string strPackage = "";

        /// <summary>
        /// Current page of the driver's orders, refilled on every load from the p1 query value.
        /// </summary>
        public List<Order> OrderList = new List<Order>();

        /// <summary>
        /// Current page of withdrawals, refilled on every load from the p2 query value.
        /// </summary>
        public List<V_Withdraw> WithdrawList = new List<V_Withdraw>();

        /// <summary>
        /// Current page of bonus records, ordered by finishedTime descending, from the p3 query
        /// value.
        /// </summary>
        public List<DriverBonus> DriverBonusList = new List<DriverBonus>();
        /// <summary>
        /// 车型字典表数据
        /// </summary>
        public List<CarTypeDictionary> carDataInfo = new List<CarTypeDictionary>();  //定义全局队列保存车型字典表的数据
        /// <summary>
        /// 司机屏蔽记录
        /// </summary>
        public List<RENVENIX.Content.Model.Ext.UserBlockRecord> UserBlockList = new List<RENVENIX.Content.Model.Ext.UserBlockRecord>();
        /// <summary>
        /// 司机认证后台设置数据
        /// </summary>
        public DriverValidateSetting DriverValidateSetting = new DriverValidateSetting();
        /// <summary>
        /// 司机认证历史记录数据
        /// </summary>
        public DriverValidateHistoryRecord DriverValidateHistoryRecord = new DriverValidateHistoryRecord();
        /// <summary>
        /// 司机认证历史记录
        /// </summary>
        public List<DriverValidateHistoryRecord> ValidateHistoryRecordList = new List<DriverValidateHistoryRecord>();
        /// <summary>
        /// 司机车辆变更历史记录
        /// </summary>
        public List<DriverVehicleChangeRecord> DriverVehicleChangeRecordList = new List<DriverVehicleChangeRecord>();

        /// <summary>
        /// 司机从来未提交过车贴的次数
        /// </summary>
        public int HistoryRecord = 0;
        /// <summary>
        /// 司机认证验证图片ID
        /// </summary>
        public string validateSamplePictureId = string.Empty;
        /// <summary>
        /// 司机认证参考图片ID
        /// </summary>
        public string validatePictureId = string.Empty;
        /// <summary>
        /// 司机邀请记录数据
        /// </summary>
        public string DriverInviteName = string.Empty;

        /// <summary>
        /// User name on the most recent admin log entry for this driver; empty when there is none.
        /// </summary>
        public string lastOperateUser = string.Empty;

        /// <summary>
        /// Add time of that same log entry as text; empty when there is none.
        /// </summary>
        public string lastOperateTime = string.Empty;
        /// <summary>
        /// 消息记录
        /// </summary>
        public List<Message> messageList = new List<Message>();
        /// <summary>
        /// 头像
        /// </summary>
        public string Logo = string.Empty;
        /// <summary>
        /// 驾驶证
        /// </summary>
        public string imgJiashi = string.Empty;  
        /// <summary>
        /// 车辆行驶证
        /// </summary>
        public string imgXingshi = string.Empty; 
        /// <summary>
        /// 车牌照片
        /// </summary>
        public string imgcarNo = string.Empty; 
        /// <summary>
        /// 保单
        /// </summary>
        public string imgBaoxian = string.Empty;
        /// <summary>
        /// 身份证
        /// </summary>
        public string imgIdCard = string.Empty;
        /// <summary>
        /// 购买的月贴登记记录
        /// </summary>
        public string imgMonthPic = string.Empty;
        /// <summary>
        /// 司机备注的月贴登记记录
        /// </summary>
        public string imgUpload = string.Empty;
        /// <summary>
        /// Display HTML for the reference picture of the city's validation setting, built with
        /// GetPictureHtml in mode 0.
        /// </summary>
        public string imgShowMonth = string.Empty;
        /// <summary>
        /// 司机备注的月贴登记记录
        /// </summary>
        public string imgShowUpload = string.Empty;
        /// <summary>
        /// 司机道路运输证图片地址
        /// </summary>
        public string imgRoadTransport = string.Empty;
        /// <summary>
        /// 司机车辆360度照片图片地址
        /// </summary>
        public string imgDegreeAngle = string.Empty;
        /// <summary>
        /// 黑名单、白名单当前状态
        /// </summary>
        private int blackValue = 0;
        /// <summary>
        /// Current white-list membership encoded like the radio values: 1 when a record exists, 2
        /// when it does not. Recomputed in SetDriverWhiteList just before the comparison.
        /// </summary>
        private int whiteValue = 0;
        /// <summary>
        /// Runs on every request, including button postbacks. The click handlers depend on the
        /// Driver, DriverValidateSetting and DriverValidateHistoryRecord fields that this method
        /// sets first.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string act;
            // The raw id passes through ToGuid and back to a string, so every lookup below
            // receives the Guid's canonical text form.
            var id = DTRequest.GetString("id").ToGuid().ToString();
            act = DTRequest.GetString("action").ToLower();
            // The "show" action gives a read-only view: it hides the submit button and the amount
            // panel. The other action buttons stay visible.
            if (act == "show")
            {
                btnSubmit.Visible = false;
                plDriverTotalAmountInfo.Visible = false;
            }
            // The id is stored in session under "userid", and the session timeout is reset to 45
            // minutes each time this page loads.
            Session["userid"] = id;
            Session.Timeout = 45;
            DriverId = id;
            Driver = new UserBusinessService().GetById(id);
            // The setting is found through the driver's city: city name, then area, then cityId.
            // If the driver or the area is missing, the ?. chain passes null to getModel.
            DriverValidateSetting = new DriverValidateSettingService().getModel(new AreaService().GetAreaByName(Driver?.city)?.cityId.ToString());
            DriverValidateHistoryRecord = new DriverValidateHistoryRecordService().GetDriverValidateNewRecordById(id);
            HistoryRecord = new DriverValidateHistoryRecordService().SearchCountfromTable(id);
            DriverLevel = new UserLeavelService().getLevelModelByUserId(id)?.leavelName;
            // Used only to show who last changed this driver and when.
            ManagerLog log = new ManagerLogService().GetLastModel(id);

            lastOperateUser = log == null ? "" : log.user_name;
            lastOperateTime = log == null ? "" : log.add_time.ToString();

            // The lookups above tolerate a missing driver through ?. or by using the raw id. This
            // exception stops the page before any control is filled or any list is fetched.
            if (Driver == null)
            {
                throw new BybExecptionExt("司机不存在");
            }
            // 获取司机邀请人信息
            DriverInviteCorrelation driverInviteCorrelation = new DriverInviteCorrelationService().GetModelByInviteUserId(DriverId);
            // Three outcomes. A record with an inviter gives "由<name>师傅推荐!". A record whose userId
            // is Guid.Empty leaves DriverInviteName empty. No record gives "自己注册".
            if (driverInviteCorrelation != null)
            {
                if (driverInviteCorrelation.userId != Guid.Empty)
                {
                    // When the inviter's account cannot be found, the name is null and the text
                    // becomes "由师傅推荐!".
                    var driverInviteName = new UserBusinessService().GetById(driverInviteCorrelation.userId.ToString())?.name;
                    DriverInviteName = "由" + driverInviteName + "师傅推荐!";
                }
            }
            else
            {
                DriverInviteName = "自己注册";
            }
            // Both buttons get a client-side confirm dialog. Cancelling it makes the handler
            // return false, so no postback happens.
            btnRemoveAccount.Attributes["onClick"] = "javascript:return confirm('确认要解除绑定帐号信息吗？');";
            btnSubmit.Attributes["onClick"] = "javascript:return confirm('确认修改当前司机的信息吗？');";
            // Controls are filled only on the first request. On a postback they carry the values
            // the admin posted, and refilling them here would overwrite those edits before the
            // click handler reads them.
            if (!IsPostBack)
            {
                // Must run after Driver is loaded, because the car type and feature selections are
                // matched against Driver.carType and Driver.carFeatureDic.
                CarTypeBind();
                txtDriverName.Text = Driver.name;
                txtFreeSnap.Text = Driver.FreeSnapCount.ToString();
                txtFreeSnap2.Text = Driver.FreeSnapCount2.ToString();
                txtDriverIdCard.Text = Driver.idCard;
                txtDriverCarNo.Text = Driver.carNo;
                // Each text box keeps the raw picture id while the matching field gets display
                // HTML. Submit copies a text box back only when it is non-empty, so an untouched
                // box keeps the stored picture.
                txtPictureId.Text = Driver.avatar;
                Logo = GetPictureHtml(Driver.avatar, 0);
                txtimgJiashi.Text = Driver.imgJiashi;
                imgJiashi = GetDriverPictureHtml(Driver.imgJiashi);
                imgXingshi = GetDriverPictureHtml(Driver.imgXingshi);
                imgcarNo = GetDriverPictureHtml(Driver.imgCarNo);
                imgBaoxian = GetDriverPictureHtml(Driver.imgBaoxian);
                imgIdCard = GetDriverPictureHtml(Driver.imgIdCard1);
                imgRoadTransport= GetDriverPictureHtml(Driver.imgRoadTransport);
                imgDegreeAngle= GetDriverPictureHtml(Driver.imgDegreeAngle);
                imgMonthPic = GetDriverPictureHtml(DriverValidateSetting?.resourcesPictureId);
                imgUpload = GetDriverPictureHtml(DriverValidateHistoryRecord?.validatePictureId);
                // Becomes null when there is no history record, because the ?. chain also skips
                // the ToString call.
                validatePictureId =  DriverValidateHistoryRecord?.validatePictureId.ToString();
                validateSamplePictureId =  DriverValidateSetting?.resourcesPictureId.ToString();
                imgShowMonth = GetPictureHtml(DriverValidateSetting?.resourcesPictureId, 0);
                imgShowUpload = GetPictureHtml(DriverValidateHistoryRecord?.validatePictureId, 0);
                showHtml = DriverValidateHistoryRecord?.insertTime;
                rbStatus.SelectedValue = Driver.status.ToString();
                rbQuality.SelectedValue = Driver.DriverQuality.ToString();
                // Defaults to "0" and becomes "1" when the phone number contains "z". That marker
                // comes from the "zhuxiao" suffix btnSubmit_Click appends when deactivation is
                // chosen.
                rbZhuxiao.SelectedValue = "0";
                if (!string.IsNullOrEmpty(Driver.tel))
                {
                    rbZhuxiao.SelectedValue = Driver.tel.Contains("z") ? "1" : "0";
                }
                rbServiceStatusQuality.SelectedValue = Driver.serviceStatus.ToString();
                rbSettledStatus.SelectedValue = Driver.SettledStatus.ToString();

                //屏蔽原因
                rbLock.SelectedValue = Driver.isBlock ? "1" : "0";
                //车辆标准
                carvarifyState.SelectedValue = Driver.validateStatus.ToString();
                // The seal flag is shown as "1" or "0" in the same radio format that
                // btnSubmit_Click reads back.
                carState.SelectedValue = Driver.isValidate ? "1" : "0";
                //绑定保证金类型
                settleCount.Value = Driver.SettledPayType.ToString();
                //是否在白、黑名单
                rbAddBlackList.SelectedValue = new SpecialUserService().GetByUserid(Driver.id.ToString(), 2) == null ? "2" : "1";
                rbAddWhiteList.SelectedValue = new SpecialUserService().GetByUserid(Driver.id.ToString(), 1) == null ? "2" : "1";
                txtStatus.Text = Driver.statusMsg;
                rbBaseInfoStatus.SelectedValue = Driver.baseInfoStatus.ToString();
                txtBaseInfoStatus.Text = Driver.baseInfoStatusMsg;
                ListBoxBaseInfoStatus.Text = Driver.baseInfoStatusMsg;
                rbBondStatus.SelectedValue = Driver.bondStatus.ToString();
                txtBondStatus.Text = Driver.bondStatusMsg;
                rbTrainStatus.SelectedValue = Driver.trainStatus.ToString();
                txtTrainStatus.Text = Driver.trainStatusMsg;
                txtCarNoCreateTime.Text = Driver.carNoCreateTime.HasValue ? Driver.carNoCreateTime.ToString() : "";
                // A value of 3 stands for both attributes. When carAttribute is 3 the else branch
                // selects every item, and when the list holds items 1 and 2 submit rebuilds "1,2,"
                // and maps it back to 3.
                for (var i = 0; i < carAttribute.Items.Count; i++)
                {
                    if (carAttribute.Items[i].Value == Driver.carAttribute.ToString())
                    {
                        carAttribute.Items[i].Selected = true;
                    }
                    else if (Driver.carAttribute.ToString() == "3")
                    {
                        carAttribute.Items[i].Selected = true;
                    }
                }
                //保证金状态为财务修改，权限暂时设置为admin用户登录时才可以修改保证金状态
                if (!GetAdminInfo().user_name.Contains("admin"))
                {
                    rbBondStatus.Enabled = false;
                    txtBondStatus.Enabled = false;
                    cbxUpdateBondStatus.Visible = false;
                }
                // The hidden field keeps the driver id across postbacks. The click handlers reload
                // the driver from this value, not from the query string.
                hfId.Value = Driver.id.ToString();
                // Only the first entry of the list is examined.
                alipayList = new UserBankService().GetAliPayList(id, 2);
                if (alipayList != null)
                {
                    if (alipayList.Any() && !string.IsNullOrEmpty(alipayList[0].bankNo))
                    {
                        // A bank number of exactly 16 digits starting with 2088 that also has a
                        // nickname is displayed by nickname, which the code's note marks as the
                        // payment-app binding. Anything else is treated as a bank card and shows
                        // the raw number.
                        Regex regex = new Regex(@"^2088(\d){12}$");
                        if (regex.IsMatch(alipayList[0].bankNo) && !string.IsNullOrEmpty(alipayList[0].nickName))
                        {//绑定支付宝
                            BondAccount.Text = alipayList[0].nickName;
                        }
                        else
                        {//绑定银行卡
                            BondAccount.Text = alipayList[0].bankNo;
                        }
                    }
                    else
                    {
                        // With an empty list, or an empty number on the first entry, the unbind
                        // button is disabled and greyed. When the service returns null the button
                        // is left as it was.
                        btnRemoveAccount.Enabled = false;
                        btnRemoveAccount.BackColor = System.Drawing.Color.Gray;
                    }
                }
            }
            // Runs on every request, so the package text is rebuilt even on postbacks.
            List<Package> DriverPack = new PackageService().GetDriverPackage(id);
            strPackage = string.Join("、", DriverPack.Select(m => m.name));

            int pageSize = 10;
            // Each history list has its own page parameter, p1 to p6, falling back to 1 when
            // missing or unparsable. With a page size of 10, p1=3 asks the order service for its
            // third block of ten.
            int page1 = StringExt.ToInt(DTRequest.GetString("p1"), 1);
            int pageIndex2 = StringExt.ToInt(DTRequest.GetString("p2"), 1);
            int pageIndex3 = StringExt.ToInt(DTRequest.GetString("p3"), 1);
            int pageIndex4 = StringExt.ToInt(DTRequest.GetString("p4"), 1);
            int pageIndex5 = StringExt.ToInt(DTRequest.GetString("p5"), 1);
            int pageIndex6 = StringExt.ToInt(DTRequest.GetString("p6"), 1);



            var pageOrder = new OrderService().GetDriverOrderList(Driver.id.ToString(), page1, pageSize);
            var pageWithdraw =new WithdrawService().GetDriverWithdraw(pageIndex2, pageSize, id);

            Dictionary<string, string> where = new Dictionary<string, string>();
            where.Add("userid", id);
            var pageBonus = new DriverBonusService().Page(pageIndex3, pageSize, where, "ORDER BY finishedTime DESC");
            var page = new RENVENIX.Content.Service.Ext.UserBlockRecordService().getUserBlockRecord(pageIndex4, pageSize, id);
            var pageList = new DriverValidateHistoryRecordService().getDriverValidateHistoryList(pageIndex5, pageSize, id);
            var pageVehicleRecord = new DriverVehicleChangeRecordService().getDriverVehicleRecord(pageIndex6, pageSize, id);
            // Qualification checks are always fetched as page 1 with up to 50 rows and get no
            // pager.
            var pageJobCheck = new UserDriverJobCheckService().GetWorkerJobCheckList(Driver.id.ToString(), 1, 50);

            jobCheckList = pageJobCheck.Items;

            OrderList = pageOrder.Items;
            WithdrawList = pageWithdraw.Items;
            DriverBonusList = pageBonus.Items;
            UserBlockList = page.Items;
            ValidateHistoryRecordList = pageList.Items;
            DriverVehicleChangeRecordList = pageVehicleRecord.Items;
            // Only messages of type "4" for this driver are listed.
            messageList = new MessageService().getMessagebyType("4", id);


            //订单列表
            string orderUrl = "driver_edit.aspx";
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page1, pageOrder.TotalItems, Utils.CombUrlTxt(orderUrl, "id={1}&p1={0}&p={2}", "__id__", id, "1"), 8);
            //提现列表
            string withdrawUrl = "driver_edit.aspx";
            page2.InnerHtml = Utils.OutPageList(pageSize, pageIndex2, pageWithdraw.TotalItems, Utils.CombUrlTxt(withdrawUrl, "id={1}&p2={0}&p={2}", "__id__", id, "1"), 8);
            //奖励列表
            string bonusUrl = "driver_edit.aspx";
            page3.InnerHtml = Utils.OutPageList(pageSize, pageIndex3, pageBonus.TotalItems, Utils.CombUrlTxt(bonusUrl, "id={1}&p3={0}&p={2}", "__id__", id, "1"), 8);
            //屏蔽记录列表
            string rtUrl = "driver_edit.aspx";
            page4.InnerHtml = Utils.OutPageList(pageSize, pageIndex4, page.TotalItems, Utils.CombUrlTxt(rtUrl, "id={1}&p4={0}&p={2}", "__id__", id, "1"), 8);

            //车贴登记列表
            string validateUrl = "driver_edit.aspx";
            page5.InnerHtml = Utils.OutPageList(pageSize, pageIndex5, pageList.TotalItems, Utils.CombUrlTxt(validateUrl, "id={1}&p5={0}&p={2}", "__id__", id, "1"), 8);

            //车辆变更记录列表
            string driverVehModelUrl = "driver_edit.aspx";
            page6.InnerHtml = Utils.OutPageList(pageSize, pageIndex6, pageVehicleRecord.TotalItems, Utils.CombUrlTxt(driverVehModelUrl, "id={1}&p6={0}&p={2}", "__id__", id, "1"), 8);
        }

        /// <summary>
        /// 获取司机资料认证状态
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetApplyName(string type)
        {
            // Only "3" and "2" are recognised. Any other value, including null, shows as pending.
            switch (type)
            {
                case "3":
                    return "拒绝";
                case "2":
                    return "同意";
                default:
                    return "待审核";

            }
        }

        /// <summary>
        /// 获取司机审核转账状态
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetDealName(string type)
        {
            // Only "2" means transferred. "1" and every unrecognised value show as not
            // transferred.
            switch (type)
            {
                case "1":
                    return "未转账";
                case "2":
                    return "已转账";
                default:
                    return "未转账";
            }
        }
        /// <summary>
        /// 司机认证历史状态
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetDriverValidate(string type)
        {
            // Used both for the admin log text and for the statusMsg saved in
            // SaveDriverValidateRecord. Values outside 1 to 3 yield "默认".
            switch (type)
            {
                case "1":
                    return "待验证";
                case "2":
                    return "验证通过";
                case "3":
                    return "验证不通过";
                default:
                    return "默认";
            }
        }
        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Reloads the stored record so that only the fields assigned below change. Everything
            // else keeps its database value at the moment of the click.
            UserBusiness userbusiness = new UserBusinessService().GetById(hfId.Value);
            userbusiness.isBlock = StringExt.ToInt(rbLock.SelectedValue) > 0;
            userbusiness.status = StringExt.ToInt(rbStatus.SelectedValue);
            userbusiness.DriverQuality = StringExt.ToInt(rbQuality.SelectedValue);
            // Choosing "1" appends "zhuxiao" to the phone number. Any other choice keeps the first
            // 11 characters, so "13800000000zhuxiao" becomes "13800000000". A phone number shorter
            // than 11 characters, or null, makes this line throw.
            userbusiness.tel = rbZhuxiao.SelectedValue == "1" ? userbusiness.tel + "zhuxiao" : userbusiness.tel.Substring(0, 11);
          
            if (rbZhuxiao.SelectedValue == "1")
            {
                // Token clearing runs whenever deactivation is selected, before any validation
                // below. A later early return does not undo it.
                new LoginTokenService().ClearZxToken(userbusiness.id.ToString());
            }
            userbusiness.serviceStatus = StringExt.ToInt(rbServiceStatusQuality.SelectedValue);
            userbusiness.SettledStatus = StringExt.ToInt(rbSettledStatus.SelectedValue);
            // The hidden field must hold an integer; an empty or non-numeric value throws, and
            // this handler has no catch.
            userbusiness.SettledPayType = int.Parse(settleCount.Value);
            userbusiness.idCard = txtDriverIdCard.Text.Trim();
            userbusiness.carNo = txtDriverCarNo.Text.Trim();
            var DriverValidateSetting = new DriverValidateSettingService().getModel(new AreaService().GetAreaByName(userbusiness?.city)?.cityId.ToString());
            // The password changes only when the box has text. It is hashed through CreatePwd with
            // the driver's existing salt.
            if (!string.IsNullOrEmpty(txtPwd.Text))
            {
                userbusiness.pwd = new UserBusinessService().CreatePwd(txtPwd.Text, userbusiness.salt);
            }
            var pad = string.Empty;
            // Checked values are concatenated in list order with a trailing comma. "1," maps to 1,
            // "2," to 2 and "1,2," to 3. No selection, or any other combination, maps to 0.
            foreach (ListItem item in carAttribute.Items)
            {
                if (item.Selected)
                {
                    pad = pad + item.Value + ",";
                }
            }

            switch (pad)
            {
                case "1,":
                    userbusiness.carAttribute = 1;
                    break;
                case "2,":
                    userbusiness.carAttribute = 2;
                    break;
                case "1,2,":
                    userbusiness.carAttribute = 3;
                    break;
                default:
                    userbusiness.carAttribute = 0;
                    break;
            }
            userbusiness.statusMsg = txtStatus.Text;
            userbusiness.baseInfoStatus = StringExt.ToInt(rbBaseInfoStatus.SelectedValue);

            //修改基本审核状态时判断不通过时是否选择了失败类型
            if (rbBaseInfoStatus.SelectedValue == "2")
            {
                if (ddlFaildType.SelectedValue != "-1")
                {
                    userbusiness.auditFaildType = StringExt.ToInt(ddlFaildType.SelectedValue);
                }
                else
                {
                    JscriptMsg("请选择不通过类型！", "");
                    return;
                }
            }
            // A passed audit, value "1", records failure type 4 and updates the vehicle change
            // records immediately. That update stands even if a later check returns before the
            // driver is saved.
            if (rbBaseInfoStatus.SelectedValue == "1")
            {
                userbusiness.auditFaildType = 4;
                new DriverVehicleChangeRecordService().UpdateVehicleChangeRecordStatus(userbusiness.id);
            }
            // The audit message comes from the free-text box, or from the list box selection when
            // the box is blank.
            userbusiness.baseInfoStatusMsg = string.IsNullOrEmpty(txtBaseInfoStatus.Text.Trim()) ? ListBoxBaseInfoStatus.SelectedValue : txtBaseInfoStatus.Text;
            //只有admin管理员才可以修改保证金状态
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                // Both this object and userbusiness were just read by the same id, so the first
                // comparison differs only if the record changed between the two reads. In practice
                // the branch turns on whether the radio differs from the stored bond status.
                var user = new UserBusinessService().GetById(userbusiness.id.ToString());
                if (user != null)
                {

                    if (!user.bondStatus.Equals(userbusiness.bondStatus) || !user.bondStatus.Equals(StringExt.ToInt(rbBondStatus.SelectedValue)))
                    {
                        // Changing the bond status requires ticking the confirmation checkbox.
                        // Without it the admin is alerted, sent back to this page, and nothing is
                        // saved.
                        if (cbxUpdateBondStatus.Checked)
                        {
                            userbusiness.bondStatus = StringExt.ToInt(rbBondStatus.SelectedValue);
                            userbusiness.bondStatusMsg = txtBondStatus.Text;
                        }
                        else
                        {
                            JscriptMsg("正在更新司机信息,请重新编辑保证金状态！", "driver_edit.aspx?id=" + userbusiness.id.ToString());
                            return;
                        }
                    }
                    else
                    {
                        userbusiness.bondStatus = StringExt.ToInt(rbBondStatus.SelectedValue);
                        userbusiness.bondStatusMsg = txtBondStatus.Text;
                    }
                }
            }
            // The validation history record is saved here, before the driver. If a parse below
            // throws, this record is already stored.
            SaveDriverValidateRecord();
            if(!string.IsNullOrEmpty(carvarifyState.SelectedValue))
            {
                userbusiness.validateStatus = Convert.ToInt32(carvarifyState.SelectedValue);
            }
            //修改封存状态 
            if (!string.IsNullOrEmpty(carvarifyState.SelectedValue))
            {
                // The seal flag is true only for "1". It is written only when carvarifyState has a
                // selection.
                userbusiness.isValidate = carState.SelectedValue == "1" ? true : false;
            }

            userbusiness.name = txtDriverName.Text.Trim();
            // Both counts must be integers or the handler throws. Any positive count marks the
            // driver as VIP, and nothing here ever clears that flag.
            userbusiness.FreeSnapCount = int.Parse(txtFreeSnap.Text.Trim());
            userbusiness.FreeSnapCount2 = int.Parse(txtFreeSnap2.Text.Trim());
            if (userbusiness.FreeSnapCount > 0 || userbusiness.FreeSnapCount2 > 0)
            {
                userbusiness.isVIPUser = true;
            }
            // Picture ids are replaced only by non-empty text, so blanking a box never removes a
            // stored picture.
            if (!string.IsNullOrEmpty(txtPictureId.Text))
            {
                userbusiness.avatar = txtPictureId.Text;
            }
            if (!string.IsNullOrEmpty(txtimgJiashi.Text))
            {
                userbusiness.imgJiashi = txtimgJiashi.Text;
            }
            if (!string.IsNullOrEmpty(txtimgXingshi.Text))
            {
                userbusiness.imgXingshi = txtimgXingshi.Text;
            }
            if (!string.IsNullOrEmpty(txtcarNo.Text))
            {
                userbusiness.imgCarNo = txtcarNo.Text;
            }
            if (!string.IsNullOrEmpty(txtimgBaoxian.Text))
            {
                userbusiness.imgBaoxian = txtimgBaoxian.Text;
            }
            if (!string.IsNullOrEmpty(txtCarNoCreateTime.Text))
            {
                // Parsed with the server's current culture. Text that cannot be parsed throws.
                userbusiness.carNoCreateTime = Convert.ToDateTime(txtCarNoCreateTime.Text);
            }
            if (!string.IsNullOrEmpty(carTypebin.SelectedValue))
            {
                userbusiness.carType = Convert.ToInt32(carTypebin.SelectedValue);
            }
            // Membership changes are written to the SpecialUser store right away, independent of
            // the driver save below.
            SetDriverWhiteList(userbusiness);
            userbusiness.trainStatus = StringExt.ToInt(rbTrainStatus.SelectedValue);
            userbusiness.trainStatusMsg = txtTrainStatus.Text;
            // No return follows this alert, so the driver is still saved and the success message
            // at the end is issued as well.
            if (string.IsNullOrEmpty(userbusiness.city))
            {
                JscriptMsg("city为空,并且修改成功", "driver_list.aspx");
            }
            // The record is saved first. The level and invite updates then receive the same saved
            // object.
            new UserBusinessService().Save(userbusiness);
            new UserBusinessService().SetDriverLeavelInfo(userbusiness);
            new UserBusinessService().UpdateDriverInviteInfo(userbusiness);

            //更新完司机基本信息，添加操作记录
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("用户:{0} 将司机 {1} 的基本信息：\r\n", GetAdminInfo().user_name, userbusiness.name + "_" + userbusiness.tel);
            sb.AppendFormat("车贴状态改为：{0},\r\n", GetDriverValidate(userbusiness.validateStatus.ToString()));
            sb.AppendFormat("当前车型为：{0},\r\n", GetCarNameByCode(userbusiness.carType));
            // Only admin accounts get the bond status in the log text, matching who may change it.
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                sb.AppendFormat("认证状态改为:{0} ,保证金状态修改为: {1} ,基本信息审核改为:{2},原因为：{3}",
                    GetUserPassName(userbusiness.status), GetBondStatus(userbusiness.bondStatus), GetBaseInfoStatus(userbusiness.baseInfoStatus), txtBaseInfoStatus.Text);
            }
            else
            {
                sb.AppendFormat("认证状态改为:{0} ,基本信息审核改为:{1},原因为：{2}",
               GetUserPassName(userbusiness.status), GetBaseInfoStatus(userbusiness.baseInfoStatus), txtBaseInfoStatus.Text);
            }

            AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), sb.ToString(), userbusiness.id.ToString(), 1);

            //发送消息
            SendBaseInfoMessageToDriver(userbusiness.id);

            //资格认证证书审核
            if (jobcheckStr.Value.Contains(","))
            {
                string[] jobarr = jobcheckStr.Value.Split(',');
                foreach (string js in jobarr)
                {
                    if (js.IndexOf('|') > -1)
                    {
                        string[] jarr = js.Split('|');
                        var jobCheckModel = new UserDriverJobCheckService().GetById(jarr[0]);
                        if (jobCheckModel != null)
                        {

                            // Statuses 0 to 3 get fixed messages. Any other number is stored but
                            // keeps the previous message. All three timestamps are set to the
                            // current time.
                            jobCheckModel.status = StringExt.ToInt(jarr[1]);
                            if (jobCheckModel.status == 0)
                            {
                                jobCheckModel.statusMsg = "待认证";
                            }
                            else if (jobCheckModel.status == 1)
                            {
                                jobCheckModel.statusMsg = "审核通过";
                            }
                            else if (jobCheckModel.status == 2)
                            {
                                jobCheckModel.statusMsg = "认证失败";
                            }
                            else if (jobCheckModel.status == 3)
                            {
                                jobCheckModel.statusMsg = "审核中,请耐心等待...";
                            }
                            jobCheckModel.updateTime = DateTime.Now;
                            jobCheckModel.endtime = DateTime.Now;
                            jobCheckModel.endtime2 = DateTime.Now;
                        }
                        new UserDriverJobCheckService().Save(jobCheckModel);
                    }
                }
            }
            JscriptMsg("修改信息成功！", "driver_list.aspx");
        }
        /// <summary>
        /// 司机车贴
        /// </summary>
        private void SaveDriverValidateRecord()
        {
            // Uses the fields loaded in Page_Load, not values reloaded at click time. Nothing is
            // saved when the driver has no history record or the city has no setting.
            if (DriverValidateHistoryRecord != null && DriverValidateSetting != null)
            {
                if (!string.IsNullOrEmpty(DriverValidateSetting.id.ToString()))
                {
                    DriverValidateHistoryRecord.driverValidateSettingId = DriverValidateSetting.id;
                }
                if (!string.IsNullOrEmpty(Driver.id.ToString()))
                {
                    DriverValidateHistoryRecord.driverId = Driver.id;
                }
                if (!string.IsNullOrEmpty(DriverValidateSetting.resourcesPictureId.ToString()))
                {
                    // The setting's reference picture is copied first; a non-empty txtMonthPic
                    // then overrides it.
                    DriverValidateHistoryRecord.resourcesPictureId = DriverValidateSetting.resourcesPictureId;
                }
                if (!string.IsNullOrEmpty(carvarifyState.SelectedValue))
                {
                    DriverValidateHistoryRecord.status = Convert.ToInt32(carvarifyState.SelectedValue);
                }
                if (!string.IsNullOrEmpty(carvarifyState.SelectedValue))
                {
                    DriverValidateHistoryRecord.statusMsg = GetDriverValidate(carvarifyState.SelectedValue);
                }

                if (!string.IsNullOrEmpty(txtMonthPic.Text))
                {
                    // Both picture boxes must hold valid Guid text when non-empty, or Guid.Parse
                    // throws and the driver save that follows in btnSubmit_Click never runs.
                    DriverValidateHistoryRecord.resourcesPictureId = System.Guid.Parse(txtMonthPic.Text);
                }
                if (!string.IsNullOrEmpty(txtDriverUpload.Text))
                {
                    DriverValidateHistoryRecord.validatePictureId = System.Guid.Parse(txtDriverUpload.Text);
                }
                // The insert time is stamped at save, which is what showHtml displays on the next
                // load.
                DriverValidateHistoryRecord.insertTime = DateTime.Now;
                new DriverValidateHistoryRecordService().Save(DriverValidateHistoryRecord);
            }
        }
        /// <summary>
        /// 添加黑白名单
        /// </summary>
        /// <param name="driver"></param>
        private void SetDriverWhiteList(UserBusiness driver)
        {
            // Radio values follow Page_Load's encoding: 1 means listed and 2 means not listed. A
            // list with no selection is left alone.
            if (StringExt.ToInt(rbAddWhiteList.SelectedValue) > 0 || StringExt.ToInt(rbAddBlackList.SelectedValue) > 0)
            {
                var whiteSelect = StringExt.ToInt(rbAddWhiteList.SelectedValue);
                var blackSelect = StringExt.ToInt(rbAddBlackList.SelectedValue);

                // Current memberships are read fresh, using the Driver field from Page_Load, which
                // holds the same id as the driver being saved.
                whiteValue = Convert.ToInt32(new SpecialUserService().GetByUserid(Driver.id.ToString(), 1) == null ? "2" : "1");
                blackValue = Convert.ToInt32(new SpecialUserService().GetByUserid(Driver.id.ToString(), 2) == null ? "2" : "1");
                // A list is touched only when the selection differs from the current state. For
                // example, currently not white (2) and selecting 1 calls ValidateWhiteList with
                // type 1 to add the record.
                if (whiteSelect > 0 && whiteSelect != whiteValue)
                {
                    ValidateWhiteList(driver, 1, whiteSelect);
                }
                if (blackSelect > 0 && blackSelect != blackValue)
                {
                    ValidateWhiteList(driver, 2, blackSelect);
                }
            }
        }
        /// <summary>
        /// Toggles one membership: it creates a SpecialUser of the given type when none exists and
        /// removes the existing one otherwise. The "data" value only gates entry, so the direction
        /// depends on SetDriverWhiteList calling this only when the state differs.
        /// </summary>
        private void ValidateWhiteList(UserBusiness driver, int type, int data)
        {
            var wbUser = new SpecialUserService().GetByUserid(driver.id.ToString(), type);
            if (data == 2)
            {
                if (wbUser == null)
                {
                    // New memberships start unlocked with status 0 and a remark marking them as
                    // added from this edit page.
                    wbUser = new SpecialUser()
                    {
                        isLock = false,
                        userId = driver.id,
                        status = 0,
                        username = driver.name,
                        createTime = DateTime.Now,
                        type = type,
                        remorks = "后台司机端编辑加入"
                    };
                    new SpecialUserService().Save(wbUser);
                }
                else
                {
                    new SpecialUserService().Remove(wbUser.id.ToString());
                }
            }
            else if (data == 1)
            {
                if (wbUser == null)
                {
                    wbUser = new SpecialUser()
                    {
                        isLock = false,
                        userId = driver.id,
                        status = 0,
                        username = driver.name,
                        createTime = DateTime.Now,
                        type = type,
                        remorks = "后台司机端编辑加入"
                    };
                    new SpecialUserService().Save(wbUser);
                }
                else
                {
                    new SpecialUserService().Remove(wbUser.id.ToString());
                }
            }
        }
        /// <summary>
        /// Selecting a black-list choice clears the white-list radio, so at most one of the two
        /// lists carries a selection when the form is submitted.
        /// </summary>
        protected void rbAddBlackList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(rbAddBlackList.SelectedValue.ToString()))
            {
                rbAddWhiteList.ClearSelection();
            }
        }
        /// <summary>
        /// The mirror of the handler above: a white-list choice clears the black-list radio.
        /// </summary>
        protected void rbAddWhiteList_SelectedIndexChanged1(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(rbAddWhiteList.SelectedValue.ToString()))
            {
                rbAddBlackList.ClearSelection();
            }
        }


        private void SendPlusInfoMessageToDriver(Guid id)
        {
            var msgService = new MessageService();
            msgService.AddMsg(new AddMsgInput()
            {
                Title = "系统退款",
                Content = txtReason.Text,
                MessageType = DTEnum.MessageType.Account,
                UserId = id,
                MsgGetType = DTEnum.MsgGetType.Driver,
                SendType = DTEnum.MsgSendType.GeTui,
                OrderNo = "1"
            });
        }
        /// <summary>
        /// 司机认证费退款消息
        /// </summary>
        /// <param name="id"></param>
        private void SendRefundInfoMessageToDriver(Guid id)
        {
            var msgService = new MessageService();
            msgService.AddMsg(new AddMsgInput()
            {
                Title = "系统退认证费",
                Content = txtReason.Text,
                MessageType = DTEnum.MessageType.Account,
                UserId = id,
                MsgGetType = DTEnum.MsgGetType.Driver,
                SendType = DTEnum.MsgSendType.GeTui,
                OrderNo = "1"
            });
        }
        /// <summary>
        /// Deduction notice sent after btnMinus_Click succeeds, with the reason text as its body.
        /// </summary>
        private void SendMinusInfoMessageToDriver(Guid id)
        {
            var type = DTEnum.MessageType.Minus;
            var msgService = new MessageService();
            msgService.AddMsg(new AddMsgInput()
            {
                Title = "系统扣款",
                Content = txtReason.Text,
                MessageType = type,
                UserId = id,
                MsgGetType = DTEnum.MsgGetType.Driver,
                SendType = DTEnum.MsgSendType.GeTui,
                OrderNo = "1"
            });
        }
        /// <summary>
        /// Bond deduction notice sent after btnBondMinus_Click succeeds, also using the reason
        /// text.
        /// </summary>
        private void SendBondMinusInfoMessageToDriver(Guid id)
        {
            var type = DTEnum.MessageType.Minus;
            var msgService = new MessageService();
            msgService.AddMsg(new AddMsgInput()
            {
                Title = "保证金扣款",
                Content = txtReason.Text,
                MessageType = type,
                UserId = id,
                MsgGetType = DTEnum.MsgGetType.Driver,
                SendType = DTEnum.MsgSendType.GeTui,
                OrderNo = "1"
            });
        }

        /// <summary>
        /// Deletes only the first account returned. The notice and redirect happen only when a
        /// reason was entered and no account remains afterwards; otherwise the deletion still
        /// happens but no message is shown.
        /// </summary>
        protected void btnRemoveAccount_Click(object sender, EventArgs e)
        {
            alipayList = new UserBankService().GetAliPayList(Driver.id.ToString(), 2);
            if (alipayList != null)
            {
                if (alipayList.Any())
                {
                    new UserBankService().Delete(alipayList[0]);
                    alipayList.RemoveAt(0);
                    if (!string.IsNullOrEmpty(txtRemoveAccount.Text.Trim()))
                    {
                        if (!alipayList.Any())
                        {
                            new MessageService().AddMsg(new AddMsgInput()
                            {
                                Content = txtRemoveAccount.Text.Trim(),
                                Title = "您的账户解除绑定",
                                MessageType = DTEnum.MessageType.Bank,
                                UserId = Driver.id,
                                MsgGetType = DTEnum.MsgGetType.Driver,
                                SendType = DTEnum.MsgSendType.Default,
                                OrderNo = "1"
                            });
                            JscriptMsg("解除绑定成功！", "driver_edit.aspx?id=" + Driver.id.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The car type list is scoped by the "city" query value, or "全国" when it is absent. Only
        /// area settings that carry car type data are bound, using name as text and code as value.
        /// </summary>
        private void CarTypeBind()
        {
            var area = "全国";
            if (DTRequest.GetString("city") != "")
            {
                //地区不为空
                area = DTRequest.GetString("city");
            }
            var areaId = new AreaService().GetAreaByName(area)?.cityId;
            var list = new CarAreaSettingService().GetAreaByAreaId(areaId.ToString(), 2, true);
            if (list != null && list.Any())
            {
                foreach (var item in list)
                {
                    if (item.carTypeData != null)
                    {
                        carDataInfo.Add(item.carTypeData);
                    }
                }
                carTypebin.DataSource = carDataInfo;
                carTypebin.DataTextField = "name";
                carTypebin.DataValueField = "code";
                carTypebin.DataBind();
            }
            // Selects the item whose code equals the driver's car type. A driver with car type 0
            // gets "0" selected instead.
            foreach (var item in carDataInfo)
            {
                if (item.code.Equals(Driver?.carType))
                {
                    carTypebin.SelectedValue = item.code.ToString();
                }
                else if (Driver?.carType == 0)
                {
                    carTypebin.SelectedValue = "0";
                }
            }
            //特性展示
            var feature = new CarTypeFeatureDictionaryService().GetList();
            carTypeFeature.DataSource = feature;
            carTypeFeature.DataTextField = "featureName";
            carTypeFeature.DataValueField = "id";
            carTypeFeature.DataBind();
            if (Driver?.carFeatureDic == null)
            {
                carTypeFeature.Items.Clear();
                carTypeFeature.Items.Insert(0, "无特性");
            }
            // The stored feature id is compared as text with each feature's id, and a match is
            // selected.
            foreach (var item in feature)
            {
                if (item.id.ToString().Equals(Driver?.carFeatureDic))
                {
                    carTypeFeature.SelectedValue = item.id.ToString();
                }
            }
        }
        /// <summary>
        /// 获取车型特性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void carTypebin_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Features are fetched by matching their remarks to the selected car type code. When
            // none match, the list collapses to a single "无特性" item.
            var feature = new CarTypeFeatureDictionaryService().GetListByRemorks(carTypebin.SelectedValue);
            if (feature.Count != 0)
            {
                carTypeFeature.DataSource = feature;
                carTypeFeature.DataTextField = "featureName";
                carTypeFeature.DataValueField = "id";
                carTypeFeature.DataBind();
            }
            else
            {
                carTypeFeature.Items.Clear();
                carTypeFeature.Items.Insert(0, "无特性");
            }
        }
        /// <summary>
        /// Returns null when no car type has the code. Used for the log text in btnSubmit_Click.
        /// </summary>
        public string GetCarNameByCode(int code)
        {
            CarTypeDictionary _carType = new CarTypeDictionaryService().GetModelByCarCode(code.ToString());
            return _carType?.name;
        }
        /// <summary>
        /// 基本信息审核完成，发送消息给司机
        /// </summary>
        /// <param name="id"></param>
        private void SendBaseInfoMessageToDriver(Guid id)
        {
            var msgService = new MessageService();
            msgService.AddMsg(new AddMsgInput()
            {
                Title = txtBaseInfoStatus.Text,
                Content = txtBaseInfoStatus.Text,
                MessageType = DTEnum.MessageType.Bank,
                UserId = id,
                MsgGetType = DTEnum.MsgGetType.Driver,
                SendType = DTEnum.MsgSendType.Default,
                OrderNo = "1"
            });
        }
        /// <summary>
        /// 清除司机手机号的短信记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Removes every SMS row for the driver's current phone number through a parameterised
            // query, then reloads this page.
            string sql = "delete from sms where tel=@0";
            DbHelper.CurrentDb.Execute(sql, Driver.tel);
            JscriptMsg("清除成功！", "driver_edit.aspx?id=" + Driver.id.ToString());
        }

        /// <summary>
        /// 结算保证金退费
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSettleMinus_Click(object sender, EventArgs e)
        {
            // Loaded outside the try block, so a hidden id that matches no driver is not caught by
            // the handler below.
            UserBusiness userbusiness = new UserBusinessService().GetById(hfId.Value);
            decimal decMinus = 0;
            try
            {
                var settleBargain = new BargainLogService().GetSettleBargainLog(userbusiness.id.ToString());
                // A refund needs a non-zero settled status and a paid settlement log with a
                // positive amount; otherwise the admin is alerted.
                if (userbusiness.SettledStatus == 0 || settleBargain == null)
                {
                    JscriptMsg("未缴纳认证费！", "");
                    return;
                }
                else if (settleBargain.amount <= 0)
                {
                    JscriptMsg("未缴纳认证费！", "");
                    return;
                }
                if (txtMinus.Text == "")
                {
                    JscriptMsg("请填写扣减金额！", "");
                    return;
                }
                // The sign is dropped, so "-200" counts as 200. Text that is not a number throws
                // and lands in the catch with a generic message.
                decMinus = Math.Abs(Decimal.Parse(txtMinus.Text.Trim()));
                // Outside development the entered amount must equal the paid amount exactly. For
                // example, paid 200 and entered 150 is rejected.
                if (!ConfigService.IsDev)
                {
                    if (decMinus != settleBargain.amount)
                    {
                        JscriptMsg("金额有误，请核对后尝试！", "");
                        return;
                    }
                }
                // An existing refund log for this driver blocks a second refund.
                var refundSettlement = new BargainLogService().GetSettleRefundBargainLog(userbusiness.id.ToString());
                if (refundSettlement != null)
                {
                    JscriptMsg("已退款，请不要重复尝试！", "");
                    return;
                }
                //退款实现
                BargainLog bargainLog = new BargainLog
                {
                    bargainNo = Utils.GetOrderNumber(),
                    orderNo = Utils.GetOrderNumber(),
                    remark = "只记录司机退认证费",
                    status = 0,
                    bargainType = (int)DTEnum.BargainType.RefundSettlementfee,
                    userId = userbusiness.id,
                    amount = decMinus,
                    insertTime = DateTime.Now,
                };
                var refundBargainLog = new BargainLogService().GetBargainLog(RENVENIX.Common.Utils.GetOrderNumber(), RENVENIX.Common.Utils.GetOrderNumber(), 7);
                if (refundBargainLog == null)
                    new BargainLogService().Save(bargainLog);
                // The refunded amount is added to all four balance figures, and the settled status
                // is reset to 0. For example, a totalBalance of 50 with a 200 refund becomes 250.
                userbusiness.totalBalance += decMinus;
                userbusiness.totalAmount += decMinus;
                userbusiness.onAmount += decMinus;
                userbusiness.onBalance += decMinus;
                userbusiness.SettledStatus = 0;
                userbusiness.SettledStatusMsg = "系统已退费";
                new UserBusinessService().Save(userbusiness);
                //更新完司机基本信息，添加操作记录
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("用户:{0} 将司机 {1} 的基本信息：\r\n", GetAdminInfo().user_name, userbusiness.name + "_" + userbusiness.tel);
                sb.AppendFormat("进行退认证费：{0},\r\n", decMinus.ToString() + "元");
                sb.AppendFormat("退费原因为：{0},\r\n", txtReason.Text.Trim());
                AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), sb.ToString(), userbusiness.id.ToString(), 1);

                //发送消息
                SendRefundInfoMessageToDriver(userbusiness.id);
                JscriptMsg("认证费退款成功！", "driver_list.aspx");
            }
            catch (Exception)
            {
                JscriptMsg("认证费退款不合法！", "");
            }
        }
        /// <summary>
        /// 退保证金
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBondMinus_Click(object sender, EventArgs e)
        {
            UserBusiness userbusiness = new UserBusinessService().GetById(hfId.Value);
            decimal decMinus = 0;
            try
            {
                // A bond status of 0 means no bond was paid, so nothing can be deducted.
                if (userbusiness.bondStatus == 0)
                {
                    JscriptMsg("未缴纳保证金！", "");
                    return;
                }
                if (txtMinus.Text == "")
                {
                    JscriptMsg("请填写扣减金额！", "");
                    return;
                }
                decMinus = Math.Abs(Decimal.Parse(txtMinus.Text.Trim()));
                // Deducts from the driver's latest bargain log, not from the driver record. When
                // no log exists the null access throws and is reported by the catch.
                var bargainLog = new BargainLogService().GetLatestBargainLog(userbusiness.id.ToString());
                if (bargainLog.amount < decMinus)
                {
                    JscriptMsg("用户保证金余额不足！", "");
                    return;
                }
                // For example, a log amount of 500 with 120 entered leaves 380. Entering more than
                // the log amount is rejected above.
                bargainLog.amount -= decMinus;               
                new BargainLogService().Save(bargainLog);

                //更新完司机基本信息，添加操作记录
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("用户:{0} 将司机 {1} 的基本信息：\r\n", GetAdminInfo().user_name, userbusiness.name + "_" + userbusiness.tel);
                sb.AppendFormat("进行扣除保证金：{0},\r\n", decMinus.ToString() + "元");
                sb.AppendFormat("扣款原因为：{0},\r\n", txtReason.Text.Trim());
                AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), sb.ToString(), userbusiness.id.ToString(), 1);

                //发送消息
                SendBondMinusInfoMessageToDriver(userbusiness.id);
                JscriptMsg("保证金扣除成功！", "driver_list.aspx");
            }
            catch (Exception)
            {
                JscriptMsg("保证金扣除不合法！", "");
            }
        }
        /// <summary>
        /// 司机账户扣款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMinus_Click(object sender, EventArgs e)
        {
            UserBusiness userbusiness = new UserBusinessService().GetById(hfId.Value);
            decimal decMinus = 0;
            try
            {
                // Balance deduction: the sign of the entry is dropped, and the amount may not
                // exceed totalBalance. For example, 300 with "-50" entered leaves 250.
                if (txtMinus.Text == "")
                {
                    JscriptMsg("请填写扣减金额！", "");
                    return;
                }
                decMinus = Math.Abs(Decimal.Parse(txtMinus.Text.Trim()));
                if (userbusiness.totalBalance < decMinus)
                {
                    JscriptMsg("用户余额不足！", "");
                    return;
                }
                //操作司机账户
                userbusiness.totalBalance -= decMinus;
                //写入扣减日志
                AccountLog accountLog = new AccountLog();
                accountLog.createTime = DateTime.Now;
                accountLog.fromUser = "系统扣款";
                accountLog.giveby = 2; //平台
                accountLog.remark = txtReason.Text.Trim();
                accountLog.type = (int)DTEnums.BalanceTypeEnum.Minus;
                accountLog.userId = userbusiness.id;
                accountLog.brokerage = 0;
                accountLog.fromName = "自己";
                accountLog.amount = decMinus;
                accountLog.parentId = userbusiness.id;
                accountLog.parentName = userbusiness.name;
                accountLog.onAmount = userbusiness.onAmount;
                accountLog.offAmount = userbusiness.offAmount;
                accountLog.totalBalance = userbusiness.totalBalance;
                accountLog.userType = 2;
                new AccountLogService().Insert(accountLog);
                new UserBusinessService().Save(userbusiness);
                //更新完司机基本信息，添加操作记录
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("用户:{0} 将司机 {1} 的基本信息：\r\n", GetAdminInfo().user_name, userbusiness.name + "_" + userbusiness.tel);
                sb.AppendFormat("进行系统扣款：{0},\r\n", decMinus.ToString() + "元");
                sb.AppendFormat("扣款原因为：{0},\r\n", txtReason.Text.Trim());
                AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), sb.ToString(), userbusiness.id.ToString(), 1);

                //发送消息
                SendMinusInfoMessageToDriver(userbusiness.id);
                JscriptMsg("扣款成功！", "driver_list.aspx");
            }
            catch (Exception)
            {
                JscriptMsg("扣款不合法！", "");
            }
        }
    }
}
