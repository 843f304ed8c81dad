/*
 * Lists orders on an admin page with filters held in session state under pageCode. LoadSearch
 * builds the filters from the controls and the ordertypes query value, and InitSearch restores
 * them on later visits and writes them back into the controls. BindData turns them into a
 * searchKey map, adding the signed-in admin's channel and city, then queries one page of orders,
 * two totals and the total count, and renders a pager that keeps ordertypes in its links.
 * Alongside the car, status and date filters, there are filters for the tousu dropdown, move-home
 * type and a city that applies only when the area box is ticked.
 */
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Linq;
using RENVENIX.Content.Common;
using System.Data;
using System.Web.UI;

namespace RENVENIX.Web.admin.other
{
    /// <summary>
    /// ASP.NET creates a new page instance for each request, so all state between requests goes
    /// through Session and the query string.
    /// </summary>
    public class orderFalse_list : ManagePage
    {
        /// <summary>
        /// BindData looks up this car type name for users with the Edit right and adds its code as
        /// a cartype filter.
        /// </summary>
        public const string carType = "顺丰车";
        // 订单分类
        public string type = "1";
        // 页面编码
        public string pageCode = "orderFalse_list";
        // 查询条件会话集合
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<Order> orderList = new List<Order>();
        /// <summary>
        /// BindData changes this only for sort choices 1, 2 and 3; any other choice keeps
        /// createTime.
        /// </summary>
        private string OrderByWay = "createTime";
        public bool isAdminControl = false;

        public decimal totalPayAmount = 0.0m;

        public decimal totalAmount = 0.0m;
        /// <summary>
        /// Set from the paged query's TotalItems, so it counts all matching orders, not just the
        /// current page.
        /// </summary>
        public decimal ordercount = 0.0m;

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
        protected DropDownList ddlMoveHomeType;
        protected CheckBox isCheckArea;
        protected HtmlSelect selCity;
        protected HiddenField hfCity;
        protected HiddenField hfId;
        protected DropDownList ddlTousu;
        protected TextBox txtKey;
        protected DropDownList ddlCancelRemork;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected Button btnSearch;
        protected Button btnExport;
        protected HtmlGenericControl toggleDivData;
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
            // This is an empty string when the query has no ordertypes value.
            type = DTRequest.GetString("ordertypes");

            // Holders of the Edit right for this page get the car-type, data-toggle,
            // cancel-status and order-status controls hidden.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Edit.ToString()))
            {
                ddlCar1.Visible = false;
                toggleDivData.Visible = false;
                ddlCancelStatus1.Visible = false;
                // ddlStatus is hidden, but its value still goes into searchDic, so the status
                // filter keeps applying.
                this.ddlStatus.Visible = false;
                isAdminControl = true;
            }
            // The export button is hidden on every load.
            btnExport.Visible = false;
            if (!IsPostBack)
            {
                // InitSearch runs before the dropdowns are bound, so on a first load it binds data
                // from the designer defaults. The car and cancel-reason selections are put back
                // once the lists are bound below.
                InitSearch();
                if (!string.IsNullOrEmpty(searchDic["ordertypes"]))
                {
                    // Order type 3 fills ddlCar with worker types; any other value, or an empty
                    // one, fills it with car types.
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
                // A saved value missing from the new list makes IndexOf return -1, which clears
                // the selection.
                ddlCar.SelectedIndex = ddlCar.Items.IndexOf(ddlCar.Items.FindByValue(searchDic["car"]));
                ddlCancelRemork.SelectedIndex = ddlCancelRemork.Items.IndexOf(ddlCancelRemork.Items.FindByValue(searchDic["cancelremarks"]));
            }

        }
        #endregion
        #region 查询数据初始化
        /// <summary>
        /// Builds the filters for the first time or restores them from session. Both branches end
        /// in BindData.
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = (Dictionary<string, string>)Session[pageCode];
                string page = RENVENIX.Common.DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // The order type here comes from the query string, which the pager link keeps. An
                // empty value leaves the saved type unchanged.
                string type = RENVENIX.Common.DTRequest.GetString("ordertypes");
                if (!string.IsNullOrEmpty(type))
                {
                    searchDic["ordertypes"] = type;
                }
                ddlStatus.SelectedValue = searchDic["status"];
                // Keys without a ContainsKey check are read with the indexer and must exist in the
                // saved dictionary, or a KeyNotFoundException is thrown.
                ddlTousu.SelectedValue= searchDic["tousu"];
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
                if (searchDic.ContainsKey("MoveHomeType"))
                {
                    ddlMoveHomeType.SelectedValue = searchDic["MoveHomeType"];
                }
               
