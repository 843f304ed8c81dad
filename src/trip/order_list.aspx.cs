/*
 * Shows an admin list of orders: it gathers search criteria from the query string, the session and
 * the page's dropdowns, asks OrderService for one page of matching orders plus amount totals, and
 * renders paging links. On a first GET, Page_Load sets permission flags and then calls InitSearch.
 * InitSearch either builds fresh criteria with LoadSearch or restores the criteria saved in
 * Session under pageCode into the controls; both paths end in BindData. The search button calls
 * LoadSearch, which rebuilds and re-saves the criteria from the controls. searchDic is the shared
 * state that carries the criteria between these methods and across requests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;
using RENVENIX.Repository;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.trip
{
    public partial class order_list : ManagePage
    {
        /// <summary>
        /// Overwritten in Page_Load with the raw ordertypes query value, which may be empty.
        /// </summary>
        public string type = "1";
        /// <summary>
        /// Car type name whose dictionary code is forced as a filter for users who hold the
        /// complaint customer-service action.
        /// </summary>
        public const string carType = "顺丰车";
        public string pageCode = "order_list";
        /// <summary>
        /// Search criteria keyed by short names such as "status", "car" and "city"; values are kept
        /// as strings and compared against sentinel values later in BindData.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<Order> orderList = new List<Order>();//订单列表
        /// <summary>
        /// Default sort column. BindData may replace it, and the chosen column is also prefixed
        /// onto the date-range filters.
        /// </summary>
        private string OrderByWay = "createTime";//排序方式
        public bool isAdminControl = false;//是否是管理员权限
        /// <summary>
        /// Both totals are filled by BindData from the full filter set, not only from the rows on
        /// the current page.
        /// </summary>
        public decimal totalPayAmount = 0.0m;//总收益
        public decimal totalAmount = 0.0m;//总计
        public decimal ordercount = 0.0m;
        /// <summary>
        /// On the first GET, InitSearch runs before the car and cancel-reason dropdowns are bound,
        /// so their selection is applied again at the end of this method.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Admin visibility depends only on whether the login name contains the substring
            // "admin".
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                isAdminControl = false;
            }
            else
            {
                isAdminControl = true;
            }

            type = DTRequest.GetString("ordertypes");
            // Users with the complaint customer-service action lose the status-related controls
            // but gain the same visibility as admins.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.投诉客服.ToString())) //检查权限
            {
                //禁用订单状态
                ddlCar1.Visible = false;
                toggleDivData.Visible = false;
                ddlCancelStatus1.Visible = false;
                ddlStatus.Visible = false;
                //保密信息可见
                isAdminControl = true;
            }
            //禁用导出数据按钮
            btnExport.Visible = false;
            // On postbacks nothing is reloaded here; the search button's handler rebuilds the
            // criteria instead.
            if (!IsPostBack)
            {
                InitSearch();
                BindFollowUserData();
                // An ordertypes value of "3" fills ddlCar with worker types instead of car types;
                // both lists use -1 as their placeholder code.
                if (!string.IsNullOrEmpty(searchDic["ordertypes"]))
                {
                    if (searchDic["ordertypes"] == "3")
                    {
                        BindWorkerDropData();
                    }
                    else
                    {
                        BindCarDropData();
                    }
                }
                else
                {
                    BindCarDropData();
                }
                // Re-selects the saved car and cancel reason now that the lists have items; if the
                // value is not found, IndexOf returns -1, which clears the selection.
                ddlCar.SelectedIndex = ddlCar.Items.IndexOf(ddlCar.Items.FindByValue(searchDic["car"]));
                ddlCancelRemork.SelectedIndex = ddlCancelRemork.Items.IndexOf(ddlCancelRemork.Items.FindByValue(searchDic["cancelremarks"]));
            }
        }

        /// <summary>
        /// Adds one item per follow-up user name returned by the service, with the text and value
        /// both set to the name.
        /// </summary>
        private void BindFollowUserData()
        {
            List<string> lis = new OrderService().GetByFollow();
            foreach (var item in lis)
            {
                ddlFollowUser.Items.Add(new ListItem { Text = item, Value = item });
            }
        }

        void InitSearch()
        {
            // With nothing stored for this page in the session, the defaults come from the
            // controls; otherwise the stored dictionary is reused and patched from the query
            // string.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // Query parameters take priority over stored values for the page number, order
                // type, amount and presnap, but only when they are non-empty.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                string types = DTRequest.GetString("ordertypes");
                if (!string.IsNullOrEmpty(types))
                {
                    searchDic["ordertypes"] = types;
                }
                //添加审单状态
                string reviewStatus = DTRequest.GetString("reviews");
                // The review filter is not carried over: without a "reviews" parameter it resets
                // to "-1", which BindData treats as no filter.
                if (!string.IsNullOrEmpty(reviewStatus))
                {
                    searchDic["reviewStatus"] = reviewStatus;
                }
                else
                {
                    searchDic["reviewStatus"] = "-1";
                }
                string amount = DTRequest.GetString("amount");
                if (!string.IsNullOrEmpty(amount))
                {
                    searchDic["amount"] = amount;
                }
                string presnap = DTRequest.GetString("presnap");
                if (!string.IsNullOrEmpty(presnap))
                {
                    searchDic["presnap"] = presnap;
                }
                // Keys read without a ContainsKey check must exist in the stored dictionary, or a
                // KeyNotFoundException is thrown; the keys guarded below are allowed to be
                // missing.
                ddlStatus.SelectedValue = searchDic["status"];
                ddlDistinct.SelectedValue = searchDic["quchong"];
                ddlTousu.SelectedValue = searchDic["tousu"];
                ddlSurvivalState.SelectedValue = searchDic["survivalState"];
                if (searchDic.ContainsKey("car"))
                {
                    ddlCar.SelectedIndex = ddlCar.Items.IndexOf(ddlCar.Items.FindByValue(searchDic["car"]));
                }
                if (searchDic.ContainsKey("cancelremarks"))
                {
                    ddlCancelRemork.SelectedIndex = ddlCancelRemork.Items.IndexOf(ddlCancelRemork.Items.FindByValue(searchDic["cancelremarks"]));
                }

                ddlTerminalType.SelectedValue = searchDic["TerminalType"];
                txtKey.Text = searchDic["key"];
                dllOrderWay.SelectedValue = searchDic["OrderByWay"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                ddlCancelStatus.SelectedValue = searchDic["cancelorder"];
                ddlFollowUser.SelectedValue = searchDic["followUser"];
                ddlReview.SelectedValue = searchDic["reviewStatus"]; //审单状态
                if (searchDic.ContainsKey("MoveHomeType"))
                {
                    ddlMoveHomeType.SelectedValue = searchDic["MoveHomeType"];//家庭搬迁类型
                }
                if (searchDic.ContainsKey("cuohe"))
                {
                    ddlCuohe.SelectedValue = searchDic["cuohe"];
                }
                if (searchDic.ContainsKey("gendan"))
                {
                    ddlGendan.SelectedValue = searchDic["gendan"];
                }
                
                // "check" is present only when the area checkbox was ticked at search time. Its
                // city goes to the hidden field, while an unchecked search restores the city
                // selector.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }
                BindData();
            }

        }
        /// <summary>
        /// 初始化搜索字段
        /// </summary>
        void LoadSearch()
        {
            // Missing query values fall back to "0" for ordertypes and amount and to an empty
            // string for presnap.
            string types = DTRequest.GetString("ordertypes");
            if (!string.IsNullOrEmpty(types))
            {
                searchDic["ordertypes"] = types;
            }
            else
            {
                searchDic["ordertypes"] = "0";
            }
            string amount = DTRequest.GetString("amount");
            string presnap = DTRequest.GetString("presnap");
            if (!string.IsNullOrEmpty(amount))
            {
                searchDic["amount"] = amount;
            }
            else
            {
                searchDic["amount"] = "0";
            }
            if (!string.IsNullOrEmpty(presnap))
            {
                searchDic["presnap"] = presnap;
            }
            else
            {
                searchDic["presnap"] = "";
            }


            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["quchong"] = ddlDistinct.SelectedValue;
            searchDic["followUser"] = ddlFollowUser.SelectedValue;
            searchDic["reviewStatus"] = ddlReview.SelectedValue; //审单状态   
            searchDic["tousu"] = ddlTousu.SelectedValue;
            searchDic["survivalState"] = ddlSurvivalState.SelectedValue;
            searchDic["car"] = ddlCar.SelectedValue;
            searchDic["key"] = txtKey.Text;
            // Each new search starts again at page 1.
            searchDic["page"] = "1";
            searchDic["TerminalType"] = ddlTerminalType.SelectedValue;
            searchDic["OrderByWay"] = dllOrderWay.SelectedValue;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["cancelorder"] = ddlCancelStatus.SelectedValue;
            searchDic["MoveHomeType"] = ddlMoveHomeType.SelectedValue;
            searchDic["cuohe"] = ddlCuohe.SelectedValue;
            searchDic["gendan"] = ddlGendan.SelectedValue;
            // A hidden city value of "0" is replaced with a fixed city code.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            //取消原因
            searchDic["cancelremarks"] = ddlCancelRemork.SelectedValue;
            // When the box is unchecked, "check" is simply not added, because searchDic starts
            // empty on a postback.
            if (isCheckArea.Checked)
                searchDic["check"] = "1";
            // The criteria are saved before querying, so later GET requests such as paging links
            // restore this search through InitSearch.
            Session[pageCode] = searchDic;
            BindData();
        }
        //查询订单数据
        public void BindData()
        {
            // A missing or unparsable page number falls back to 1.
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            string pageSize = DTRequest.GetString("pageSize");
            int _pageSize = 0;
            // With no pageSize parameter, the size comes from the cookie or defaults to 30. An
            // explicit value is first stored in the cookie, then passed through GetPageSize, which
            // prefers a positive cookie value.
            if (string.IsNullOrEmpty(pageSize))
            {
                _pageSize = GetPageSize(30);
            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                _pageSize = GetPageSize(StringExt.ToInt(pageSize));
            }

            Dictionary<string, string> _searchList = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                _searchList.Add("shipperTel", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["ordertypes"]))
            {
                _searchList.Add("ordertypes", searchDic["ordertypes"]);
            }
            if (!string.IsNullOrEmpty(searchDic["amount"]))
            {
                _searchList.Add("amount", searchDic["amount"]);
            }
            if (!string.IsNullOrEmpty(searchDic["presnap"]))
            {
                _searchList.Add("presnap", searchDic["presnap"]);
            }
            //新增一个去重，用于判断是否显示对接超时和是否可以取消的问题
            string quchong = "";
            if (!string.IsNullOrEmpty(searchDic["quchong"]))
            {
                quchong = searchDic["quchong"];
            }
            // Status uses -2 as its "all" sentinel, so "-1" is a real filter value: "-1" gives -1
            // > -2 and is added, while "-2" is left out. The other dropdowns use -1 as "all".
            if (StringExt.ToInt(searchDic["status"]) > -2)
            {
                _searchList.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["tousu"]) > -1)
            {
                _searchList.Add("lockstatus", searchDic["tousu"]);
            }
            if (StringExt.ToInt(searchDic["survivalState"]) > -1)
            {
                _searchList.Add("survivalState", searchDic["survivalState"]);
            }
            if (StringExt.ToInt(searchDic["car"]) > -1)
            {
                _searchList.Add("carType", searchDic["car"]);
            }
            // The key "cartype" differs in case from "carType" above. Dictionary keys are
            // case-sensitive, so both can be present. The value is null when no car type matches
            // the name.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.投诉客服.ToString()))
            {
                int? carCode = new CarTypeDictionaryService().GetCarIdByName(carType)?.code;
                _searchList.Add("cartype", carCode.HasValue ? carCode.GetValueOrDefault().ToString() : null);
            }
            if (StringExt.ToInt(searchDic["TerminalType"]) > -1)
            {
                _searchList.Add("TerminalType", searchDic["TerminalType"]);
            }

            //审单状态
            if (searchDic["followUser"] != "-1")
            {
                _searchList.Add("followUser", searchDic["followUser"]);
            }
            if (searchDic["reviewStatus"] != "-1")
            {
                _searchList.Add("reviewStatus", searchDic["reviewStatus"]);
            }
            // Only 1, 2 and 3 change the sort column; any other non-negative value keeps the
            // previous value, createTime by default.
            if (StringExt.ToInt(searchDic["OrderByWay"]) > -1)
            {
                if (StringExt.ToInt(searchDic["OrderByWay"]) == 1)
                    OrderByWay = "createTime";
                else if (StringExt.ToInt(searchDic["OrderByWay"]) == 2)
                    OrderByWay = "bookTime";
                else if (StringExt.ToInt(searchDic["OrderByWay"]) == 3)
                    OrderByWay = "finishTime";
            }
            //添加安全筛选
            string adminCity = GetAdminInfo().areaname;
            string channel = GetAdminInfo().channel;
            if (!string.IsNullOrEmpty(channel))
            {
                _searchList.Add("channel", channel);
            }
            if (!string.IsNullOrEmpty(adminCity))
            {
                _searchList.Add("city", adminCity);
            }
            else
            {
                // A selected city is applied only with the area checkbox ticked, and it is sent by
                // name after being looked up by its id.
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
                {
                    if (isCheckArea.Checked)
                    {
                        var cityName = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                        _searchList.Add("city", cityName);
                    }
                }
            }

            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime starTime;
                // When parsing fails, starTime stays DateTime.MinValue and is still sent. The
                // value has the form "column,datetime", so the range applies to the chosen sort
                // column.
                DateTime.TryParse(searchDic["star"], out starTime);
                _searchList.Add("star", OrderByWay + "," + starTime.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endTime;
                DateTime.TryParse(searchDic["end"], out endTime);
                // Adding one day makes the end bound exclusive at the next midnight, so a
                // date-only entry still includes orders made during that whole day.
                _searchList.Add("end", OrderByWay + "," + endTime.AddDays(1).ToString());
            }
            if (StringExt.ToInt(searchDic["cancelorder"]) > -1)
            {
                _searchList.Add("cancelorder", searchDic["cancelorder"]);
            }
            if (StringExt.ToInt(searchDic["MoveHomeType"]) > -1)
            {
                _searchList.Add("MoveHomeType", searchDic["MoveHomeType"]);
            }
            if (StringExt.ToInt(searchDic["cuohe"]) > -1)
            {
                _searchList.Add("IsMatchOrder", searchDic["cuohe"]);
            }
            if (StringExt.ToInt(searchDic["gendan"]) > -1)
            {
                _searchList.Add("FollowOrder", searchDic["gendan"]);
            }

            //取消原因
            if (searchDic["cancelremarks"] != "取消原因")
            {
                _searchList.Add("cancelremarks", searchDic["cancelremarks"]);
            }
            // Three separate service calls share one filter set: one for the page of rows, one for
            // the total amount and one for the paid-amount total.
            var orderPage = new OrderService().Page(pageIndex, _pageSize, _searchList, " order by " + OrderByWay + " desc", quchong);
            //总计金额
            totalAmount = new OrderService().getTotalAmount(_searchList);
            totalPayAmount = new OrderService().getTotalPayAmount(_searchList);
            
            ddltxtPageNum.SelectedValue = _pageSize.ToString();
            orderList = orderPage.Items;
            ordercount = orderPage.TotalItems;
            string Getordertypes = DTRequest.GetString("ordertypes");
            // Paging links carry only the page number and the current request's ordertypes; the
            // other criteria are restored from the session. "__id__" is the page-number slot in
            // the link.
            string url = Utils.CombUrlTxt("order_list.aspx", "page={0}&ordertypes={1}", "__id__", Server.UrlEncode(Getordertypes));
            PageContent.InnerHtml = Utils.OutPageList(_pageSize, pageIndex, orderPage.TotalItems, url, 8);

            
            
        }

        /// <summary>
        /// The -1 placeholder code lines up with the "&gt; -1" check in BindData, so picking it
        /// adds no car-type filter.
        /// </summary>
        private void BindCarDropData()
        {
            var list = new CarTypeDictionaryService().GetList().ToList();
            list.Insert(0, new CarTypeDictionary { code = -1, name = "用车类型" });
            ddlCar.DataSource = list;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();
            var listRemork = new OrderDictionaryService().GetCancelList();
            // The placeholder's value equals its text, and BindData compares against that same
            // text.
            listRemork.Insert(0, new OrderDictionary { value = "取消原因" });
            ddlCancelRemork.DataSource = listRemork;
            ddlCancelRemork.DataTextField = "value";
            ddlCancelRemork.DataValueField = "value";
            ddlCancelRemork.DataBind();
        }
        /// <summary>
        /// Fills the same ddlCar control with worker types, so the "car" criterion holds a worker
        /// type code for order type 3.
        /// </summary>
        private void BindWorkerDropData()
        {
            var list = new WorkerTypeDictionaryService().GetList().ToList();
            list.Insert(0, new WorkerTypeDictionary { code = -1, name = "用工类型" });
            ddlCar.DataSource = list;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();
            var listRemork = new OrderDictionaryService().GetCancelList();
            listRemork.Insert(0, new OrderDictionary { value = "取消原因" });
            ddlCancelRemork.DataSource = listRemork;
            ddlCancelRemork.DataTextField = "value";
            ddlCancelRemork.DataValueField = "value";
            ddlCancelRemork.DataBind();
        }
        protected void lbtnSearch_Click(object sender, System.EventArgs e)
        {
            // The exception is rethrown unchanged, so this try block has no effect on errors.
            try
            {
                LoadSearch();
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Returns the cookie's page size only when it parses as a positive integer; otherwise it
        /// returns the default.
        /// </summary>
        int GetPageSize(int _default_size)
        {
            int jj = 0;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out jj))
            {
                if (jj > 0)
                    return jj;
            }
            return _default_size;
        }
        /// <summary>
        /// Ignores the current search: it exports up to 10000 orders with no filter, newest first.
        /// Page_Load hides this button on every request.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> _searchList = new Dictionary<string, string>();
            var orderPage = new OrderService().Page(1, 10000, _searchList, " order by createTime desc", "");
            DataTable dt_notions = new DataTable();
            dt_notions.Columns.Add("订单编号");
            dt_notions.Columns.Add("客户");
            dt_notions.Columns.Add("开始时间");
            dt_notions.Columns.Add("结束时间");
            dt_notions.Columns.Add("始发地");
            dt_notions.Columns.Add("经停地");
            dt_notions.Columns.Add("目的地");
            dt_notions.Columns.Add("司机");
            dt_notions.Columns.Add("车牌号");
            dt_notions.Columns.Add("用车类型");
            dt_notions.Columns.Add("状态");
            // Each column index matches the order in which the headers were added above; the car
            // type and status columns are filled through helper lookups.
            foreach (var item in orderPage.Items)
            {
                DataRow r = dt_notions.NewRow();
                r[0] = item.orderNo;
                r[1] = item.yhName;
                r[2] = item.bookTime;
                r[3] = item.finishTime;
                r[4] = item.startAddress;
                r[5] = item.stopAddress;
                r[6] = item.endAddress;
                r[7] = item.grName;
                r[8] = item.carNo;
                r[9] = GetCarName(item.grType);
                r[10] = GetOrderStatusName(item.status, item.cancelStatus);
                dt_notions.Rows.Add(r);
            }
            ExportExcel(dt_notions, "订单列表");
        }
    }
}
