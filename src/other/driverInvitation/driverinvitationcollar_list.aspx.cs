/*
 * Admin list page for drivers in the invitation workflow, filtered by default to the signed-in
 * administrator as inviter. On the first GET it fills the car-type dropdown, then either saves the
 * form's default filters or restores the filters kept in Session under pageCode. BindData turns
 * that filter dictionary into service options and fetches one page of drivers. The search button
 * rebuilds the filters from the form and resets to page 1. The page-size box stores a cookie that
 * GetPageSize reads, and the Get… helpers look up each driver's latest invite record for display.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.AppService;
using RENVENIX.Content.Service.Base;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENVENIX.Web.admin.other.driverInvitation
{
    public partial class driverinvitationcollar_list : ManagePage
    {
        /// <summary>
        /// Key for both the Session filter entry and the page-size cookie, so another list page
        /// using the same value would share saved filters and page size with this one.
        /// </summary>
        public string pageCode = "driverinvitationcollar_list";

        /// <summary>
        /// Filter state kept as strings, written by LoadSearch, restored by InitSearch and read by
        /// BindData; the "check" key exists only when the area box was ticked.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        //存储驾驶员列表
        public List<UserBusiness> driverList = new List<UserBusiness>();

        protected void Page_Load(object sender, EventArgs e) {
            // Setup runs on the first GET only; on postbacks, filtering is left to the event
            // handlers.
            if (!IsPostBack)
            {
                // Car types must be bound before InitSearch, because it selects the saved car code
                // by looking it up among these items.
                BindCarDropData();
                InitSearch();
            }
            // Runs on every request, postbacks included, so the hidden field always carries the
            // signed-in administrator's real name, or null when no admin info is returned.
            hidValue.Value = GetAdminInfo()?.real_name;
        }

        private void InitSearch() {

            // No saved filters yet in this session, so the form's current values become the
            // filters and are stored.
            if (this.Session[this.pageCode] == null) {

                LoadSearch();
            }
            else {

                this.searchDic = Session[this.pageCode] as Dictionary<string, string>;

                // A page number in the query string, as sent by the pager links, overrides only
                // the saved page and keeps the other saved filters.
                string _page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(_page))
                {
                    this.searchDic["page"] = _page;
                }
                // These keys are read with the indexer because LoadSearch always writes them; a
                // missing key would throw.
                this.ddlBaseInfoStatus.SelectedValue = this.searchDic["baseInfoStatus"];
                this.ddlInviteStatus.SelectedValue = this.searchDic["inviteStatus"];
                this.ddlErrorType.SelectedValue = this.searchDic["errorType"];
                this.ddlInviteUser.SelectedValue = this.searchDic["inviteUser"];
                if (this.searchDic.ContainsKey("carType"))
                {
                    // If the saved code is not among the bound items, FindByValue returns null and
                    // IndexOf gives -1.
                    this.ddlCarType.SelectedIndex = this.ddlCarType.Items.IndexOf(this.ddlCarType.Items.FindByValue(searchDic["carType"]));
                }

                this.txtKey.Text = searchDic["key"];


                this.ddLastUpdateType.SelectedValue = this.searchDic["lastUpdateType"];
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }

                // "check" is written only when the area box was ticked, hence the ContainsKey
                // test; the saved city goes to the hidden field in area mode and to the city
                // select otherwise.
                if (this.searchDic.ContainsKey("check") && this.searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    this.hfCity.Value = this.searchDic["city"];

                }
                else
                {
                    this.selCity.Value = this.searchDic["city"];
                }

                this.BindData();

            }
        }

        private void LoadSearch() {

            this.searchDic["inviteStatus"] = ddlInviteStatus.SelectedValue;
            this.searchDic["baseInfoStatus"] = ddlBaseInfoStatus.SelectedValue;
            this.searchDic["errorType"] = ddlErrorType.SelectedValue;
            this.searchDic["key"] = txtKey.Text;
            this.searchDic["page"] = "1";
            this.searchDic["carType"] = ddlCarType.SelectedValue;
            // A hidden city value of "0" is replaced by the fixed code 101001 before saving.
            this.searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            this.searchDic["star"] = txtStar.Text;
            this.searchDic["end"] = txtEnd.Text;
            this.searchDic["lastUpdateType"] = ddLastUpdateType.SelectedValue;
            this.searchDic["inviteUser"] = ddlInviteUser.SelectedValue;
            if (isCheckArea.Checked == true)
            {
                this.searchDic["check"] = "1";
            }

            // Saved before binding, so later GETs, including pager links, restore the same
            // filters.
            Session[this.pageCode] = this.searchDic;
            this.BindData();
        }

        #region 绑定数据==============================

        //绑定数据
        public void BindData()
        {

            int c_page = StringExt.ToInt(this.searchDic["page"], 1);
            int _pageSize = GetPageSize(10); //个数     

            var options = new Dictionary<string, string>();

            // The default inviter filter is the signed-in administrator's real name; the
            // inviteUser block further down may replace it.
            options.Add("inviteUser", GetAdminInfo()?.real_name);
            //搜索条件
            if (!string.IsNullOrEmpty(this.searchDic["key"]))
                options.Add("name", this.searchDic["key"]);

            //已注销
            if (StringExt.ToInt(this.searchDic["baseInfoStatus"]) > -1)
            {
                options.Add("baseInfoStatus", this.searchDic["baseInfoStatus"]);
            }

            //车辆类型
            if (StringExt.ToInt(this.searchDic["carType"]) > -1)
            {
                // -1 is the code of the placeholder item inserted in BindCarDropData, so that
                // choice adds no car-type filter.
                options.Add("carType", this.searchDic["carType"]);
            }

            //城市
            if (!string.IsNullOrEmpty(this.searchDic["city"]) && this.searchDic["city"] != "0")
            {
                // The city filter is sent only in area mode, and then as the city's name looked up
                // from the saved code, not as the code itself.
                if (isCheckArea.Checked == true)
                {
                    string ciryname = new CityService().GetModel(StringExt.ToInt(this.searchDic["city"])).name;
                    options.Add("city", ciryname);
                }
            }

            //邀约状态
            if (StringExt.ToInt(this.searchDic["inviteStatus"]) > -1)
            {
                options.Add("inviteStatus", this.searchDic["inviteStatus"]);
            }

            //错误类型
            if (StringExt.ToInt(this.searchDic["errorType"]) > -1)
            {
                options.Add("errorType", this.searchDic["errorType"]);
            }

            //最近操作时间类型
            if (StringExt.ToInt(this.searchDic["lastUpdateType"]) > -1)
            {
                // lastUpdateType picks which date pair star/end fills: 0 gives registration time
                // (star/end), 2 gives latest invite time (invitestar/inviteend), and any other
                // non-negative value gives latest info-completion time (upstar/upend).
                int lastUpdateType = StringExt.ToInt(this.searchDic["lastUpdateType"]);
                if (lastUpdateType == 0)
                {
                    //注册时间
                    if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
                    {
                        DateTime time1;
                        // An unparseable date leaves time1 at DateTime.MinValue, which is still
                        // sent.
                        DateTime.TryParse(this.searchDic["star"], out time1);
                        options.Add("star", time1.ToString());
                    }
                    if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
                    {
                        DateTime time2;
                        DateTime.TryParse(this.searchDic["end"], out time2);
                        // The end bound is moved one day forward, so an end of day D is sent as
                        // midnight at the start of D+1.
                        options.Add("end", time2.AddDays(1).ToString());
                    }
                }
                else if (lastUpdateType == 2)
                {
                    //最近邀约时间
                    if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
                    {
                        DateTime time1;
                        DateTime.TryParse(this.searchDic["star"], out time1);
                        options.Add("invitestar", time1.ToString());
                    }
                    if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
                    {
                        DateTime time2;
                        DateTime.TryParse(this.searchDic["end"], out time2);
                        options.Add("inviteend", time2.AddDays(1).ToString());
                    }
                }
                else
                {
                    //最近信息完善时间
                    if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
                    {
                        DateTime time1;
                        DateTime.TryParse(this.searchDic["star"], out time1);
                        options.Add("upstar", time1.ToString());
                    }
                    if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
                    {
                        DateTime time2;
                        DateTime.TryParse(this.searchDic["end"], out time2);
                        options.Add("upend", time2.AddDays(1).ToString());
                    }
                }
            }

            // A chosen inviter replaces the default through the indexer rather than Add, because
            // the key already exists from the start of BindData; an id with no manager sets the
            // value to null.
            if (StringExt.ToInt(this.searchDic["inviteUser"]) > -1)
            {
                int id = StringExt.ToInt(this.searchDic["inviteUser"]);
                string name = ManagerService.GetModel(id)?.real_name;
                options["inviteUser"] = name;
            }

            // Sorted newest first by createTime; Items fills driverList and TotalItems drives the
            // pager.
            Page<UserBusiness> model = AppService.UserBusinessService.GetDriverListByCollar(c_page, _pageSize, options, " order by createTime desc");

            driverList = model.Items;
            // Echoes the effective page size, from the cookie or the default, back into the
            // page-size box.
            this.txtPageNum.Text = _pageSize.ToString();
            //分页
            string _url = Common.Utils.CombUrlTxt("driverinvitationcollar_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Common.Utils.OutPageList(_pageSize, c_page, model.TotalItems, _url, 8);
        }

        //绑定车型
        private void BindCarDropData()
        {
            List<CarTypeDictionary> carTypes = new CarTypeDictionaryService().GetList().ToList();
            // The placeholder with code -1 goes first, so the list starts on it and BindData
            // treats it as no filter.
            carTypes.Insert(0, new CarTypeDictionary
            {
                code = -1,
                name = "车型"
            });
            this.ddlCarType.DataSource = carTypes;
            this.ddlCarType.DataTextField = "name";
            this.ddlCarType.DataValueField = "code";
            this.ddlCarType.DataBind();
        }

        #endregion

        #region 搜索事件==============================

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        #endregion

        #region 删除记录==============================

        //删除
        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }


        #endregion

        //获取司机最近邀约状态
        protected string GetDriverLastInviteStatus(Guid id)
        {
            // Returns an empty string when the driver has no invite record; status 1 shows 成功, 0
            // shows 失败, and any other value shows 未邀约.
            string result = string.Empty;
            DriverInviteRecord driverInvite = new DriverInviteRecordService().GetModel(id);
            if (driverInvite != null)
            {
                switch (driverInvite?.status)
                {
                    case 1:
                        result = "成功";
                        break;
                    case 0:
                        result = "失败";
                        break;
                    default:
                        result = "未邀约";
                        break;
                }
            }
            return result;
        }

        //获取司机最近一次失败的信息
        protected string GetDriverLastInviteMessage(Guid id)
        {
            // Each helper calls GetModel on its own, so every displayed field costs a separate
            // lookup of the same record; this one returns null when there is no record.
            DriverInviteRecord driverInvite = new DriverInviteRecordService().GetModel(id);
            return driverInvite?.errorMessage;
        }

        //获取司机的车型
        protected string GetDriverCarType(int carType)
        {
            CarTypeDictionary carTypeDictionary = new CarTypeDictionaryService().GetModelByCarCode(carType.ToString());
            return carTypeDictionary?.name;
        }

        //获取司机最后操作的登录账号
        public string GetDriverLastInviteUser(Guid id)
        {
            DriverInviteRecord driverInvite = new DriverInviteRecordService().GetModel(id);
            return driverInvite?.invateUser;
        }

        //获取司机最后操作的时间
        public string GetDriverLastInviteTime(Guid id)
        {
            DriverInviteRecord driverInvite = new DriverInviteRecordService().GetModel(id);
            // Null when no record exists; otherwise createTime in the server's default format.
            return driverInvite?.createTime.ToString();
        }
        //获取司机的合作状态
        public bool GetDriverInviteStatus(Guid id)
        {
            DriverInviteRecord driverInvite = new DriverInviteRecordService().GetModel(id);
            // A claimed driver with no invite record yet can be invited.
            var status = driverInvite?.status > 0 ? 0 : 1;
            // Worked through: a record with status 1 gives 0 and so false, while status 0 or no
            // record gives 1 and so true.
            return status == 1;
        }

        //页码回车
        protected void txtPageNum_TextChanged(object sender, EventArgs e) {
            int _pagesize;
            // Only a positive integer is stored; anything else is ignored, but the redirect still
            // happens.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize)) {
                if (_pagesize > 0) {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect makes a fresh GET, so InitSearch reloads the saved filters with the new
            // page size.
            Response.Redirect("driverinvitationcollar_list.aspx");

        }

        private int GetPageSize(int _default_size) {
            int _cookie_size;
            // A missing, non-numeric, zero or negative cookie falls back to _default_size, which
            // is 10 from BindData.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookie_size)) {
                if (_cookie_size > 0)
                    return _cookie_size;
            }
            return _default_size;
        }
    }
}