                // The check key is written only when the area box was ticked. In that case the
                // city id goes back into the hidden field; otherwise it goes into the selCity
                // dropdown.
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
        #endregion

        #region 加载查询条件数据
        private void LoadSearch()
        {
            // Rebuilds searchDic from the query string and the controls, always at page 1, saves
            // it in Session and binds.
            string type = RENVENIX.Common.DTRequest.GetString("ordertypes");
            if (!string.IsNullOrEmpty(type))
            {
                searchDic["ordertypes"] = type;
            }
            else
            {
                // An empty query order type becomes 0. BindData adds ordertypes whenever the value
                // is non-empty, so 0 is sent as a filter too.
                searchDic["ordertypes"] = "0";
            }
            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["tousu"] = ddlTousu.SelectedValue;
            searchDic["survivalState"] = ddlSurvivalState.SelectedValue;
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
            //搬家
            searchDic["MoveHomeType"] = ddlMoveHomeType.SelectedValue;

            //城市
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            //取消客户原因
            searchDic["cancelremarks"] = ddlCancelRemork.SelectedValue;

            //开启全区搜索
            if (isCheckArea.Checked)
            {
                // searchDic is a fresh dictionary on each request, so a missing check key means
                // the box was unchecked.
                searchDic["check"] = "1";
            }

            Session[pageCode] = searchDic;
            BindData();
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// Negative dropdown values mean "all". Status is filtered when above -2, and the other
        /// dropdowns when above -1. Each key is added at most once because Dictionary.Add throws on
        /// duplicates.
        /// </summary>
        public void BindData()
        {
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            string pageSizeStr = RENVENIX.Common.DTRequest.GetString("pageSize");
            int pageSize = 0;
            if (string.IsNullOrEmpty(pageSizeStr))
            {
                pageSize = GetPageSize(30);
            }
            else
            {
                // The query pageSize is stored in this page's cookie, and GetPageSize is called
                // with the parsed request value as its default.
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSizeStr.ToString(), 14400);
                pageSize = GetPageSize(StringExt.ToInt(pageSizeStr));
            }
            Dictionary<string, string> searchKey = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                searchKey.Add("shipperTel", searchDic["key"]);
            }
            // Unlike the other dropdown filters, any non-empty order type is sent, including 0.
            if (!string.IsNullOrEmpty(searchDic["ordertypes"]))
            {
                searchKey.Add("ordertypes", searchDic["ordertypes"]);
            }
            if (StringExt.ToInt(searchDic["status"]) > -2)
            {
                searchKey.Add("status", searchDic["status"]);
            }

