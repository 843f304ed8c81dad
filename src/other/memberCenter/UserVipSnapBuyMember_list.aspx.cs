/*
 * Lists VIP purchase log records for an admin and lets them filter by phone number, city, date
 * range, worker type, a recent-day/count pair, charge type and a VIP flag. Control values are
 * copied into searchDic, which is saved in Session under pageCode. On first load InitSearch
 * restores it, taking the page number from the query string. BindData turns searchDic into the
 * parms dictionary passed to UserVIPSnapBuyLogService for the totals and one page of rows. The
 * export handler builds the same parms itself and writes every matching row to an Excel table,
 * while page size lives in a cookie that txtPageNum changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other.memberCenter
{
    public partial class UserVipSnapBuyMember_list : ManagePage
    {
        /// <summary>
        /// Used both as the Session key for the saved search and as the cookie name for page size,
        /// so renaming it loses saved criteria and sizes.
        /// </summary>
        public string pageCode = "UserVipSnapBuyMember_list";
        /// <summary>
        /// BindData reads key, page, city, star, end, orderNum and freetype through the indexer, so
        /// all of them must be present. LoadSearch always sets them, while check and cbvip appear
        /// only when their boxes are ticked.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// Holds the rows of the current page after BindData has run.
        /// </summary>
        public List<UserVIPSnapBuyLog> WorkerVIPSetting = new List<UserVIPSnapBuyLog>();

        private string cityName = string.Empty;
        public int totalUserVipCountAsSo = 0;
        public int totalUserVipCount = 0; //开通会费工人总数
        public int totalFreeUserVipCount = 0;  //剩余免费会费工人总数
        public decimal totalSumAmount = 0.00M;//会费总金额
        public decimal totalSumAmountAsSo = 0.00M;//会费总金额
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET restores the search; on postbacks the button and text-change
            // handlers decide what to load.
            if (!IsPostBack)
            {
                this.InitSearch();
            }
        }
        #region 搜索事件

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search always starts again at page 1, because LoadSearch writes page "1".
            this.LoadSearch();
        }
        private void LoadSearch()
        {
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            // A hidden city value of "0" is replaced by the fixed code "101001" before it is
            // stored.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["WorkerType"] = ddlOpenCar.SelectedValue; //开通工种
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;//绑定时间
            searchDic["freetype"] = ddlFreeType.SelectedValue;  //充值类型
            searchDic["orderNum"] = txtNum.Text;//开通会费工人
            // searchDic is a fresh dictionary on each request, so an unticked box simply leaves
            // its key out, and BindData then adds no filter for it.
            if (this.isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            if (this.cbvip.Checked)
            {
                searchDic["cbvip"] = "1";
            }
            // The key was just set, so this always runs. If the stored value is not among the
            // items, IndexOf returns -1, which clears the selection.
            if (searchDic.ContainsKey("WorkerType"))
            {
                this.ddlOpenCar.SelectedIndex = this.ddlOpenCar.Items.IndexOf(this.ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
            }
            // Saving the criteria lets InitSearch rebuild the same search after a pager link or
            // the redirect from txtPageNum_TextChanged.
            this.Session[pageCode] = searchDic;
            this.BindData();

        }

        private void InitSearch()
        {
            // With no saved search, the first visit searches with the controls' initial values and
            // stores them.
            if (this.Session[pageCode] == null)
            {
                this.LoadSearch();
            }
            else
            {
                searchDic = this.Session[pageCode] as Dictionary<string, string>;
                // Pager links built in BindData carry page={n}, which overrides the saved page
                // number here.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                this.txtKey.Text = searchDic["key"];
                // The city is put back into hfCity when area filtering was on, and into selCity
                // otherwise, although the stored value always came from hfCity.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    this.hfCity.Value = searchDic["city"];
                }
                else
                {
                    this.selCity.Value = searchDic["city"];
                }
                this.txtStar.Text = searchDic["star"];
                this.txtEnd.Text = searchDic["end"];
                this.txtNum.Text = searchDic["orderNum"];
                if (searchDic.ContainsKey("cbvip") && searchDic["cbvip"] == "1")
                {
                    this.cbvip.Checked = true;
                }
                if (searchDic.ContainsKey("WorkerType") && !string.IsNullOrEmpty(searchDic["WorkerType"]))
                {
                    // The list must be bound before FindByValue can locate the saved worker type
                    // id.
                    DropDownListBind();
                    this.ddlOpenCar.SelectedIndex = this.ddlOpenCar.Items.IndexOf(this.ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
                }
                if (searchDic.ContainsKey("recentDay"))
                {
                    this.ddlRecentDay.SelectedIndex = this.ddlRecentDay.Items.IndexOf(this.ddlRecentDay.Items.FindByValue(searchDic["recentDay"]));
                }
                if (searchDic.ContainsKey("freetype"))
                {
                    this.ddlFreeType.SelectedIndex = this.ddlFreeType.Items.IndexOf(this.ddlFreeType.Items.FindByValue(searchDic["freetype"]));
                }
                if (this.isCheckArea.Checked)
                {
                    searchDic["check"] = "1";
                }
                if (this.cbvip.Checked)
                {
                    searchDic["cbvip"] = "1";
                }
                this.BindData();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// Builds parms from searchDic, then fills the totals, WorkerVIPSetting, the pager HTML and
        /// the worker-type list. Callers must have filled searchDic first.
        /// </summary>
        public void BindData()
        {
            Dictionary<string, string> parms = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                UserBusiness user = new UserBusinessService().GetByTel(searchDic["key"]);
                // When no user has that phone number, Guid.Empty is still sent as userId, so the
                // filter is not dropped.
                string userId = user != null ? user?.id.ToString() : Guid.Empty.ToString();
                parms.Add("userId", userId);
            }

            // Page number from searchDic, with 1 given as the fallback.
            int _page = searchDic["page"].ToInt(1);
            int PageSize = GetPageSize(10);
            Manager CurrentUser = ManagerUtils.GetCurrentUser();

            // With area filtering on, a chosen city is sent as userids if the manager has no area
            // or their area text contains that city name; otherwise mycity is set to "1". With
            // area filtering off, a manager with an area is limited by mycity set to that area.
            if (this.isCheckArea.Checked)
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0" && searchDic["city"] != "请选择")
                {
                    string cityName = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    if (!string.IsNullOrEmpty(CurrentUser.areaname))
                    {
                        if (CurrentUser.areaname.Contains(cityName))
                        {
                            // Drops the final character of the city name, so a four-character name
                            // is sent as its first three characters.
                            parms.Add("userids", cityName.Substring(0, cityName.Length - 1));
                        }
                        else
                        {
                            parms.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        parms.Add("userids", cityName.Substring(0, cityName.Length - 1));
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(CurrentUser.areaname))
                {
                    parms.Add("mycity", CurrentUser.areaname);
                }
            }

            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime starttime;
                // Start text that does not parse adds no start filter.
                if (!DateTime.TryParse(searchDic["star"], out starttime))
                {
                    starttime = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out starttime);
                    parms.Add("star", starttime.ToString());
                }
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endtime;
                if (DateTime.TryParse(searchDic["end"], out endtime))
                {
                    DateTime.TryParse(searchDic["end"], out endtime);
                    // The end day is moved forward one day, so the bound sent is the start of the
                    // day after the one entered.
                    parms.Add("end", endtime.AddDays(1).ToString());
                }
            }
            // Guid.Empty is the value of the "请选择工种" placeholder added by DropDownListBind, so
            // choosing it means no worker-type filter. Otherwise the selected id is turned into
            // the numeric worker code, and an id with no match gives an empty string.
            if (searchDic.ContainsKey("WorkerType") && !searchDic["WorkerType"].Equals("") && !searchDic["WorkerType"].Equals(Guid.Empty.ToString()))
            {
                int? code = new WorkerTypeDictionaryService().GetModelById(StringExt.ToGuid(searchDic["WorkerType"]))?.code;
                parms.Add("WorkerType", code.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                // Sent as "recentDay|orderNum", so a recent-day value of 7 with count 3 becomes
                // "7|3". It is only sent when a count has been typed.
                parms.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }

            // A charge type of "-1" means any type and adds no filter.
            if (!string.IsNullOrEmpty(searchDic["freetype"]) && searchDic.ContainsKey("freetype") && !searchDic["freetype"].Equals("") && !searchDic["freetype"].Equals("-1"))
            {
                parms.Add("freetype", searchDic["freetype"].ToString());
            }
            if (searchDic.ContainsKey("cbvip") && !string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                parms.Add("cbvip", searchDic["cbvip"]);
            }

            totalSumAmount = new UserVIPSnapBuyLogService().GetTotalAmount(parms);
            totalSumAmountAsSo = new UserVIPSnapBuyLogService().GetTotalAmountAsSo(parms);
            // Unlike the two amounts above, this count ignores parms and is the size of the whole
            // list returned by GetTotalVipCount.
            totalUserVipCount = new UserVIPSnapBuyLogService().GetTotalVipCount().Count;

            // Newest records come first.
            Page<UserVIPSnapBuyLog> list = new UserVIPSnapBuyLogService().Page(_page, PageSize, parms, " order by createtime desc");
            WorkerVIPSetting = list.Items;
            txtPageNum.Text = PageSize.ToString();
            // Pager links point back to this page with page={0}. InitSearch reads that value on
            // the next load.
            string pageUrl = Utils.CombUrlTxt("UserVipSnapBuyMember_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(PageSize, _page, list.TotalItems, pageUrl, 8);
            // Rebinding the worker-type list here means it has items on every load that reaches
            // BindData.
            this.DropDownListBind();

        }

        /// <summary>
        /// The per-row helpers below each create a new service and query by id. Missing records
        /// give null where the return type allows it.
        /// </summary>
        public string GetDeviceNameByUserid(string id)
        {
            return new UserBusinessService().GetById(id)?.name;
        }
        public string GetDeviceTelByUserid(string id)
        {
            return new UserBusinessService().GetById(id)?.tel;
        }
        public string GetAddSnapCountByUserid(string id)
        {
            return new SnapOrderTblService().GetWorkerAddTotalCount(id).ToString();
        }
        public DateTime GetDeviceTimeByUserid(string id)
        {
            UserBusiness userBusiness = new UserBusinessService().GetById(id);
            // A missing user yields the current time rather than null.
            return userBusiness == null ? DateTime.Now : userBusiness.createTime;
        }

        public string GetDeviceWorkerTypeByUserid(string id)
        {
            // The user's carType code is mapped to the worker type's display name.
            int? WorkerType = new UserBusinessService().GetById(id)?.carType;
            return new WorkerTypeDictionaryService().GetModelByWorkerCode(WorkerType.ToString())?.name;
        }
        #endregion
        //导出
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Captures and saves the criteria the same way as LoadSearch, but builds parms
            // separately. Changes to the filters must be made here and in BindData alike, or the
            // export will differ from the list.
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["WorkerType"] = ddlOpenCar.SelectedValue; //开通工种
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;//绑定时间
            searchDic["freetype"] = ddlFreeType.SelectedValue;  //充值类型
            searchDic["orderNum"] = txtNum.Text;//开通会费工人
            if (this.isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            if (this.cbvip.Checked)
            {
                searchDic["cbvip"] = "1";
            }
            if (searchDic.ContainsKey("WorkerType"))
            {
                this.ddlOpenCar.SelectedIndex = this.ddlOpenCar.Items.IndexOf(this.ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
            }
            this.Session[pageCode] = searchDic;

            Dictionary<string, string> parms = new Dictionary<string, string>();

            if (searchDic.Keys.Contains("key") && !string.IsNullOrEmpty(searchDic["key"]))
            {
                UserBusiness user = new UserBusinessService().GetByTel(searchDic["key"]);
                string userId = user != null ? user?.id.ToString() : Guid.Empty.ToString();
                parms.Add("userId", userId);
            }

            Manager CurrentUser = ManagerUtils.GetCurrentUser();

            if (this.isCheckArea.Checked)
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0" && searchDic["city"] != "请选择")
                {
                    string cityName = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    if (!string.IsNullOrEmpty(CurrentUser.areaname))
                    {
                        if (CurrentUser.areaname.Contains(cityName))
                        {
                            parms.Add("userids", cityName.Substring(0, cityName.Length - 1));
                        }
                        else
                        {
                            parms.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        parms.Add("userids", cityName.Substring(0, cityName.Length - 1));
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(CurrentUser.areaname))
                {
                    parms.Add("mycity", CurrentUser.areaname);
                }
            }

            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime starttime;
                DateTime.TryParse(searchDic["star"], out starttime);
                parms.Add("star", starttime.ToString());
            }

            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endtime;
                DateTime.TryParse(searchDic["end"], out endtime);
                parms.Add("end", endtime.AddDays(1).ToString());
            }
            if (searchDic.ContainsKey("WorkerType") && !searchDic["WorkerType"].Equals("") && !searchDic["WorkerType"].Equals(Guid.Empty.ToString()))
            {
                int? code = new WorkerTypeDictionaryService().GetModelById(StringExt.ToGuid(searchDic["WorkerType"]))?.code;
                parms.Add("WorkerType", code.ToString());
            }

            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                parms.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["freetype"]) && searchDic.ContainsKey("freetype") && !searchDic["freetype"].Equals("") && !searchDic["freetype"].Equals("-1"))
            {
                parms.Add("freetype", searchDic["freetype"].ToString());
            }
            if (searchDic.ContainsKey("cbvip") && !string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                parms.Add("cbvip", searchDic["cbvip"]);
            }
            // A single page of 5000000 rows is requested so that all matching records come back in
            // one call.
            Page<UserVIPSnapBuyLog> list = new UserVIPSnapBuyLogService().Page(1, 5000000, parms, " order by createtime desc");

            // Columns are filled by index below, so their order here fixes which value lands in
            // which column.
            DataTable dt = new DataTable();
            dt.Columns.Add("工人姓名");
            dt.Columns.Add("开始时间");
            dt.Columns.Add("结束时间");
            dt.Columns.Add("有效天数");
            dt.Columns.Add("金额");
            foreach (var item in list.Items)
            {
                DataRow dr = dt.NewRow();
                // Each row queries the user again, and a missing user gives an empty name.
                dr[0] = new UserBusinessService().GetById(item.userId.ToString())?.name ?? string.Empty;
                dr[3] = item.serviceDays;
                dr[4] = item.amount;
                dt.Rows.Add(dr);
            }
            ExportExcel(dt, "工人会费绑定列表");

        }
        /// <summary>
        /// A cookie value that is not a whole number, or is zero or negative, falls back to the
        /// given default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _size;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _size))
            {
                if (_size > 0)
                {
                    return _size;
                }
            }
            return _default_size;
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _num;
            // Text that is not a positive number leaves the stored size unchanged.
            if (int.TryParse(this.txtPageNum.Text.Trim(), out _num))
            {
                if (_num > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _num.ToString(), 14400);
                }
            }
            // The redirect reloads the page without a postback, so InitSearch restores the saved
            // search and BindData uses the new size.
            Response.Redirect("UserVipSnapBuyMember_list.aspx");
        }
        public string GetDriverCity(Guid id)
        {
            return new UserBusinessService().GetById(id.ToString())?.city;
        }
        /// <summary>
        /// This Guid overload reads the user's FreeSnapCount, while the string overload further
        /// down asks OrderService for a count.
        /// </summary>
        public string GetDriverSnapCount(Guid id)
        {
            return new UserBusinessService().GetById(id.ToString())?.FreeSnapCount.ToString();
        }
        public string GetDriverSnapCount2(Guid id)
        {
            return new UserBusinessService().GetById(id.ToString())?.FreeSnapCount2.ToString();
        }
        public UserBusiness GetDriver(Guid id)
        {
            return new UserBusinessService().GetById(id.ToString());
        }
        public int GetFinishedCount(string driverid)
        {
            return new OrderService().WorkerFinishedOrder(driverid);
        }

        public int GetDriverFinishedCount(string driverid)
        {
            return new OrderService().DriverFinishedOrder(driverid);
        }
        public int GetSnapCount(string driverid)
        {
            return new OrderService().WorkerSnapOrder(driverid);
        }
        public int GetDriverSnapCount(string driverid)
        {
            return new OrderService().DriverSnapOrder(driverid);
        }
        public decimal? GetGroupAmount(string driverid)
        {
            // driverid is converted to a Guid and used as the id of a WorkerVIPGroupSetting
            // record, whose discountAmount is returned, or null when none exists.
            return new WorkerVIPGroupSettingService().GetModelById(StringExt.ToGuid(driverid))?.discountAmount;
        }

        public void DropDownListBind()
        {
            List<WorkerTypeDictionary> list = new WorkerTypeDictionaryService().GetWorkerListByStatus();
            // The placeholder at index 0 carries Guid.Empty, the value BindData and the export
            // treat as "no worker type".
            list.Insert(0, new WorkerTypeDictionary { id = Guid.Empty, name = "请选择工种" });
            this.ddlOpenCar.DataSource = list;
            this.ddlOpenCar.DataTextField = "name";
            this.ddlOpenCar.DataValueField = "id";
            this.ddlOpenCar.DataBind();
        }
    }
}
