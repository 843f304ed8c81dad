/*
 * Admin list page for worker membership-fee binding records, with a filter form, summary totals,
 * paging and an Excel export. Filter values live as strings in searchDic, which LoadSearch fills
 * from the controls and stores in Session under pageCode. On a first GET, InitSearch copies that
 * saved dictionary back into the controls, so filters survive pager links and the page-size
 * redirect. BindData turns the dictionary into a where dictionary for the service queries.
 * btnExport_Click builds the same where dictionary and writes every matching record to a DataTable
 * instead of one page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;

namespace RENVENIX.Web.admin.other.memberCenter
{
    public partial class Workermember_list : ManagePage
    {
        /// <summary>
        /// Serves as both the Session key for saved filters and the cookie name that holds the page
        /// size.
        /// </summary>
        public string pageCode = "Workermember_list";
        /// <summary>
        /// Holds filter values by key. The "check" and "cbvip" entries exist only when their check
        /// boxes were ticked, and then always hold "1".
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the rows of the current page, filled by BindData from the paged query.
        /// </summary>
        public List<WorkerVIPSettingCorrelation> WorkerVIPSetting = new List<WorkerVIPSettingCorrelation>();
        private string cityName = string.Empty;
        /// <summary>
        /// Set by BindData from the platform VIP count query, using the same filters as the list.
        /// </summary>
        public int totalUserVipCount = 0;
        public int totalFreeUserVipCount = 0;
        public int totalSumAmount = 0;//总金额
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filters are restored only on the first GET. On postbacks, the search and export
            // button handlers rebuild them from the controls.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        /// <summary>
        /// 获取查询参数
        /// </summary>
        private void LoadSearch()
        {
            /*搜索条件*/
            searchDic["key"] = txtKey.Text;
            // A new search always restarts at page 1. Only pager links, through InitSearch, change
            // the page.
            searchDic["page"] = "1";

            // A hidden-field value of "0" is replaced by the fixed code 101001. Any other value,
            // including an empty one, is kept as it is.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["WorkerType"] = ddlOpenCar.SelectedValue;
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["freetype"] = ddlFreeType.SelectedValue;
            searchDic["orderNum"] = txtNum.Text;
            // Unticked boxes add no key, so BindData and InitSearch test these keys with
            // ContainsKey before reading them.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            if (cbvip.Checked)
            {
                searchDic["cbvip"] = "1";
            }
            if (searchDic.ContainsKey("WorkerType"))
            {
                // FindByValue returns null for an unknown value, and IndexOf(null) gives -1. The
                // selection then falls to no item instead of throwing.
                this.ddlOpenCar.SelectedIndex = this.ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
            }

            // Saving here lets InitSearch restore the same filters after a redirect or pager
            // click, where the controls come back empty.
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 根据查询参数初始化查询控件值
        /// </summary>
        private void InitSearch()
        {
            // With no saved search, the control defaults become the search, and LoadSearch also
            // binds the grid.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // The page number from the pager link's query string overrides the saved page.
                // Without it, the saved page (1 after a search) is used.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }

                txtKey.Text = searchDic["key"];
                // The saved city goes to hfCity when area filtering was on, otherwise to the
                // selCity select, matching which control the user was working with.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }

                // These keys are read without ContainsKey because LoadSearch and btnExport_Click
                // always write them before saving to Session.
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                txtNum.Text = searchDic["orderNum"];
                if (searchDic.ContainsKey("cbvip") && searchDic["cbvip"] == "1")
                {
                    cbvip.Checked = true;
                }
                // The dropdown must be bound before selecting, because its items come only from
                // DropDownListBind.
                if (searchDic.ContainsKey("WorkerType") && !string.IsNullOrEmpty(searchDic["WorkerType"]))
                {
                    DropDownListBind();
                    this.ddlOpenCar.SelectedIndex = this.ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
                }
                if (searchDic.ContainsKey("recentDay"))
                {
                    this.ddlRecentDay.SelectedIndex = this.ddlRecentDay.Items.IndexOf(ddlRecentDay.Items.FindByValue(searchDic["recentDay"]));
                }
                if (searchDic.ContainsKey("freetype"))
                {
                    this.ddlFreeType.SelectedIndex = this.ddlFreeType.Items.IndexOf(ddlFreeType.Items.FindByValue(searchDic["freetype"]));
                }
                if (isCheckArea.Checked)
                {
                    searchDic["check"] = "1";
                }
                if (cbvip.Checked)
                {
                    searchDic["cbvip"] = "1";
                }
                // BindData runs here only in the restore branch. The LoadSearch branch has already
                // bound the grid.
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据  worker
        /// </summary>
        public void BindData()
        {
            // Builds the filter set for the service queries. Each key is added only when its
            // filter is active, so leaving a control empty drops that condition.
            Dictionary<string, string> where = new Dictionary<string, string>();
            // The key box is treated as a telephone number. An unknown number still adds a userId
            // filter, using Guid.Empty, instead of dropping the filter.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                UserWorker u = new UserWorkerService().GetByTel(searchDic["key"]);
                string userId = u != null ? u?.id.ToString() : Guid.Empty.ToString();
                where.Add("userId", userId);
            }

            // A missing or non-numeric page falls back to 1.
            int _page = StringExt.ToInt(searchDic["page"], 1);
            int _size = GetPageSize(10);
            Manager manager = ManagerUtils.GetCurrentUser();
            // With area filtering on, the chosen city's name decides the filter. For a manager
            // whose areaname contains that name, or a manager with no areaname, "userids" gets the
            // name without its last character, so a three-character name "ABC" becomes "AB". For
            // any other manager, "mycity" is set to "1".
            if (isCheckArea.Checked)
            {
                // The city value is skipped when it is empty, "0" or the placeholder text, so no
                // area condition is added in those cases.
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0" && searchDic["city"] != "请选择")
                {
                    string area_name = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    if (!string.IsNullOrEmpty(manager.areaname))
                    {
                        if (manager.areaname.Contains(area_name))
                        {
                            where.Add("userids", area_name.Substring(0, area_name.Length - 1));
                        }
                        else
                        {
                            where.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        where.Add("userids", area_name.Substring(0, area_name.Length - 1));
                    }
                }
            }
            else
            {
                // With area filtering off, a manager with an areaname is still limited to that
                // area through "mycity".
                if (!string.IsNullOrEmpty(manager.areaname))
                {
                    where.Add("mycity", manager.areaname);
                }
            }
            // A start date is added only when it parses.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {

                DateTime time_start = DateTime.Now;
                if (DateTime.TryParse(searchDic["star"], out time_start))
                {
                    DateTime.TryParse(searchDic["star"], out time_start);
                    where.Add("star", time_start.ToString());
                }
            }

            // The end date is moved forward one day, so an end of day D becomes midnight of D+1
            // and records from all of day D are included.
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime time_end;
                if (DateTime.TryParse(searchDic["end"], out time_end))
                {
                    DateTime.TryParse(searchDic["end"], out time_end);
                    where.Add("end", time_end.AddDays(1).ToString());
                }
            }
            // The dropdown value is a worker-type id. Empty and Guid.Empty, the placeholder item
            // added by DropDownListBind, mean no filter. Any other id is turned into the type's
            // code before it is added.
            if (searchDic.ContainsKey("WorkerType") && !searchDic["WorkerType"].Equals("") && !searchDic["WorkerType"].Equals(Guid.Empty.ToString()))
            {
                var driverCode = new WorkerTypeDictionaryService().GetModelById(StringExt.ToGuid(searchDic["WorkerType"]))?.code;
                where.Add("WorkerType", driverCode.ToString());
            }
            // Recent days and the order count are sent as one value joined by "|", and only when a
            // count was typed. For example, day value "7" with count "3" gives "7|3".
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                where.Add("recentDay", searchDic["recentDay"].ToString()+ "|"+searchDic["orderNum"].ToString());
            }
            // A free-type value of "-1" means no filter and adds nothing.
            if (!string.IsNullOrEmpty(searchDic["freetype"]) && searchDic.ContainsKey("freetype") && !searchDic["freetype"].Equals("") && !searchDic["freetype"].Equals("-1"))
            {
                where.Add("freetype", searchDic["freetype"].ToString());
            }
            if (searchDic.ContainsKey("cbvip") && !string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                where.Add("cbvip", searchDic["cbvip"]);
            }
            //会员总数
            this.totalUserVipCount = new UserWorkerService().GetPlatformUserVipCount(where);//每个条件过滤得到的会员数量
            //免费会员数
            this.totalFreeUserVipCount = new UserWorkerService().GetFreeUserVipCount(where);
            //总金额
            this.totalSumAmount = new UserWorkerService().totalSumAmount(where);
            // Newest records come first. The page and size decide which slice of records is
            // returned.
            RENVENIX.Repository.Page<WorkerVIPSettingCorrelation> lst = new WorkerVIPSettingCorrelationService().Page(_page, _size , where, " order by createtime desc");
            WorkerVIPSetting = lst.Items;
            // Shows the page size actually used, whether from the cookie or the default of 10.
            this.txtPageNum.Text = _size.ToString();


            // Pager links point back to this page with a page query value, which InitSearch reads
            // on the next GET together with the saved filters.
            string strUrl = Utils.CombUrlTxt("Workermember_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_size, _page, lst.TotalItems, strUrl, 8);
            // The dropdown is rebound on every bind, and DataBind replaces its items, so the saved
            // worker type is selected again afterwards.
            DropDownListBind();
            if (searchDic.ContainsKey("WorkerType"))
            {
                this.ddlOpenCar.SelectedIndex = this.ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
            }
        }

        /// <summary>
        /// Row helper that looks up the worker on each call and returns null when no worker has
        /// that id.
        /// </summary>
        public string GetDeviceNameByUserid(string id)
        {
            UserWorker user = new UserWorkerService().GetById(id);
            return user?.name;
        }

        public string GetDeviceTelByUserid(string id)
        {
            UserWorker user = new UserWorkerService().GetById(id);
            return user?.tel;
        }
        public string GetAddSnapCountByUserid(string id)
        {
            return new SnapOrderTblService().GetWorkerAddTotalCount(id).ToString();
           
        }

        /// <summary>
        /// Returns the current time instead of failing when no worker has that id.
        /// </summary>
        public DateTime GetDeviceTimeByUserid(string id)
        {
            UserWorker user = new UserWorkerService().GetById(id);
            return user == null ? DateTime.Now : user.createTime;
        }

        public string GetDeviceWorkerTypeByUserid(string id)
        {
            // A missing worker leaves workerType null, and a null int? formats as an empty string,
            // which is then passed as the code lookup key.
            int? workerType = new UserWorkerService().GetById(id)?.workerType;
            return new WorkerTypeDictionaryService().GetModelByWorkerCode(workerType.ToString())?.name;
        }

        /// <summary>
        /// Repeats the search setup and filter building of LoadSearch and BindData so the export
        /// matches the current filters.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            /*搜索条件*/
            searchDic["key"] = txtKey.Text;
            // This block repeats LoadSearch without binding the grid, so the saved session filters
            // match what was exported.
            searchDic["page"] = "1";

            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["WorkerType"] = ddlOpenCar.SelectedValue;
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["freetype"] = ddlFreeType.SelectedValue;
            searchDic["orderNum"] = txtNum.Text;
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            if (cbvip.Checked)
            {
                searchDic["cbvip"] = "1";
            }
            if (searchDic.ContainsKey("WorkerType"))
            {
                this.ddlOpenCar.SelectedIndex = this.ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
            }

            Session[pageCode] = searchDic;

            Dictionary<string, string> where = new Dictionary<string, string>();
            if (searchDic.Keys.Contains("key"))
            {
                if (!string.IsNullOrEmpty(searchDic["key"]))
                {
                    UserWorker u = new UserWorkerService().GetByTel(searchDic["key"]);
                    string userId = u != null ? u?.id.ToString() : Guid.Empty.ToString();
                    where.Add("userId", userId);
                }
            }
            // The area rules here are the same as in BindData: "userids" from the trimmed city
            // name, or "mycity" from the manager's area.
            Manager manager = ManagerUtils.GetCurrentUser();
            if (isCheckArea.Checked)
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0" && searchDic["city"] != "请选择")
                {
                    string area_name = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    if (!string.IsNullOrEmpty(manager.areaname))
                    {
                        if (manager.areaname.Contains(area_name))
                        {
                            where.Add("userids", area_name.Substring(0, area_name.Length - 1));
                        }
                        else
                        {
                            where.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        where.Add("userids", area_name.Substring(0, area_name.Length - 1));
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(manager.areaname))
                {
                    where.Add("mycity", manager.areaname);
                }
            }
            if (searchDic.ContainsKey("star"))
            {
                if (!string.IsNullOrEmpty(searchDic["star"]))
                {
                    DateTime dt;
                    DateTime.TryParse(searchDic["star"], out dt);
                    where.Add("star", dt.ToString());
                }
            }
            if (searchDic.ContainsKey("end"))
            {
                if (!string.IsNullOrEmpty(searchDic["end"]))
                {
                    DateTime od;
                    DateTime.TryParse(searchDic["end"], out od);
                    where.Add("end", od.AddDays(1).ToString());
                }
            }
            if (searchDic.ContainsKey("WorkerType") && !searchDic["WorkerType"].Equals("") && !searchDic["WorkerType"].Equals(Guid.Empty.ToString()))
            {
                var driverCode = new WorkerTypeDictionaryService().GetModelById(StringExt.ToGuid(searchDic["WorkerType"]))?.code;
                where.Add("WorkerType", driverCode.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                where.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["freetype"]) && searchDic.ContainsKey("freetype") && !searchDic["freetype"].Equals("") && !searchDic["freetype"].Equals("-1"))
            {
                where.Add("freetype", searchDic["freetype"].ToString());
            }
            if (searchDic.ContainsKey("cbvip") && !string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                where.Add("cbvip", searchDic["cbvip"]);
            }
            // Requests page 1 with a size of 5,000,000, so the export comes back as a single page
            // in the same newest-first order as the screen.
            RENVENIX.Repository.Page<WorkerVIPSettingCorrelation> lst = new WorkerVIPSettingCorrelationService().Page(1, 5000000, where, " order by createtime desc");
            // Column order matters, because rows are filled by index: 0 is the name, 1 the start,
            // 2 the end, 3 the days and 4 the amount.
            System.Data.DataTable fileName = new System.Data.DataTable();
            fileName.Columns.Add("工人姓名");
            fileName.Columns.Add("开始时间");
            fileName.Columns.Add("结束时间");
            fileName.Columns.Add("有效天数");
            fileName.Columns.Add("金额");
            foreach (WorkerVIPSettingCorrelation item in lst.Items)
            {
                System.Data.DataRow fileNameNew = fileName.NewRow();
                // Each row makes its own worker lookup. A missing worker leaves the name cell
                // null.
                fileNameNew[0] = new UserWorkerService().GetById(item.userId.ToString())?.name;
                fileNameNew[1] = item.startTime;
                fileNameNew[2] = item.endTime;
                fileNameNew[3] = item.serviceDays;
                fileNameNew[4] = item.amount;
                fileName.Rows.Add(fileNameNew);
            }
            ExportExcel(fileName, "工人会费绑定列表");
        }

        /// <summary>
        /// Uses the cookie value only when it is a positive integer. A missing, zero, negative or
        /// non-numeric cookie gives the default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _cookie_size;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookie_size))
            {
                if (_cookie_size > 0) return _cookie_size;
            }
            return _default_size;
        }

        /// <summary>
        /// A non-positive or non-numeric entry leaves the cookie unchanged.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _cookie_size;
            if (int.TryParse(this.txtPageNum.Text.Trim(), out _cookie_size))
            {
                if (_cookie_size > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _cookie_size.ToString(), 14400);
                }
            }
            // The redirect forces a fresh GET, so InitSearch restores the session filters and
            // GetPageSize reads the new cookie.
            Response.Redirect("Workermember_list.aspx");
        }

        public string GetDriverCity(Guid id)
        {
            UserWorker worker = new UserWorkerService().GetById(id.ToString());
            return worker?.city;
        }

        public int GetFinishedCount(string driverid)
        {
            return new OrderService().WorkerFinishedOrder(driverid);
        }

        public int GetSnapCount(string driverid)
        {
            return new OrderService().WorkerSnapOrder(driverid);
        }
        public int GetFinishedCountMonth3(string driverid)
        {
            return new OrderService().WorkerFinishedOrderMonth3(driverid);
        }

        public int GetSnapCountMonth3(string driverid)
        {
            return new OrderService().WorkerSnapOrderMonth3(driverid);
        }
        /// <summary>
        /// 开通会费后 完成的订单数量
        /// </summary>
        /// <param name="driverid"></param>
        public int GetFinishedCountAfterBuyVip(string driverid)
        {
            return new OrderService().WorkerFinishCountAfterBuyVip(driverid);
        }

        /// <summary>
        /// The id is read as a group-setting id. The result is null when no group matches.
        /// </summary>
        public decimal? GetGroupAmount(string driverid)
        {
            return new WorkerVIPGroupSettingService().GetModelById(StringExt.ToGuid(driverid))?.discountAmount;
        }

        /// <summary>
        /// Binds the active worker types with a placeholder first. Its Guid.Empty id is treated as
        /// "no worker type" by the filter check in BindData.
        /// </summary>
        public void DropDownListBind()
        {
            List<WorkerTypeDictionary> car = new WorkerTypeDictionaryService().GetWorkerListByStatus();
            car.Insert(0, new WorkerTypeDictionary { id = Guid.Empty, name = "请选择工种" });
            this.ddlOpenCar.DataSource = car;
            this.ddlOpenCar.DataTextField = "name";
            this.ddlOpenCar.DataValueField = "id";
            this.ddlOpenCar.DataBind();
        }
    }
}
