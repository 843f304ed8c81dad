/*
 * Lists orders for administrators, filtered by search criteria kept in session under
 * "orderpic_list". On the first request, Page_Load fills the type and cancel-reason dropdowns.
 * InitSearch then either restores the saved criteria into the controls or lets LoadSearch read
 * them from the controls, and both paths end in BindData. BindData turns the criteria into a
 * filter dictionary for OrderService, loads one page of orders with the filtered totals, and
 * renders the pager HTML. The search button rebuilds the criteria through LoadSearch, and the
 * export button writes orders to a spreadsheet.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static RENVENIX.Common.DTEnums;

namespace RENVENIX.Web.admin.other
{
    public partial class orderpic_list : ManagePage
    {
        /// <summary>
        /// Set from the "ordertypes" query value in Page_Load, and empty when that value is absent;
        /// it chooses which list is bound into ddlCar.
        /// </summary>
        public string type = "1";
        public string pageCode = "order_list";
        /// <summary>
        /// Search criteria keyed by name. InitSearch replaces this instance with the dictionary
        /// stored in session and updates its page, ordertypes and amount entries in place.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Filled by BindData with the orders of the current page only.
        /// </summary>
        public List<Order> orderList = new List<Order>();
        // 订单按时间排序
        string OrderByWay = "createTime";
        public bool isAdminControl = false;

        public decimal totalPayAmount = 0.0M;   // 订单总实付金额
        public decimal totalAmount = 0.0M;      // 订单总金额
        /// <summary>
        /// Total number of matching orders across all pages, taken from the paged result.
        /// </summary>
        public decimal ordercount = 0.0M;       // 订单总数
        /// <summary>
        /// 车型 顺丰车
        /// </summary>
        public const string carType = "顺丰车";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                isAdminControl = true;
            }
            else
            {
                isAdminControl = true;
            }
            type = DTRequest.GetString("ordertypes");
            // Users with Edit rights on order_list get a narrowed view: the type, cancel and
            // status controls are hidden, and BindData also forces a fixed car-type filter for
            // them.
            if (ChkUserRole(pageCode, ActionEnum.Edit.ToString()))
            {
                ddlCar1.Visible = false;
                toggleDivData.Visible = false;
                ddlCancelStatus1.Visible = false;
                this.ddlStatus.Visible = false;
                isAdminControl = true;
            }

            //判断操作按钮显示状态
            btnExport.Visible = false;
            // Dropdowns are bound only on the first request and keep their items across postbacks;
            // on a postback, searching is driven by lbtnSearch_Click.
            if (!IsPostBack)
            {
                Dictionary<string, string> savedSearch = Session["orderpic_list"] as Dictionary<string, string>;
                // The query value wins, then the saved session value, then empty. For example,
                // with no query value and a saved ordertypes of "3", worker types are bound.
                string bindOrderTypes = !string.IsNullOrEmpty(type) ? type : (savedSearch != null && savedSearch.ContainsKey("ordertypes") ? savedSearch["ordertypes"] : "");
                if (!string.IsNullOrEmpty(bindOrderTypes))
                {
                    if (bindOrderTypes == "3")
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
                // Must run after the dropdowns are bound, so that FindByValue can locate the saved
                // selections.
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // With no saved criteria, the defaults currently shown in the controls become the
            // criteria.
            if (Session["orderpic_list"] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session["orderpic_list"] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");

                if (!string.IsNullOrEmpty(page))
                {
                    // A page number in the query overrides the saved one, so pager links change
                    // the page while every other saved criterion persists.
                    searchDic["page"] = page;
                }

                string ordertypes = DTRequest.GetString("ordertypes");
                if (!string.IsNullOrEmpty(ordertypes))
                {
                    searchDic["ordertypes"] = ordertypes;
                }

                string amount = DTRequest.GetString("amount");
                if (!string.IsNullOrEmpty(amount))
                {
                    searchDic["amount"] = amount;
                }

                // These keys are read without ContainsKey, so they rely on the session dictionary
                // having been written by LoadSearch, which sets all of them.
                ddlStatus.SelectedValue = searchDic["status"];
                ddlTousu.SelectedValue = searchDic["tousu"];
                ddlSurvivalState.SelectedValue = searchDic["survivalState"];
                if (searchDic.ContainsKey("car"))
                {
                    // When the saved value is not in the list, FindByValue returns null and
                    // IndexOf returns -1, which clears the selection instead of throwing.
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

                if (searchDic.ContainsKey("cuohe"))
                {
                    ddlCuohe.SelectedValue = searchDic["cuohe"];
                }

                if (searchDic.ContainsKey("gendan"))
                {
                    ddlGendan.SelectedValue = searchDic["gendan"];
                }

                // The saved city goes into hfCity when the area checkbox was ticked, otherwise
                // into selCity.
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
        /// Builds fresh criteria from the query and the controls and saves them in session. A
        /// missing ordertypes or amount defaults to "0", and page is reset to 1 so that a new
        /// search starts at the first page.
        /// </summary>
        private void LoadSearch()
        {
            string ordertypes = DTRequest.GetString("ordertypes");
            if (!string.IsNullOrEmpty(ordertypes))
            {
                searchDic["ordertypes"] = ordertypes;
            }
            else
            {
                searchDic["ordertypes"] = "0";
            }

            string amount = DTRequest.GetString("amount");
            if (!string.IsNullOrEmpty(amount))
            {
                searchDic["amount"] = amount;
            }
            else
            {
                searchDic["amount"] = "0";
            }

            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["tousu"] = ddlTousu.SelectedValue;
            searchDic["survivalState"] = ddlSurvivalState.SelectedValue;
            searchDic["car"] = ddlCar.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["TerminalType"] = ddlTerminalType.SelectedValue;
            searchDic["OrderByWay"] = dllOrderWay.SelectedValue;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["cancelorder"] = ddlCancelStatus.SelectedValue;
            searchDic["MoveHomeType"] = ddlMoveHomeType.SelectedValue;
            searchDic["cuohe"] = ddlCuohe.SelectedValue;
            searchDic["gendan"] = ddlGendan.SelectedValue;
            // A hidden-field value of "0" is replaced by a fixed default city code.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["cancelremarks"] = ddlCancelRemork.SelectedValue;

            // The "check" key is written only when the box is ticked; InitSearch treats a missing
            // key as unticked.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }

            // Saved before binding, so the next GET request restores these criteria through
            // InitSearch.
            Session["orderpic_list"] = searchDic;

            BindData();
        }

        public void BindData()
        {
            // ToInt is given 1 as its fallback for the saved page value.
            int pageIndex = searchDic["page"].ToInt(1);
            string pageSize = DTRequest.GetString("pageSize");
            int _pageSize = 0;
            // An explicit pageSize in the query is written to a cookie so that later requests
            // reuse it, and it is also passed to GetPageSize as the default; otherwise the cookie
            // value or 30 is used.
            if (string.IsNullOrEmpty(pageSize))
            {
                _pageSize = GetPageSize(30);//每页行数
            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                _pageSize = GetPageSize(pageSize.ToInt());//每页行数
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("shipperTel", searchDic["key"]);
            }

            if (!string.IsNullOrEmpty(searchDic["ordertypes"]))
            {
                dic.Add("ordertypes", searchDic["ordertypes"]);
            }

            if (!string.IsNullOrEmpty(searchDic["amount"]))
            {
                dic.Add("amount", searchDic["amount"]);
            }

            // A value at or below the threshold means no filter. Status uses -2 as its cutoff, so
            // -1 is still sent as a status filter, while the other dropdowns treat -1 as "all".
            if (searchDic["status"].ToInt() > -2)
            {
                dic.Add("status", searchDic["status"]);
            }

            if (searchDic["tousu"].ToInt() > -1)
            {
                dic.Add("lockstatus", searchDic["tousu"]);
            }

            if (searchDic["survivalState"].ToInt() > -1)
            {
                dic.Add("survivalState", searchDic["survivalState"]);
            }

            if (searchDic["car"].ToInt() > -1)
            {
                dic.Add("carType", searchDic["car"]);
            }

            // Adds "cartype" in lower case. The dictionary uses the default case-sensitive
            // comparer, so this key can coexist with the "carType" key added above without Add
            // throwing. The value is null when no type by that name is found.
            if (ChkUserRole(pageCode, ActionEnum.Edit.ToString()))
            {
                var carTypeDictionaryServer = new CarTypeDictionaryService();
                var carTypeInfo = carTypeDictionaryServer.GetCarIdByName(carType);
                var carId = carTypeInfo?.code;
                dic.Add("cartype", carId != null ? carId.ToString() : null);
            }
            if (searchDic["TerminalType"].ToInt() > -1)
            {
                dic.Add("TerminalType", searchDic["TerminalType"]);
            }

            // 1, 2 and 3 choose createTime, bookTime and finishTime; any other non-negative value
            // keeps the current column.
            if (searchDic["OrderByWay"].ToInt() > -1)
            {
                // 1-创建时间，2-预约时间，3-完成时间
                if (searchDic["OrderByWay"].ToInt() == 1)
                {
                    OrderByWay = "createTime";
                }
                else if (searchDic["OrderByWay"].ToInt() == 2)
                {
                    OrderByWay = "bookTime";
                }
                else if (searchDic["OrderByWay"].ToInt() == 3)
                {
                    OrderByWay = "finishTime";
                }
            }
            // The administrator's own area and channel take part in the filter; when an area is
            // set, the city chosen on the page is ignored.
            string gw = GetAdminInfo().areaname;
            string qd= GetAdminInfo().channel;
            if (!string.IsNullOrEmpty(qd))
            {
                dic.Add("channel", qd);
            }
            if (!string.IsNullOrEmpty(gw))
            {
                dic.Add("city", gw);
            }
            else
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
                {
                    // The city filter applies only when the area checkbox is ticked, and it
                    // filters by the city's name, not its code.
                    if (isCheckArea.Checked)
                    {
                        var city = new RENVENIX.Content.Service.CityService().GetModel(searchDic["city"].ToInt());
                        string cityStr = city.name;
                        dic.Add("city", cityStr);
                    }
                }
            }

            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime dt_st;
                 DateTime.TryParse(searchDic["star"], out dt_st);
                // Stored as "column,date" so that the date bound applies to the current sort
                // column.
                dic.Add("star", OrderByWay + ","+ dt_st.ToString() );
            }

            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime dt_end;
                DateTime.TryParse(searchDic["end"], out dt_end);
                // One day is added so the whole end day is included: an end of the 1st becomes
                // midnight of the 2nd.
                dic.Add("end", OrderByWay + ","+ dt_end.AddDays(1).ToString());
            }

            if (searchDic["cancelorder"].ToInt() > -1)
            {
                // Passes a SQL condition fragment rather than a value. A value of 1 selects
                // cancelled orders that have a businessId; any other value above -1 selects
                // cancelled orders without one.
                string cancelStr = string.Empty;
                if (searchDic["cancelorder"].ToInt() == 1)
                {
                    cancelStr = " businessId is not null AND cancelStatus!=0 ";
                }
                else
                {
                    cancelStr = " businessId is  null AND cancelStatus!=0 ";
                }

                dic.Add("cancelorder", cancelStr);
            }

            if (searchDic["MoveHomeType"].ToInt() > -1)
            {
                dic.Add("MoveHomeType", searchDic["MoveHomeType"]);
            }

            if (searchDic["cuohe"].ToInt() > -1)
            {
                dic.Add("IsMatchOrder", searchDic["cuohe"]);
            }

            if (searchDic["gendan"].ToInt() > -1)
            {
                dic.Add("FollowOrder", searchDic["gendan"]);
            }

            // The placeholder inserted first into ddlCancelRemork has this text as its value, so
            // selecting it means no filter.
            if (searchDic["cancelremarks"] != "取消原因")
            {
                dic.Add("cancelremarks", searchDic["cancelremarks"]);
            }

            // ordertypes is re-read from the query and passed separately to Page2; the pager URL
            // carries it so it survives paging.
            string ordertypes1 = DTRequest.GetString("ordertypes");
            Page<Order> ds = new OrderService().Page2(pageIndex, _pageSize, dic, " order by " + OrderByWay + " desc", ordertypes1);
            // Both totals are computed over the whole filtered set, not just the current page.
            totalAmount = new OrderService().getTotalAmount(dic);
            totalPayAmount = new OrderService().getTotalPayAmount(dic);

            ddltxtPageNum.SelectedValue = _pageSize.ToString();
            orderList = ds.Items;
            ordercount = ds.TotalItems;
            // The "__id__" placeholder in the page parameter is passed to OutPageList together
            // with the page size, current page and total count.
            string pageUrl = Utils.CombUrlTxt("orderpic_list.aspx", "page={0}&ordertypes={1}", "__id__", Server.UrlEncode(ordertypes1));
            PageContent.InnerHtml = Utils.OutPageList(_pageSize, pageIndex, ds.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// 绑定车型列表
        /// </summary>
        private void BindCarDropData()
        {
            // The placeholder code -1 fails the "> -1" check in BindData, so choosing it applies
            // no type filter.
            List<CarTypeDictionary> lists = new CarTypeDictionaryService().GetList().ToList<CarTypeDictionary>();
            lists.Insert(0, new CarTypeDictionary() { code = -1, name = "用车类型" });
            this.ddlCar.DataSource = lists;
            this.ddlCar.DataTextField = "name";
            this.ddlCar.DataValueField = "code";
            this.ddlCar.DataBind();

            List<OrderDictionary> orderDictionaryList = new OrderDictionaryService().GetCancelList();
            // The placeholder's value is the text that BindData compares against to skip the
            // cancel-reason filter.
            orderDictionaryList.Insert(0, new OrderDictionary() { value = "取消原因" });
            this.ddlCancelRemork.DataSource = orderDictionaryList;
            this.ddlCancelRemork.DataTextField = "value";
            this.ddlCancelRemork.DataValueField = "value";
            this.ddlCancelRemork.DataBind();
        }

        /// <summary>
        /// 用工类型
        /// </summary>
        private void BindWorkerDropData()
        {
            // Worker types are bound into the same ddlCar control, so the saved "car" criterion
            // then holds a worker type code and is still sent as carType.
            List<WorkerTypeDictionary> lists = new WorkerTypeDictionaryService().GetList().ToList<WorkerTypeDictionary>();
            lists.Insert(0, new WorkerTypeDictionary() { code = -1, name = "用工类型" });
            this.ddlCar.DataSource = lists;
            this.ddlCar.DataTextField = "name";
            this.ddlCar.DataValueField = "code";
            this.ddlCar.DataBind();

            List<OrderDictionary> orderDictionaryList = new OrderDictionaryService().GetCancelList();
            orderDictionaryList.Insert(0, new OrderDictionary() { value = "取消原因" });
            this.ddlCancelRemork.DataSource = orderDictionaryList;
            this.ddlCancelRemork.DataTextField = "value";
            this.ddlCancelRemork.DataValueField = "value";
            this.ddlCancelRemork.DataBind();
        }
        /// <summary>
        /// Rebuilds the criteria from the current control values and rebinds the list; the rethrow
        /// keeps the original stack trace.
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

        /// <summary>
        /// Returns the page size stored in the cookie when it parses to a positive integer,
        /// otherwise the given default. A cookie of "abc" or "0" with a default of 30 gives 30.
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

        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The filter dictionary is empty, so the export takes the first 10000 orders by
            // creation time, independent of the on-screen criteria.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            Page<Order> ds = new OrderService().Page(1, 10000, dic, " order by createTime desc", "");

            // Column order must match the dr[0]..dr[10] indexes set in the loop below.
            DataTable dt = new DataTable();
            dt.Columns.Add("订单编号");
            dt.Columns.Add("客户");
            dt.Columns.Add("开始时间");
            dt.Columns.Add("结束时间");
            dt.Columns.Add("始发地");
            dt.Columns.Add("经停地");
            dt.Columns.Add("目的地");
            dt.Columns.Add("司机");
            dt.Columns.Add("车牌号");
            dt.Columns.Add("用车类型");
            dt.Columns.Add("状态");
            foreach (Order m in ds.Items)
            {
                DataRow dr = dt.NewRow();
                dr[0] = m.orderNo;
                dr[1] = m.yhName;
                dr[2] = m.bookTime;
                dr[3] = m.finishTime;
                dr[4] = m.startAddress;
                dr[5] = m.stopAddress;
                dr[6] = m.endAddress;
                dr[7] = m.grName;
                dr[8] = m.carNo;
                // The type code and the status pair are converted to display names by helper
                // methods before they are written.
                dr[9] = GetCarName(m.grType);
                dr[10] = GetOrderStatusName(m.status, m.cancelStatus);
                dt.Rows.Add(dr);
            }

            // The filled table and the sheet title are passed to ExportExcel to produce the file.
            ExportExcel(dt, "订单列表");
        }
    }
}
