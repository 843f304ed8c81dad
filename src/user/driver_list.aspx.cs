/*
 * Runs an admin page that lists drivers with filters, paging and Excel export. Filter choices go
 * from the form controls into searchDic, which is kept in Session under pageCode. A later GET,
 * such as a pager link, can then restore the controls and run the query again. BindData turns
 * searchDic into a second dictionary that holds only the active filters. It calls
 * UserBusinessService.GetDriverList with a page index, page size and order clause, and passes the
 * results to driverList and the pager HTML. The export handlers build their own filter set from
 * the current controls and fill a DataTable for ExportExcel. Public helpers turn per-driver values
 * into labels, counts and scores.
 */
using Newtonsoft.Json.Linq;
using RENVENIX.Common;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.AppService;
using UserBusinessService = RENVENIX.Content.Service.UserBusinessService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ThoughtWorks.QRCode.Codec;

namespace RENVENIX.Web.admin.user
{
    public partial class driver_list : ManagePage
    {
        public int type = 1;
        public Area model = new Area();
        /// <summary>
        /// Serves as the Session key for the saved search, the cookie name for the remembered page
        /// size, and the permission key passed to ChkUserRole.
        /// </summary>
        public string pageCode = "driver_list";
        /// <summary>
        /// A new instance is created for each request, because ASP.NET builds a new page object per
        /// request. BindData reads most keys with the indexer, so LoadSearch, or a restored Session
        /// copy, must have written them first. Only star, end, userLeavelId and check are tested
        /// with ContainsKey.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the current page of drivers, filled by BindData from the paged service result.
        /// </summary>
        public List<UserBusiness> driverList = new List<UserBusiness>();
        /// <summary>
        /// Because the field is static, it is shared by every request and user in the application
        /// domain, not kept per session. btnExportAll_Click sets it and ToAjax returns it.
        /// </summary>
        public static string DivState = "";
        /// <summary>
        /// BindData and btnExport_Click look this name up in the car type dictionary. The resulting
        /// code becomes an extra cartype filter for users who pass the View role check.
        /// </summary>
        public const string carType = "顺丰车";
        /// <summary>
        /// Button visibility is worked out on every request, postbacks included. The list is bound
        /// only on the first GET, because on postback the click handlers call LoadSearch or build
        /// their own queries.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Contains is a substring test, so any user name that includes "admin", such as
            // "cityadmin", keeps the export button.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                this.btnExport.Visible = false;
            }
            this.btnReshedDriverLeavel.Visible = false;
            // When this role check returns true, the car type selector and export button are
            // hidden. In the same case, BindData and btnExport_Click force the cartype filter from
            // the carType constant.
            if (ChkUserRole(pageCode, ActionEnum.View.ToString()))
            {
                this.ddlCarType1.Visible = false;
                this.btnExport.Visible = false;
            }
            this.btnExportAll.Visible = false;
            if (!IsPostBack)
            {
                // The data-bound dropdowns must be filled before InitSearch runs, because
                // restoring a saved choice uses FindByValue on their items.
                this.BindCarDropData();
                this.BindDriverLeavel();
                InitSearch();
            }
        }

        void InitSearch()
        {
            // With no saved search, the control defaults become the search, and LoadSearch stores
            // them and binds the list.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page parameter in the query string, as produced by the pager links, replaces
                // the saved page number. Without one, the last viewed page is shown again.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                this.ddlLock.SelectedValue = searchDic["lock"];
                this.ddlPass.SelectedValue = searchDic["status"];
                this.ddlDriverOrderCounts.SelectedValue = searchDic["driverOrderCounts"];
                this.ddlBaseInfoStatus.SelectedValue = searchDic["baseInfoStatus"];
                this.ddlBondStatus.SelectedValue = searchDic["bondStatus"];
                this.ddlTrainStatus.SelectedValue = searchDic["trainStatus"];
                this.ddlQuality.SelectedValue = searchDic["DriverQuality"];
                this.ddlWorkStatus.SelectedValue = searchDic["WorkStatus"];
                this.ddlServiceStatus.SelectedValue = searchDic["ServiceStatus"];
                this.ddlSettledStatus.SelectedValue = searchDic["SettledStatus"];
                if (searchDic.ContainsKey("carType"))
                {
                    // If the saved code is not among the bound items, FindByValue returns null and
                    // IndexOf gives -1. A SelectedIndex of -1 clears the selection instead of
                    // failing.
                    this.ddlCarType.SelectedIndex = this.ddlCarType.Items.IndexOf(this.ddlCarType.Items.FindByValue(searchDic["carType"]));
                }
                if (searchDic.ContainsKey("userLeavelId"))
                {
                    this.ddlDriverLeavel.SelectedIndex = this.ddlDriverLeavel.Items.IndexOf(this.ddlDriverLeavel.Items.FindByValue(searchDic["userLeavelId"]));
                }
                txtKey.Text = searchDic["key"];
                this.ddValidateStatus.SelectedValue = searchDic["validateStatus"];
                this.ddlInviteDriver.SelectedValue = searchDic["invitedriver"];
                this.ddIsValidate.SelectedValue = searchDic["isValidate"];
                this.ddIsBlock.SelectedValue = searchDic["isBlock"];
                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                // A check value of "1" means the area checkbox was ticked when the search was
                // saved. The saved area then goes back into the hidden fields; otherwise it goes
                // into the select controls.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    hfProvince.Value = searchDic["province"];
                    this.hfCity.Value = searchDic["city"];
                    this.hfVillage.Value = searchDic["village"];
                }
                else
                {
                    this.selProvince.Value = searchDic["province"];
                    this.selCity.Value = searchDic["city"];
                    this.selVil.Value = searchDic["village"];
                }

                // Binding happens only in this branch, because the branch without a saved search
                // already binds inside LoadSearch.
                BindData();
            }
        }
        /// <summary>
        /// Copies every filter control into searchDic, restarts at page 1, saves the dictionary in
        /// Session and binds the list. It runs on a first visit with no saved search, on a Search
        /// click and after the level reset.
        /// </summary>
        private void LoadSearch()
        {
            searchDic["baseInfoStatus"] = this.ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = this.ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = this.ddlTrainStatus.SelectedValue;
            searchDic["DriverQuality"] = this.ddlQuality.SelectedValue;
            searchDic["ServiceStatus"] = this.ddlServiceStatus.SelectedValue;
            searchDic["SettledStatus"] = this.ddlSettledStatus.SelectedValue;
            searchDic["WorkStatus"] = this.ddlWorkStatus.SelectedValue;
            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["status"] = this.ddlPass.SelectedValue;
            searchDic["driverOrderCounts"] = this.ddlDriverOrderCounts.SelectedValue;
            searchDic["carType"] = this.ddlCarType.SelectedValue;
            // The area is always read from the hidden fields here, whatever the checkbox state.
            // InitSearch and btnExport_Click instead choose between hidden fields and selects.
            searchDic["province"] = this.hfProvince.Value;
            searchDic["city"] = this.hfCity.Value;
            searchDic["village"] = this.hfVillage.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["validateStatus"] = this.ddValidateStatus.SelectedValue;
            searchDic["invitedriver"] = this.ddlInviteDriver.SelectedValue;
            searchDic["isValidate"] = this.ddIsValidate.SelectedValue;
            searchDic["isBlock"] = this.ddIsBlock.SelectedValue;
            searchDic["userLeavelId"] = this.ddlDriverLeavel.SelectedValue;
            // check is only ever written as "1". Because searchDic starts empty on each request,
            // an unticked box leaves the key out entirely.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            Session[pageCode] = searchDic;
            this.BindData();
        }
        /// <summary>
        /// Builds the service filter from searchDic, chooses the page size and sort order, fetches
        /// one page, and renders the pager.
        /// </summary>
        public void BindData()
        {
            int pageIndex = searchDic["page"].ToInt(1);
            // A pageSize query value is stored in a cookie so later requests without it reuse it.
            // Either way, GetPageSize picks the size: the cookie value if it parses as a positive
            // number, else the fallback, which is 30 here.
            string pageSize = DTRequest.GetString("pageSize");
            int _pagesize = 0;
            if (string.IsNullOrEmpty(pageSize))
            {
                _pagesize = GetPageSize(30);
            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                _pagesize = GetPageSize(pageSize.ToInt());
            }
            // Only active filters are copied into search. A dropdown value of -1 means "any" and
            // is skipped: lock "-1" adds nothing, while lock "0" adds islock=0. Some keys are
            // renamed for the service: key becomes name, lock becomes islock, invitedriver becomes
            // invitedrivercount.
            Dictionary<string, string> search = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                search.Add("name", searchDic["key"]);
            }
            if (searchDic["lock"].ToInt() > -1)
            {
                search.Add("islock", searchDic["lock"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                search.Add("status", searchDic["status"]);
            }
            if (searchDic["carType"].ToInt() > -1)
            {
                search.Add("carType", searchDic["carType"]);
            }
            if (searchDic["baseInfoStatus"].ToInt() > -1)
            {
                search.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (searchDic["bondStatus"].ToInt() > -1)
            {
                search.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (searchDic["trainStatus"].ToInt() > -1)
            {
                search.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (searchDic["DriverQuality"].ToInt() > -1)
            {
                search.Add("DriverQuality", searchDic["DriverQuality"]);
            }
            if (searchDic["WorkStatus"].ToInt() > -1)
            {
                search.Add("WorkStatus", searchDic["WorkStatus"]);
            }
            if (searchDic["ServiceStatus"].ToInt() > -1)
            {
                search.Add("ServiceStatus", searchDic["ServiceStatus"]);
            }
            if (searchDic["SettledStatus"].ToInt() > -1)
            {
                search.Add("SettledStatus", searchDic["SettledStatus"]);
            }
            if (searchDic["validateStatus"].ToInt() > -1)
            {
                search.Add("validateStatus", searchDic["validateStatus"]);
            }
            if (searchDic["isValidate"].ToInt() > -1)
            {
                search.Add("isValidate", searchDic["isValidate"]);
            }
            if (searchDic["invitedriver"].ToInt() > -1)
            {
                search.Add("invitedrivercount", searchDic["invitedriver"]);
            }
            if (searchDic["isBlock"].ToInt() > -1)
            {
                search.Add("isBlock", searchDic["isBlock"]);
            }
            // The province value is a record id, which CityService.GetModel turns into a name
            // before filtering. For example, "12" becomes the name of record 12, and "-1" adds no
            // filter.
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                var province = "-1";
                if (searchDic["province"].ToInt() != -1)
                {
                    province = new CityService().GetModel(searchDic["province"].ToInt()).name;
                }
                search.Add("province", province);
            }
            // An admin with an area set is always limited to that city, whatever the user picked.
            // A comma-separated area such as "A,B" filters on "A" only.
            var adminCity = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(adminCity))
            {
                if (adminCity.Contains(","))
                {
                    search.Add("city", adminCity.Split(',')[0]);
                }
                else
                {
                    search.Add("city", adminCity);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
                {
                    var city = "-1";
                    if (searchDic["city"].ToInt() != -1)
                    {
                        city = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    }
                    search.Add("city", city);
                }
            }

            // The village is skipped when empty or "0", whereas province and city treat "-1" as
            // the "any" value.
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                var village = "-1";
                if (searchDic["village"].ToInt() != -1)
                {
                    village = new CityService().GetModel(searchDic["village"].ToInt()).name;
                }
                search.Add("village", village);
            }
            // A start date is added only when it parses, and it is passed on as
            // DateTime.ToString() text in the current culture. Text that does not parse adds no
            // start filter.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime starTime;
                if (!DateTime.TryParse(searchDic["star"], out starTime))
                {
                    starTime = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out starTime);
                    search.Add("star", starTime.ToString());
                }
            }
            // The end filter is sent as the day after the entered value. A date-only entry for day
            // D therefore becomes midnight at the start of day D+1.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endTime;
                if (DateTime.TryParse(searchDic["end"], out endTime))
                {
                    DateTime.TryParse(searchDic["end"], out endTime);
                    search.Add("end", endTime.AddDays(1).ToString());
                }
            }
            // Skips the Guid.Empty placeholder that BindDriverLeavel puts at the top of the level
            // list, as well as an empty value.
            if (searchDic.ContainsKey("userLeavelId") && !searchDic["userLeavelId"].Equals(System.Guid.Empty.ToString()) && !searchDic["userLeavelId"].Equals(""))
            {
                search.Add("userLeavelId", searchDic["userLeavelId"]);
            }
          
                 // The default dictionary comparer is case-sensitive, so this cartype key can sit
                 // beside a carType key from the dropdown. If the name lookup returns nothing, the
                 // key is added with a null value.
                 if (ChkUserRole(pageCode, ActionEnum.View.ToString()))
                {
                    var id = new CarTypeDictionaryService().GetCarIdByName(carType)?.code;
                    search.Add("cartype", id == null ? null : id.ToString());
                }
            // The order clause is chosen from the dropdown as it stands now. On a GET, InitSearch
            // has already restored it from searchDic. Value "1" sorts by totalAmount descending,
            // "2" ascending, and anything else by createTime descending.
            string orderBy = " order by createTime desc";
            if (ddlDriverOrderCounts.SelectedValue == "1")
            {
                orderBy = " order by totalAmount desc";
            }
            else if (ddlDriverOrderCounts.SelectedValue == "2")
            {
                orderBy = " order by totalAmount asc";
            }
            // Returns one page of items together with TotalItems, the total match count the pager
            // needs.
            var pageResult = AppService.UserBusinessService.GetDriverList(pageIndex, _pagesize, search, orderBy);

            driverList = pageResult.Items;
            this.ddltxtPageNum.SelectedValue = _pagesize.ToString();
            //绑定页码 
            string pageUrl = Utils.CombUrlTxt("driver_list.aspx", "page={0}", "__id__");
            // The pager links point back to this page with a page parameter, which InitSearch
            // copies into the saved search on the next GET.
            PageContent.InnerHtml = Utils.OutPageList(_pagesize, pageIndex, pageResult.TotalItems, pageUrl, 8);
        }
        /// <summary>
        /// Puts a placeholder with code -1 at the top of the list, so choosing it matches
        /// BindData's "-1 means any car type" rule.
        /// </summary>
        private void BindCarDropData()
        {
            var list = new CarTypeDictionaryService().GetList().ToList();
            list.Insert(0, new CarTypeDictionary() { code = -1, name = "车型" });
            this.ddlCarType.DataSource = list;
            this.ddlCarType.DataTextField = "name";
            this.ddlCarType.DataValueField = "code";
            this.ddlCarType.DataBind();
        }
        /// <summary>
        /// Puts a Guid.Empty placeholder at the top of the list. BindData recognises it and applies
        /// no level filter.
        /// </summary>
        void BindDriverLeavel()
        {
            var list = new UserLeavelService().GetList().ToList();
            list.Insert(0, new UserLeavel() { id = Guid.Empty, leavelName = "推送等级" });
            this.ddlDriverLeavel.DataSource = list;
            this.ddlDriverLeavel.DataTextField = "leavelName";
            this.ddlDriverLeavel.DataValueField = "id";
            this.ddlDriverLeavel.DataBind();
        }
        public string GetIsValidate(bool isValidateType)
        {
            if (isValidateType)
                return "已上传";
            else
                return "未上传";
        }


        public int GetFinishedCount(string driverid)
        {
            return new RENVENIX.Content.Service.OrderService().DriverFinishedOrder(driverid);
        }
        /// <summary>
        /// Codes 1 to 3 map to their own labels. Every other value, including 0 and negatives, gets
        /// the default label.
        /// </summary>
        public string GetDriverValidate(int validateStatus)
        {
            switch (validateStatus)
            {
                case 1:
                    return "待验证";
                case 2:
                    return "验证通过";
                case 3:
                    return "验证不通过";
                default:
                    return "无图片";
            }
        }

        /// <summary>
        /// 司机服务等级
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDriverLeavel(Guid id)
        {
            // The null-conditional operator makes this return null, not throw, when no level is
            // found for the driver.
            return new UserLeavelService().getLevelModelByUserId(id.ToString())?.leavelName;
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
        }
        public decimal GetDriverScore(Guid id)
        {
            return new CommentService().GetDriverStar(id);
        }
        /// <summary>
        /// Computes a 0-to-100 service score from three rates, each capped at 100 and weighted 50,
        /// 15 and 35, then rounded to two decimals. A zero denominator makes that rate 0. Example:
        /// 8 five-star orders out of 10 finished gives 80, worth 40 points. 6 of 12 monthly orders
        /// gives 50, worth 17.5. totalMonth 12 over nowDayCount 24 gives 0.5, worth 0.075. The
        /// total is 57.575, which rounds to 57.58.
        /// </summary>
        public decimal GetDriverServiceScore(string UUID)
        {
            int Recent7Days = new OrderService().GetDriverOrderByDayCount(UUID);
            int Recent30Days = new OrderService().GetDriverOrderByMonthCount(UUID);
            int FinishedOrderCount = new OrderService().DriverFinishedOrder(UUID);
            int FiveStarOrderCount = new OrderService().DriverFinishedFiveStarOrder(UUID);
            int totalDay = new OrderService().GetDriverTotalOrderByDayCount(UUID);
            int totalMonth = new OrderService().GetDriverTotalOrderByMonthCount(UUID);
            decimal Recent30DaysRate = totalMonth == 0 ? 0 : ((decimal)Recent30Days / (decimal)totalMonth) * 100;
            decimal ValidOrderRate = FinishedOrderCount == 0 ? 0 : (decimal)FiveStarOrderCount / (decimal)FinishedOrderCount * 100;
            var driverModel = new UserBusinessService().GetById(UUID);
            var nowDayCount = new PushOrderRecordLogService().GetByMobileId(driverModel.mobileId);
            // This rate is a plain ratio of the two counts, with no multiplication by 100. The cap
            // at 100 and the division by 100 in the score formula still apply to it.
            decimal PushedOrderRate = nowDayCount == 0 ? 0 : (decimal)totalMonth / (decimal)nowDayCount;
            if (PushedOrderRate > 100)
            {
                PushedOrderRate = 100;
            }
            if (Recent30DaysRate > 100)
            {
                Recent30DaysRate = 100;
            }
            if (ValidOrderRate > 100)
            {
                ValidOrderRate = 100;
            }
            // Math.Round on a decimal rounds halves to even by default, which is why 57.575
            // becomes 57.58.
            decimal Score = Math.Round((ValidOrderRate / 100) * 50 + (PushedOrderRate / 100) * 15 + (Recent30DaysRate / 100) * 35, 2);
            return Score;
        }

        /// <summary>
        /// A cookie value of "50" returns 50. Values such as "0", "-5", "abc" or a missing cookie
        /// return _default_size.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
            {
                if (pagesize > 0)
                {
                    return pagesize;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// Runs the export with the current control values, saves them as the page's search, and
        /// writes one table of up to 10000 rows from page 1. Fewer filters reach the query than in
        /// BindData: validateStatus, isValidate, isBlock, invitedriver, province, village, the
        /// dates and the level are saved but not added to search.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Starts from the saved search so keys not set here, such as star, end and
            // userLeavelId, stay in the dictionary stored back to Session.
            searchDic = Session[pageCode] as Dictionary<string, string> ?? searchDic;
            searchDic["validateStatus"] = this.ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = this.ddIsValidate.SelectedValue;
            searchDic["isBlock"] = this.ddIsBlock.SelectedValue;
            searchDic["baseInfoStatus"] = this.ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = this.ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = this.ddlTrainStatus.SelectedValue;
            searchDic["DriverQuality"] = this.ddlQuality.SelectedValue;
            searchDic["WorkStatus"] = this.ddlWorkStatus.SelectedValue;
            searchDic["ServiceStatus"] = this.ddlServiceStatus.SelectedValue;
            searchDic["SettledStatus"] = this.ddlSettledStatus.SelectedValue;
            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["status"] = this.ddlPass.SelectedValue;
            searchDic["carType"] = this.ddlCarType.SelectedValue;
            searchDic["driverOrderCounts"] = this.ddlDriverOrderCounts.SelectedValue;
            searchDic["invitedriver"] = this.ddlInviteDriver.SelectedValue;
            // Unlike LoadSearch, the area here comes from the hidden fields only when the box is
            // ticked, and from the selects otherwise.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
                searchDic["province"] = hfProvince.Value;
                searchDic["city"] = hfCity.Value;
                searchDic["village"] = hfVillage.Value;
            }
            else
            {
                searchDic["province"] = this.selProvince.Value;
                searchDic["village"] = this.selVil.Value;
                searchDic["city"] = this.selCity.Value;
            }
            Session[pageCode] = searchDic;
            int pageIndex = searchDic["page"].ToInt(1);
            // The export ignores the remembered list page size and always uses 10000.
            int _pagesize = 10000;
            Dictionary<string, string> search = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                search.Add("name", searchDic["key"]);
            }
            if (searchDic["lock"].ToInt() > -1)
            {
                search.Add("islock", searchDic["lock"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                search.Add("status", searchDic["status"]);
            }
            if (searchDic["carType"].ToInt() > -1)
            {
                search.Add("carType", searchDic["carType"]);
            }
            if (searchDic["baseInfoStatus"].ToInt() > -1)
            {
                search.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (searchDic["bondStatus"].ToInt() > -1)
            {
                search.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (searchDic["trainStatus"].ToInt() > -1)
            {
                search.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (searchDic["DriverQuality"].ToInt() > -1)
            {
                search.Add("DriverQuality", searchDic["DriverQuality"]);
            }
            if (searchDic["WorkStatus"].ToInt() > -1)
            {
                search.Add("WorkStatus", searchDic["WorkStatus"]);
            }
            if (searchDic["ServiceStatus"].ToInt() > -1)
            {
                search.Add("ServiceStatus", searchDic["ServiceStatus"]);
            }
            if (searchDic["SettledStatus"].ToInt() > -1)
            {
                search.Add("SettledStatus", searchDic["SettledStatus"]);
            }
            // An admin tied to an area always filters by that city, as in BindData. Otherwise the
            // city filter is applied here only when the area checkbox is ticked. The id is
            // resolved to a name in the same way as in BindData.
            var adminCity = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(adminCity))
            {
                search.Add("city", adminCity.Split(',')[0]);
            }
            else if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
            {
                if (isCheckArea.Checked)
                {
                    var city = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    search.Add("city", city);
                }
            }
            // The same role rule as in BindData forces the cartype filter from the carType
            // constant.
            if (ChkUserRole(pageCode, ActionEnum.View.ToString()))
            {
                var id = new CarTypeDictionaryService().GetCarIdByName(carType)?.code;
                search.Add("cartype", id == null ? null : id.ToString());
            }
            // The export always sorts by createTime descending, ignoring the order dropdown.
            var pageResult = AppService.UserBusinessService.GetDriverList(pageIndex, _pagesize, search, " order by createTime desc");
            //新建一个datatable
            DataTable dt = new DataTable();

            // Column order matters, because each row is filled by index from 0 to 12 below.
            dt.Columns.Add("姓名");
            dt.Columns.Add("手机");
            dt.Columns.Add("车牌号");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("驾照号码");
            dt.Columns.Add("城市");
            dt.Columns.Add("车型");
            dt.Columns.Add("基础信息审核");
            dt.Columns.Add("保证金状态");
            dt.Columns.Add("培训");
            dt.Columns.Add("认证");
            dt.Columns.Add("启用状态");
            dt.Columns.Add("服务分");
            // Status codes go through GetCarName, GetUserPassName and GetUserLockName, so the
            // sheet shows labels rather than raw values.
            foreach (var item in pageResult.Items)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.carNo;
                dr[3] = item.createTime;
                dr[4] = item.driveNo;
                dr[5] = item.city;
                dr[6] = GetCarName(item.carType);
                dr[7] = GetUserPassName(item.baseInfoStatus);
                dr[8] = GetUserPassName(item.bondStatus);
                dr[9] = GetUserPassName(item.trainStatus);
                dr[10] = GetUserPassName(item.status);
                dr[11] = GetUserLockName(item.isBlock);
                dr[12] = item.serviceScore;
                dt.Rows.Add(dr);
            }

            ExportExcel(dt, "司机列表");
        }

        /// <summary>
        /// Page_Load hides this button on every request. When it runs, it exports every matching
        /// driver through GetAllDriverList, with no paging, no area or role filters and no service
        /// score column.
        /// </summary>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            // searchDic is new on this postback, so the dictionary saved to Session holds only the
            // keys written here.
            searchDic["validateStatus"] = this.ddValidateStatus.SelectedValue;
            searchDic["isValidate"] = this.ddIsValidate.SelectedValue;
            searchDic["isBlock"] = this.ddIsBlock.SelectedValue;
            searchDic["baseInfoStatus"] = this.ddlBaseInfoStatus.SelectedValue;
            searchDic["bondStatus"] = this.ddlBondStatus.SelectedValue;
            searchDic["trainStatus"] = this.ddlTrainStatus.SelectedValue;
            searchDic["DriverQuality"] = this.ddlQuality.SelectedValue;
            searchDic["WorkStatus"] = this.ddlWorkStatus.SelectedValue;
            searchDic["ServiceStatus"] = this.ddlServiceStatus.SelectedValue;
            searchDic["SettledStatus"] = this.ddlSettledStatus.SelectedValue;
            searchDic["lock"] = this.ddlLock.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["status"] = this.ddlPass.SelectedValue;
            searchDic["carType"] = this.ddlCarType.SelectedValue;
            searchDic["city"] = this.selCity.Value;
            searchDic["village"] = this.selVil.Value;
            Session[pageCode] = searchDic;
            Dictionary<string, string> search = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                search.Add("name", searchDic["key"]);
            }
            if (searchDic["lock"].ToInt() > -1)
            {
                search.Add("islock", searchDic["lock"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                search.Add("status", searchDic["status"]);
            }
            if (searchDic["carType"].ToInt() > -1)
            {
                search.Add("carType", searchDic["carType"]);
            }
            if (searchDic["baseInfoStatus"].ToInt() > -1)
            {
                search.Add("baseInfoStatus", searchDic["baseInfoStatus"]);
            }
            if (searchDic["bondStatus"].ToInt() > -1)
            {
                search.Add("bondStatus", searchDic["bondStatus"]);
            }
            if (searchDic["trainStatus"].ToInt() > -1)
            {
                search.Add("trainStatus", searchDic["trainStatus"]);
            }
            if (searchDic["DriverQuality"].ToInt() > -1)
            {
                search.Add("DriverQuality", searchDic["DriverQuality"]);
            }
            if (searchDic["WorkStatus"].ToInt() > -1)
            {
                search.Add("WorkStatus", searchDic["WorkStatus"]);
            }
            if (searchDic["ServiceStatus"].ToInt() > -1)
            {
                search.Add("ServiceStatus", searchDic["ServiceStatus"]);
            }
            if (searchDic["SettledStatus"].ToInt() > -1)
            {
                search.Add("SettledStatus", searchDic["SettledStatus"]);
            }
            var pageResult = AppService.UserBusinessService.GetAllDriverList(search, " order by createTime desc");
            //新建一个datatable
            DataTable dt = new DataTable();

            dt.Columns.Add("姓名");
            dt.Columns.Add("手机");
            dt.Columns.Add("车牌号");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("驾照号码");
            dt.Columns.Add("注册城市");
            dt.Columns.Add("车型");
            dt.Columns.Add("基础信息审核");
            dt.Columns.Add("保证金状态");
            dt.Columns.Add("培训");
            dt.Columns.Add("认证");
            dt.Columns.Add("启用状态");
            foreach (var item in pageResult)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.carNo;
                dr[3] = item.createTime;
                dr[4] = item.driveNo;
                dr[5] = item.city;
                dr[6] = GetCarName(item.carType);
                dr[7] = GetUserPassName(item.baseInfoStatus);
                dr[8] = GetUserPassName(item.bondStatus);
                dr[9] = GetUserPassName(item.trainStatus);
                dr[10] = GetUserPassName(item.status);
                dr[11] = GetUserLockName(item.isBlock);
                dt.Rows.Add(dr);
            }
            // Sets the shared static value that ToAjax hands back to any later caller in the same
            // application domain.
            DivState = "116.282115,40.043345-116.282115,40.043345-116.282115,40.043345-";
            ExportExcel(dt, "司机列表");
        }

        /// <summary>
        /// 审核等级调整（手动）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnReshedDriverLeavel_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> search = new Dictionary<string, string>();
            // Recalculates the level for every driver in the level correlation list, loading each
            // user by id before calling SetDriverLeavelInfo. LoadSearch then rebinds the list with
            // the current filters. Page_Load hides this button on every request.
            List<UserLeavelCorrelation> list = new UserLeavelCorrelationService().GetUserLeavel();
            foreach (UserLeavelCorrelation item in list)
            {
                var userModel = new UserBusinessService().GetById(item.useId.ToString());
                new UserBusinessService().SetDriverLeavelInfo(userModel);
            }
            LoadSearch();
        }
        /// <summary>
        /// Exposed as an ASP.NET page method that client script can call, and it needs no page
        /// instance because it is static. It returns whatever btnExportAll_Click last stored, or an
        /// empty string before any export-all has run.
        /// </summary>
        [WebMethod]
        public static string ToAjax()
        {
            return DivState;
        }

        /// <summary>
        /// 司机冻结
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnFreez_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 司机解冻
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnThaw_Click(object sender, EventArgs e)
        {
        }
    }
}
