/*
 * Lists orders on an admin page, using a search dictionary kept in session state under pageCode.
 * On a first visit, LoadSearch builds the filters from the form controls and saves them. On later
 * visits, InitSearch restores them, takes any page number from the query string and writes the
 * values back into the controls. Both paths end in BindData, which turns the saved strings into a
 * searchKey dictionary, queries one page of orders plus two totals from OrderService, and renders
 * the pager. The search button rebuilds the filters from the controls and starts again at page
 * one.
 */
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    /// <summary>
    /// ASP.NET creates a new page instance for each request, so every field here starts fresh; only
    /// Session carries the filters from one request to the next.
    /// </summary>
    public class Placeorder_list : ManagePage
    {
        /// <summary>
        /// BindData looks up this car type name for users who hold the Edit right, and its code
        /// becomes an extra cartype filter.
        /// </summary>
        public const string carType = "顺丰车";

        // 订单分类
        public int type = 1;
        // 页面编码
        public string pageCode = "Placeorder_list";
        // 查询条件会话集合
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// BindData replaces this with the items of the requested page.
        /// </summary>
        public List<Order> orderList = new List<Order>();
        /// <summary>
        /// This column drives both the ORDER BY text and the date-range filters. BindData
        /// overwrites it only for sort choices 1, 2 and 3, so any other choice keeps createTime.
        /// </summary>
        private string OrderByWay = "createTime";
        public bool isAdminControl = false;

        /// <summary>
        /// Set by BindData from the same filters as the order list, with no paging arguments.
        /// </summary>
        public decimal totalPayAmount = 0.0m;

        public decimal totalAmount = 0.0m;

        #region 控件定义
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DropDownList ddlSurvivalState;
        protected DropDownList ddlStatus;
        protected DropDownList ddlTerminalType;
        protected DropDownList ddlCar;
        protected DropDownList dllOrderWay;
        protected HtmlGenericControl ddlCar1;
        protected DropDownList ddlCancelStatus;
        protected HtmlGenericControl ddlCancelStatus1;
        protected HtmlGenericControl Div1;
        protected DropDownList ddlorderTypes;
        protected TextBox txtKey;
        protected DropDownList ddlCancelRemork;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected Button btnSearch;
        protected Button btnExport;
        protected DropDownList ddltxtPageNum;
        protected HtmlGenericControl PageContent;
        #endregion


        #region Load事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // 权限验证

            if (GetAdminInfo().user_name.Contains("admin"))
            {
                isAdminControl = true;
            }
            else { isAdminControl = true; }

            // Edit-right holders lose the car-type and cancel-status blocks.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Edit.ToString()))
            {
                // The dropdowns inside these hidden blocks still feed searchDic. For these users,
                // BindData also adds the fixed cartype filter.
                ddlCar1.Visible = false;
                ddlCancelStatus1.Visible = false;
                isAdminControl = true;
            }
            // The export button is hidden on every load, whether or not the request is a postback.
            btnExport.Visible = false;
            if (!IsPostBack)
            {
                // On a first request, InitSearch runs before ddlCar and ddlCancelRemork have
                // items, so a saved selection cannot stick to them yet. The two assignments after
                // the list binding apply it again.
                InitSearch();
                if (!string.IsNullOrEmpty(searchDic["ordertypes"]))
                {
                    // Order type 3 fills ddlCar with worker types instead of car types. Both lists
                    // start with a -1 placeholder code, so the car test in BindData behaves the
                    // same for either list.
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
                // If the saved value is not in the list, FindByValue returns null and IndexOf
                // returns -1. Setting SelectedIndex to -1 then clears the selection.
                ddlCar.SelectedIndex = ddlCar.Items.IndexOf(ddlCar.Items.FindByValue(searchDic["car"]));
                ddlCancelRemork.SelectedIndex = ddlCancelRemork.Items.IndexOf(ddlCancelRemork.Items.FindByValue(searchDic["cancelremarks"]));
            }

        }
        #endregion
        #region 查询数据初始化
        /// <summary>
        /// Either builds the filters for the first time or restores them from session. Both
        /// branches end with exactly one BindData call.
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // The keys below are read with the indexer, so every key that LoadSearch writes
                // must exist in the saved dictionary, or a KeyNotFoundException is thrown. Only
                // car and cancelremarks are checked first.
                searchDic = (Dictionary<string, string>)Session[pageCode];
                string page = RENVENIX.Common.DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    // A page number from the query string, as produced by the pager link,
                    // overrides the saved page in the same dictionary instance.
                    searchDic["page"] = page;
                }
                // Unlike in LoadSearch, an empty order type here keeps the saved value instead of
                // resetting it to -1.
                string type = ddlorderTypes.SelectedValue;
                if (!string.IsNullOrEmpty(type))
                {
                    searchDic["ordertypes"] = type;
                }
                ddlStatus.SelectedValue = searchDic["status"];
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
                BindData();
            }
        }
        #endregion

        #region 加载查询条件数据
        /// <summary>
        /// Rebuilds searchDic from the current control values, always at page 1, stores it in
        /// Session under pageCode, and then binds.
        /// </summary>
        private void LoadSearch()
        {
            Manager currentUser = RENVENIX.Content.ManagerUtils.GetCurrentUser();
            string type = ddlorderTypes.SelectedValue;
            if (!string.IsNullOrEmpty(type))
            {
                searchDic["ordertypes"] = type;
            }
            else
            {
                // -1 means no order-type filter. BindData skips the key for it, and Page_Load
                // binds the car list for any value other than 3.
                searchDic["ordertypes"] = "-1";
            }
            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["survivalState"] = ddlSurvivalState.SelectedValue;//活动状态
            searchDic["car"] = ddlCar.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";

            //添加终端类型
            searchDic["TerminalType"] = ddlTerminalType.SelectedValue;
            //添加排序方式
            searchDic["OrderByWay"] = dllOrderWay.SelectedValue;
            //添加时间区间
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            // 订单业务
            searchDic["cancelorder"] = ddlCancelStatus.SelectedValue;
            //取消客户原因
            searchDic["cancelremarks"] = ddlCancelRemork.SelectedValue;

            // The dictionary is saved before BindData runs, so later requests restore these
            // filters even if the query fails.
            Session[pageCode] = searchDic;
            BindData();
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// Negative dropdown values mean "all". Status is filtered only when above -2, and the
        /// other dropdowns only when above -1. Each filter key is added at most once, because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        public void BindData()
        {
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            string pageSizeStr = DTRequest.GetString("pageSize");
            int pageSize = 0;
            if (string.IsNullOrEmpty(pageSizeStr))
            {
                // With no pageSize in the query string, the value saved in the cookie decides,
                // falling back to 30.
                pageSize = GetPageSize(30);
            }
            else
            {
                // A pageSize from the query string is written to the cookie for this page code.
                // GetPageSize is then called with the parsed request value as its default.
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSizeStr.ToString(), 14400);
                pageSize = GetPageSize(StringExt.ToInt(pageSizeStr));
            }
            Dictionary<string, string> searchKey = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                // The free-text key box searches by shipperTel only.
                searchKey.Add("shipperTel", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["ordertypes"]) && searchDic["ordertypes"] != "-1")
            {
                searchKey.Add("ordertypes", searchDic["ordertypes"]);
            }
            // Because the test is above -2, a status value of -1 is passed through as a filter.
            if (StringExt.ToInt(searchDic["status"]) > -2)
            {
                searchKey.Add("status", searchDic["status"]);
            }
            if (StringExt.ToInt(searchDic["survivalState"]) > -1)
            {
                searchKey.Add("survivalState", searchDic["survivalState"]);
            }
            if (StringExt.ToInt(searchDic["car"]) > -1)
            {
                // The dropdown choice goes under carType with a capital T. The Edit-right branch
                // below adds a separate cartype key; dictionary keys are compared
                // case-sensitively, so both can be present.
                searchKey.Add("carType", searchDic["car"]);
            }

            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Edit.ToString()))
            {
                var carid = new CarTypeDictionaryService().GetCarIdByName(carType);
                // If no car type matches the name, carid is null and the key is added with a null
                // value.
                searchKey.Add("cartype", carid?.code.ToString());
            }
            //终端类型
            if (StringExt.ToInt(searchDic["TerminalType"]) > -1)
            {
                searchKey.Add("TerminalType", searchDic["TerminalType"]);
            }
            //排序方式
            if (StringExt.ToInt(searchDic["OrderByWay"]) > -1)
            {
                if (StringExt.ToInt(searchDic["OrderByWay"]) == 1)
                {
                    OrderByWay = "createTime";
                }
                else if (StringExt.ToInt(searchDic["OrderByWay"]) == 2)
                {
                    OrderByWay = "bookTime";
                }
                else if (StringExt.ToInt(searchDic["OrderByWay"]) == 3)
                {
                    OrderByWay = "finishTime";
                }
            }

            //时间区间-开始
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                DateTime.TryParse(searchDic["star"], out star);
                // The bound is the sort column name, a comma and the date, so the range applies to
                // whichever column the list is sorted by. For example, sort choice 2 gives
                // "bookTime," followed by the date. An unparsable date leaves DateTime.MinValue.
                searchKey.Add("star", OrderByWay + "," + star.ToString());
            }
            //时间区间-结束
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                // The value sent is the day after the entered end date. If parsing fails, the
                // result is DateTime.MinValue plus one day.
                searchKey.Add("end", OrderByWay + "," + end.AddDays(1).ToString());
            }
            //订单业务，司服，代驾
            if (StringExt.ToInt(searchDic["cancelorder"]) > -1)
            {
                string WhereStr = string.Empty;
                if (StringExt.ToInt(searchDic["cancelorder"]) == 1)
                {
                    // Value 1 selects cancelled orders that have a businessId. Any other
                    // non-negative value, such as 0 or 2, selects cancelled orders without one.
                    // The value stored under this key is condition text, not a plain field value.
                    WhereStr = " businessId is not null AND cancelStatus!=0 ";
                }
                else
                {
                    WhereStr = " businessId is  null AND cancelStatus!=0 ";
                }
                searchKey.Add("cancelorder", WhereStr);
            }

            //取消客户原因
            if (searchDic["cancelremarks"] != "取消原因")
            {
                // The placeholder text that BindCarDropData or BindWorkerDropData puts at index 0
                // means no filter. Any other reason is passed by its text.
                searchKey.Add("cancelremarks", searchDic["cancelremarks"]);
            }
            var currentUser = RENVENIX.Content.ManagerUtils.GetCurrentUser();
            // Every query is also limited to the current manager's areaname.
            searchKey.Add("city", currentUser.areaname);

            var page = new OrderService().PlacePage(pageIndex, pageSize, searchKey, " order by " + OrderByWay + " desc");

            // The two totals receive the same searchKey as PlacePage but no page index or size.
            totalAmount = new OrderService().getPlaceTotalAmount(searchKey);
            totalPayAmount = new OrderService().getPlaceTotalPayAmount(searchKey);
            ddltxtPageNum.SelectedValue = pageSize.ToString();
            orderList = page.Items;
            // The link carries only the page number in page={0}, with __id__ handed to
            // OutPageList. InitSearch restores every other filter from session.
            string pageUrl = Utils.CombUrlTxt("Placeorder_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, page.TotalItems, pageUrl, 8);

        }
        #endregion



        #region 查询下拉列表
        /// <summary>
        /// Binds the car types with a -1 placeholder first, then the cancel reasons. Each reason
        /// uses the same text as its label and its value, and the list is headed by the placeholder
        /// text that BindData treats as no filter.
        /// </summary>
        private void BindCarDropData()
        {

            var cars = Enumerable.ToList(new CarTypeDictionaryService().GetList());
            cars.Insert(0, new CarTypeDictionary() { code = -1, name = "用车类型" });
            ddlCar.DataSource = cars;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();
            List<OrderDictionary> cancel = new OrderDictionaryService().GetCancelList();
            cancel.Insert(0, new OrderDictionary() { value = "取消原因" });
            ddlCancelRemork.DataSource = cancel;
            ddlCancelRemork.DataTextField = "value";
            ddlCancelRemork.DataValueField = "value";
            ddlCancelRemork.DataBind();
        }
        #endregion
        #region  查询下拉列表代驾

        /// <summary>
        /// Same as BindCarDropData, except ddlCar receives worker types; this is used when the
        /// saved order type is 3.
        /// </summary>
        private void BindWorkerDropData()
        {

            var workers = Enumerable.ToList(new WorkerTypeDictionaryService().GetList());
            workers.Insert(0, new WorkerTypeDictionary() { code = -1, name = "用工类型" });
            ddlCar.DataSource = workers;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();
            List<OrderDictionary> cancel = new OrderDictionaryService().GetCancelList();
            cancel.Insert(0, new OrderDictionary() { value = "取消原因" });
            ddlCancelRemork.DataSource = cancel;
            ddlCancelRemork.DataTextField = "value";
            ddlCancelRemork.DataValueField = "value";
            ddlCancelRemork.DataBind();
        }
        #endregion
        #region 查询
        /// <summary>
        /// Calls LoadSearch, so a search replaces the saved filters with the current control values
        /// and returns to page 1. The catch rethrows the same exception unchanged.
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                LoadSearch();
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion
        /// <summary>
        /// Returns the page size from this page's cookie when it parses to a positive integer,
        /// otherwise the default. For example, a cookie of 50 gives 50, while a cookie of 0, "abc"
        /// or no cookie with a default of 30 gives 30.
        /// </summary>
        private int GetPageSize(int _default_size)
        {

            int _pagesize;

            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }


        #region 导出
        /// <summary>
        /// Fetches up to 10000 orders through OrderService.Page with an empty filter set, newest
        /// createTime first, so none of the on-screen filters apply. The orders are put into an
        /// 11-column table that is passed to ExportExcel.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {

            Dictionary<string, string> searchKey = new Dictionary<string, string>();
            var page = new OrderService().Page(1, 10000, searchKey, " order by createTime desc", "");
            DataTable tempDt = new DataTable();
            tempDt.Columns.Add("订单编号");
            tempDt.Columns.Add("客户");
            tempDt.Columns.Add("开始时间");
            tempDt.Columns.Add("结束时间");
            tempDt.Columns.Add("始发地");
            tempDt.Columns.Add("经停地");
            tempDt.Columns.Add("目的地");
            tempDt.Columns.Add("司机");
            tempDt.Columns.Add("车牌号");
            tempDt.Columns.Add("用车类型");
            tempDt.Columns.Add("状态");
            foreach (var item in page.Items)
            {
                DataRow dr = tempDt.NewRow();
                // The indexes follow the order in which the columns were added, so adding or
                // moving a column means shifting these assignments.
                dr[0] = item.orderNo;
                dr[1] = item.yhName;
                dr[2] = item.bookTime;
                dr[3] = item.finishTime;
                dr[4] = item.startAddress;
                dr[5] = item.stopAddress;
                dr[6] = item.endAddress;
                dr[7] = item.grName;
                dr[8] = item.carNo;
                dr[9] = GetCarName(item.grType);
                dr[10] = GetOrderStatusName(item.status, item.cancelStatus);
                tempDt.Rows.Add(dr);
            }
            ExportExcel(tempDt, "订单列表");
        }



        #endregion
    }
}