            if (StringExt.ToInt(searchDic["tousu"]) > -1)
            {
                // The tousu choice is sent under the key lockstatus.
                searchKey.Add("lockstatus", searchDic["tousu"]);
            }
            if (StringExt.ToInt(searchDic["survivalState"]) > -1)
            {
                searchKey.Add("survivalState", searchDic["survivalState"]);
            }
            if (StringExt.ToInt(searchDic["car"]) > -1)
            {
                // The dropdown choice uses carType with a capital T. The Edit-right branch adds a
                // separate cartype key, and case-sensitive keys let both exist.
                searchKey.Add("carType", searchDic["car"]);
            }

            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Edit.ToString()))
            {
                var carid = new CarTypeDictionaryService().GetCarIdByName(carType);
                // When no car type has that name, carid is null and the added value is null.
                searchKey.Add("cartype", carid?.code.ToString() );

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

            // areaname and channel come from the signed-in admin, not from the form.
            var uname = GetAdminInfo().areaname;
            var channel = GetAdminInfo().channel;
            if (!string.IsNullOrEmpty(channel))
            {
                searchKey.Add("channel", channel);
            }

            // A non-empty admin areaname takes precedence over any city chosen on the form.
            if (!string.IsNullOrEmpty(uname))
            {
                searchKey.Add("city", uname);
            }
            else
            {
                // Without an admin areaname, the city applies only when the saved id is non-empty,
                // is not 0, and the area box is ticked. The id is then turned into a city name
                // through CityService; with the box unticked, no city filter is added.
                if(!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
                { 
                    if (isCheckArea.Checked)
                    { 
                        var cityname = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                        searchKey.Add("city", cityname);
                    }
                }
            }

            //时间区间-开始
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                DateTime.TryParse(searchDic["star"], out star);
                // The start bound is the sort column name, a comma and the date, so the range
                // follows the sort column. An unparsable date leaves DateTime.MinValue.
                searchKey.Add("star", OrderByWay + "," + star.ToString());
            }
            //时间区间-结束
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                // The value sent is the day after the entered end date. For example, with sort
                // choice 3 it is "finishTime," followed by that next day.
                searchKey.Add("end", OrderByWay + "," + end.AddDays(1).ToString());
            }
            //订单业务，司服，代驾
            if (StringExt.ToInt(searchDic["cancelorder"]) > -1)
            {
                string WhereStr = string.Empty;
                if (StringExt.ToInt(searchDic["cancelorder"]) == 1)
                {
                    // Value 1 selects cancelled orders with a businessId; any other non-negative
                    // value selects cancelled orders without one. The stored value is condition
                    // text.
                    WhereStr = " businessId is not null AND cancelStatus!=0 ";
                }
                else
                {
                    WhereStr = " businessId is  null AND cancelStatus!=0 ";
                }
                searchKey.Add("cancelorder", WhereStr);
            }
            //搬家
            if (StringExt.ToInt(searchDic["MoveHomeType"]) > -1)
            {
                // A move-home type is sent only when its dropdown value is above -1.
                searchKey.Add("MoveHomeType", searchDic["MoveHomeType"]);
            }
            //取消客户原因
            if (searchDic["cancelremarks"] != "取消原因")
            {
                // The placeholder at index 0 of the cancel-reason list means no filter. Any other
                // reason is sent by its text.
                searchKey.Add("cancelremarks", searchDic["cancelremarks"]);
            }
           
            // The two totals get the same searchKey but no page arguments.
            var page = new OrderService().Page(pageIndex, pageSize, searchKey, " order by " + OrderByWay + " desc", "");
            totalAmount = new OrderService().getTotalAmount(searchKey);
            totalPayAmount = new OrderService().getTotalPayAmount(searchKey);
            ddltxtPageNum.SelectedValue = pageSize.ToString();
            orderList = page.Items;
            ordercount = page.TotalItems;
            string type = RENVENIX.Common.DTRequest.GetString("ordertypes");
            // The current request's ordertypes is URL-encoded into each pager link, so InitSearch
            // on the next page sees the same order type.
            string pageUrl = Utils.CombUrlTxt("orderFalse_list.aspx", "page={0}&ordertypes={1}", "__id__", Server.UrlEncode(type));
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, page.TotalItems, pageUrl, 8);

        }
        #endregion



        #region 查询下拉列表
        /// <summary>
        /// Binds the car types under a -1 placeholder, then the cancel reasons with the same label
        /// and value, headed by the placeholder text that BindData ignores.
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
        /// Same as BindCarDropData, except ddlCar gets worker types; this is used for order type 3.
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
        /// Calls LoadSearch, which resets to page 1 and replaces the saved filters. The catch
        /// rethrows the same exception unchanged.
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
        /// Returns the cookie's page size when it parses to a positive integer, otherwise the
        /// default. For example, a cookie of 0 with a default of 30 returns 30.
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
        /// Exports up to 10000 orders fetched with an empty filter set, newest createTime first, so
        /// the page's filters and the admin's city and channel do not apply.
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
                // Each index matches the position of its column as added above.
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
