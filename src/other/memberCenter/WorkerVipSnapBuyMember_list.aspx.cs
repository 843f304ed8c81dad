/*
 * Lists worker VIP snap-buy log records for an admin, with filters, summary totals, paging and an
 * Excel export. LoadSearch and btnExport_Click copy the filter controls into searchDic and store
 * it in Session under pageCode. A later GET, such as a paging link or the redirect after a
 * page-size change, restores those filters through InitSearch. BindData turns searchDic into a
 * separate dictionary of service filters and adds the current manager's area restriction. It then
 * loads five totals and one page of rows and rebinds the worker-type dropdown. The export rebuilds
 * the same filters and writes up to 5,000,000 rows to a table.
 */
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.memberCenter
{
    public class WorkerVipSnapBuyMember_list : ManagePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.CheckBox isCheckArea;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selProvince;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.WebControls.DropDownList ddlOpenCar;
        protected global::System.Web.UI.WebControls.DropDownList ddlFreeType;
        protected global::System.Web.UI.WebControls.TextBox txtKey;
        protected global::System.Web.UI.WebControls.HiddenField hfCity;
        protected global::System.Web.UI.WebControls.HiddenField hfId;
        protected global::System.Web.UI.WebControls.TextBox txtStar;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.DropDownList ddlRecentDay;
        protected global::System.Web.UI.WebControls.TextBox txtNum;
        protected global::System.Web.UI.WebControls.CheckBox cbvip;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.WebControls.TextBox txtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        /// <summary>
        /// Serves both as the Session key for the saved filters and as the cookie name that holds
        /// the chosen page size.
        /// </summary>
        public string pageCode = "WorkerVipSnapBuyMember_list";
        /// <summary>
        /// Raw filter values as typed or selected, keyed "key", "page", "city", "star", "end",
        /// "WorkerType", "recentDay", "freetype" and "orderNum", plus "check" and "cbvip" only when
        /// their boxes are ticked.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Rows of the current page. BindData fills it; until then it is an empty list.
        /// </summary>
        public List<WorkerVIPSnapBuyLog> WorkerVIPSetting = new List<WorkerVIPSnapBuyLog>();
        private string cityName = string.Empty;
        /// <summary>
        /// These totals stay at their initial values until BindData runs; each is filled from a
        /// separate service call.
        /// </summary>
        public int totalUserVipCountAsSo = new int();
        public int totalUserVipCount = 0;
        public int totalFreeUserVipCount = 0;
        public Decimal totalSumAmount = 0M;
        public Decimal totalSumAmountAsSo = 0M;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks are left to the button and text-change handlers, which rebuild the filters
            // themselves. Only a fresh GET restores filters from Session.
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
        /// Reads the current control values into searchDic, resets paging to page 1 and saves the
        /// dictionary to Session before binding. A new search therefore always starts on the first
        /// page.
        /// </summary>
        void LoadSearch()
        {
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            // A hidden city value of "0" is replaced by a fixed code before it is stored.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["WorkerType"] = ddlOpenCar.SelectedValue;
            searchDic["recentDay"] = ddlRecentDay.SelectedValue;
            searchDic["freetype"] = ddlFreeType.SelectedValue;

            searchDic["orderNum"] = txtNum.Text;
            // "check" and "cbvip" are only ever set to "1" here, never removed. Once stored in
            // this dictionary, unticking a box does not clear the flag.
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
                ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
            }
            Session[pageCode] = searchDic;
            BindData();
        }
        /// <summary>
        /// On the first visit there is nothing in Session, so the defaults in the controls become
        /// the saved filters. Otherwise the saved dictionary is pushed back into the controls, and
        /// a "page" query-string value, if present, replaces the stored page.
        /// </summary>
        void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                txtKey.Text = searchDic["key"];

                // The city is restored into hfCity when the area box was ticked, and into the
                // selCity select otherwise.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                txtNum.Text = searchDic["orderNum"];

                if (searchDic.ContainsKey("cbvip") && searchDic["cbvip"] == "1")
                {
                    cbvip.Checked = true;
                }

                if (searchDic.ContainsKey("WorkerType"))
                {
                    if (!string.IsNullOrEmpty(searchDic["WorkerType"]))
                    {
                        // The dropdown is bound before the selection is restored, because
                        // FindByValue can only match items that already exist.
                        DropDownListBind();
                        ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
                    }
                }
                if (searchDic.ContainsKey("recentDay"))
                {
                    ddlRecentDay.SelectedIndex = ddlRecentDay.Items.IndexOf(ddlRecentDay.Items.FindByValue(searchDic["recentDay"]));
                }
                if (searchDic.ContainsKey("freetype"))
                {
                    ddlFreeType.SelectedIndex = ddlFreeType.Items.IndexOf(ddlFreeType.Items.FindByValue(searchDic["freetype"]));
                }
                if (isCheckArea.Checked)
                {
                    searchDic["check"] = "1";
                }
                if (cbvip.Checked)
                {
                    searchDic["cbvip"] = "1";
                }
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // An unknown phone number still adds a userId filter, set to the Guid.Empty string,
            // instead of leaving the filter out.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                UserWorker user = new UserWorkerService().GetByTel(searchDic["key"]);
                string userId = user == null ? Guid.Empty.ToString() : user == null ? null : user.id.ToString();
                dic.Add("userId", userId);
            }
            // A missing or non-numeric page falls back to 1; the page size comes from the cookie,
            // defaulting to 10.
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = GetPageSize(10);
            Manager managerInfo = ManagerUtils.GetCurrentUser();

            //选择省市
            if (isCheckArea.Checked)
            {
                // The city filter applies only when the area box is ticked and the value is
                // neither empty, "0" nor the placeholder text. The city name is then compared with
                // the manager's areaname. A match, or a manager with no areaname, filters by the
                // name minus its last character (for example "ABC" gives "AB"). A mismatch adds
                // "mycity" = "1" instead. The name must be non-empty for the Substring to work.
                if ((!string.IsNullOrEmpty(searchDic["city"])) && (searchDic["city"] != "0") && (searchDic["city"] != "请选择"))
                {
                    string cityname = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    if (!string.IsNullOrEmpty(managerInfo.areaname))
                    {
                        if (managerInfo.areaname.Contains(cityname))
                        {
                            dic.Add("userids", cityname.Substring(0, cityname.Length - 1));//截取最后一个字符串
                        }
                        else
                        {
                            dic.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        dic.Add("userids", cityname.Substring(0, cityname.Length - 1));//截取最后一个字符串
                    }
                }
            }
            else//选择城市
            {
                // Without the area box, a manager with an areaname is limited to it through
                // "mycity".
                if (!string.IsNullOrEmpty(managerInfo.areaname))
                {
                    dic.Add("mycity", managerInfo.areaname);
                }
            }

            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime st;
                // When the start text cannot be parsed, no "star" filter is added. The value
                // assigned to st in that case is not used.
                if (!DateTime.TryParse(searchDic["star"], out st))
                    st = DateTime.Now;
                else
                {
                    DateTime.TryParse(searchDic["star"], out st);
                    dic.Add("star", st.ToString());
                }
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                if (DateTime.TryParse(searchDic["end"], out end))
                {
                    DateTime.TryParse(searchDic["end"], out end);
                    // The end bound moves forward one day; a date with no time part becomes
                    // midnight of the following day.
                    dic.Add("end", end.AddDays(1).ToString());
                }
            }
            // The dropdown value is a worker-type Guid, which is translated to that type's integer
            // code. If no type is found, the nullable code prints as an empty string and
            // "WorkerType" is still added.
            if (searchDic.ContainsKey("WorkerType") && !searchDic["WorkerType"].Equals("") && !searchDic["WorkerType"].Equals(Guid.Empty.ToString()))
            {
                int? code = new WorkerTypeDictionaryService().GetModelById(searchDic["WorkerType"].ToGuid())?.code;
                dic.Add("WorkerType", code.ToString());
            }
            // The recent-day choice and the order number are sent together as one
            // "recentDay|orderNum" value. The filter is only added when both are present, so for
            // example "7" and "3" give "7|3".
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                dic.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }
            // "-1" is the freetype value meaning no filter.
            if (!string.IsNullOrEmpty(searchDic["freetype"]) && searchDic.ContainsKey("freetype") && !searchDic["freetype"].Equals("") && !searchDic["freetype"].Equals("-1"))
            {
                dic.Add("freetype", searchDic["freetype"].ToString());
            }
            if (searchDic.ContainsKey("cbvip") && !string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dic.Add("cbvip", searchDic["cbvip"]);
            }
            // The first four totals use the same filter dictionary as the page query.
            totalUserVipCountAsSo = new UserWorkerService().GetFreeUserCount(dic);
            totalFreeUserVipCount = new UserWorkerService().GetFreeUserVipCount(dic);//免费VIP总数
            totalSumAmount = new WorkerVIPSnapBuyLogService().GetTotalAmount(dic);//实际收取的会费总额
            totalSumAmountAsSo = new WorkerVIPSnapBuyLogService().GetTotalAmountAsSo(dic);//实际收取的会费总额
            // This total ignores every filter.
            totalUserVipCount = new UserWorkerService().GetTotalFreeUserCount();//免费VIP总工人人数
            Page<WorkerVIPSnapBuyLog> model = new WorkerVIPSnapBuyLogService().Page(pageIndex, pageSize, dic, " order by createtime desc");
            WorkerVIPSetting = model.Items;
            txtPageNum.Text = pageSize.ToString();
            // The "__id__" placeholder in the URL is replaced by each page number when OutPageList
            // renders the pager.
            string url = Utils.CombUrlTxt("WorkerVipSnapBuyMember_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, model.TotalItems, url, 8);
            // The dropdown is rebound on every call, so the saved WorkerType is selected again
            // afterwards. This also overrides the selection made in LoadSearch before BindData
            // ran.
            DropDownListBind();
            if (searchDic.ContainsKey("WorkerType"))
            {
                ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
            }
        }

        /// <summary>
        /// Each of these lookups makes its own service call per id. Rendering many rows therefore
        /// costs one query per row and per helper.
        /// </summary>
        public string GetDeviceNameByUserid(string id)
        {
            return new UserWorkerService().GetById(id)?.name;
        }
        public string GetDeviceTelByUserid(string id)
        {
            return new UserWorkerService().GetById(id)?.tel;
        }
        public new string GetAddSnapCountByUserid(string id)
        {
            return new SnapOrderTblService().GetWorkerAddTotalCount(id).ToString();
        }
        /// <summary>
        /// When no worker is found, the current time is returned instead of a creation time.
        /// </summary>
        public DateTime GetDeviceTimeByUserid(string id)
        {
            UserWorker user = new UserWorkerService().GetById(id);
            return user == null ? DateTime.Now : user.createTime;
        }

        /// <summary>
        /// A null worker or workerType is turned into an empty code string before the dictionary
        /// lookup, and the result is null if nothing matches.
        /// </summary>
        public string GetDeviceWorkerTypeByUserid(string id)
        {
            int? workerType = new UserWorkerService().GetById(id)?.workerType;
            return new WorkerTypeDictionaryService().GetModelByWorkerCode(workerType.ToString())?.name;
        }

        /// <summary>
        /// Saves the filters in the same way as LoadSearch and then repeats BindData's filter
        /// translation. There are some differences from BindData, which the comments below
        /// describe.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            searchDic["key"] = txtKey.Text;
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
                ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["WorkerType"]));
            }            
            Session[pageCode] = searchDic;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (searchDic.ContainsKey("key") && !string.IsNullOrEmpty(searchDic["key"]))
            {
                UserWorker user = new UserWorkerService().GetByTel(searchDic["key"]);
                string userId = user == null ? Guid.Empty.ToString() : user == null ? null : user.id.ToString();
                dic.Add("userId", userId);
            }
            Manager managerInfo = ManagerUtils.GetCurrentUser();
            //选择省市
            if (isCheckArea.Checked)
            {
                if ((!string.IsNullOrEmpty(searchDic["city"])) && (searchDic["city"] != "0") && (searchDic["city"] != "请选择"))
                {
                    string cityname = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    if (!string.IsNullOrEmpty(managerInfo.areaname))
                    {
                        if (managerInfo.areaname.Contains(cityname))
                        {
                            dic.Add("userids", cityname.Substring(0, cityname.Length - 1));//截取最后一个字符串
                        }
                        else
                        {
                            dic.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        dic.Add("userids", cityname.Substring(0, cityname.Length - 1));//截取最后一个字符串
                    }
                }
            }
            else//选择城市
            {
                if (!string.IsNullOrEmpty(managerInfo.areaname))
                {
                    dic.Add("mycity", managerInfo.areaname);
                }
            }

            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime st;
                // Unlike BindData, the start date is added even when parsing fails, with the
                // default DateTime value in that case.
                DateTime.TryParse(searchDic["star"], out st);
                dic.Add("star", st.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                dic.Add("end", end.AddDays(1).ToString());
            }
            if (searchDic.ContainsKey("WorkerType") && !searchDic["WorkerType"].Equals("") && !searchDic["WorkerType"].Equals(Guid.Empty.ToString()))
            {
                int? code = new WorkerTypeDictionaryService().GetModelById(searchDic["WorkerType"].ToGuid())?.code;
                dic.Add("WorkerType", code.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["orderNum"]) && searchDic.ContainsKey("recentDay") && !searchDic["recentDay"].Equals("") && !searchDic["recentDay"].Equals(Guid.Empty.ToString()))
            {
                dic.Add("recentDay", searchDic["recentDay"].ToString() + "|" + searchDic["orderNum"].ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["freetype"]) && searchDic.ContainsKey("freetype") && !searchDic["freetype"].Equals("") && !searchDic["freetype"].Equals("-1"))
            {
                dic.Add("freetype", searchDic["freetype"].ToString());
            }
            if (searchDic.ContainsKey("cbvip") && !string.IsNullOrEmpty(searchDic["cbvip"]))
            {
                dic.Add("cbvip", searchDic["cbvip"]);
            }
            // A single page of 5,000,000 rows stands in for "all rows", in the same descending
            // creation-time order as the screen.
            var model = new WorkerVIPSnapBuyLogService().Page(1, 5000000, dic, " order by createtime desc");
            DataTable dt = new DataTable();
            dt.Columns.Add("工人姓名");
            dt.Columns.Add("开始时间");
            dt.Columns.Add("结束时间");
            dt.Columns.Add("有效天数");
            dt.Columns.Add("金额");
            foreach (var item in model.Items)
            {
                System.Data.DataRow row = dt.NewRow();
                // A worker that no longer exists gives an empty name instead of null.
                row[0] = new UserWorkerService().GetById(item.userId.ToString())?.name ?? string.Empty;
                row[3] = item.serviceDays;
                row[4] = item.amount;

                dt.Rows.Add(row);
            }
            ExportExcel(dt, "工人会费绑定列表");
        }
        /// <summary>
        /// Uses the cookie value only when it parses as a positive integer. For example, "25" gives
        /// 25, while "0" or "abc" give the default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
            {
                if (pagesize > 0)
                    return pagesize;
            }
            return _default_size;
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pagesize;
            // Non-numeric or non-positive input leaves the cookie unchanged.
            if (int.TryParse(txtPageNum.Text.Trim(), out pagesize))
            {
                if (pagesize > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
            }
            // The redirect makes a fresh GET, so InitSearch reloads the saved filters and BindData
            // reads the new page size from the cookie.
            Response.Redirect("WorkerVipSnapBuyMember_list.aspx");
        }

        public string GetDriverCity(Guid id)
        {
            return new UserWorkerService().GetById(id.ToString())?.city;
        }

        public string GetWorkerSnapCount(Guid id)
        {
            // The result is null when no worker is found.
            return new UserWorkerService().GetById(id.ToString())?.FreeSnapCount.ToString();
        }

        public Int32 GetFinishedCount(string driverid)
        {
            return new OrderService().WorkerFinishedOrder(driverid);
        }
        public Int32 GetSnapCount(string driverid)
        {
            return new OrderService().WorkerSnapOrder(driverid);
        }
        public decimal? GetGroupAmount(string driverid)
        {
            return new WorkerVIPGroupSettingService().GetModelById(driverid.ToGuid())?.discountAmount;
        }

        /// <summary>
        /// 绑定下拉框
        /// </summary>
        public void DropDownListBind()
        {
            List<WorkerTypeDictionary> worker = new WorkerTypeDictionaryService().GetWorkerListByStatus();
            // The placeholder item has the value Guid.Empty, which BindData treats as no
            // worker-type filter.
            worker.Insert(0, new WorkerTypeDictionary { id = Guid.Empty, name = "请选择工种" });
            ddlOpenCar.DataSource = worker;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "id";
            ddlOpenCar.DataBind();
        }
    }
}
