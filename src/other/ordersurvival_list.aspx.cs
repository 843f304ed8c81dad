/*
 * Paged admin list of orders with many filters: status, survival state, terminal, car type, cancel
 * reason, cancel kind, phone key, a date range on a chosen time column, and an optional city.
 * Filter values are kept in Session under pageCode. LoadSearch copies them from the controls and
 * resets to page 1. InitSearch restores them on a first load and lets a "page" query value pick
 * the page. BindData converts them into the dictionary and order clause passed to
 * OrderService.Page. Users with the Restrict action get some filters hidden and are limited to one
 * car type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class ordersurvival_list : ManagePage
    {
        public int type = 1;
        public string pageCode = "ordersurvival_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Items of the current page, filled by BindData for the markup to render.
        /// </summary>
        public List<RENVENIX.Content.Model.Order> orderList = new List<RENVENIX.Content.Model.Order>();
        /// <summary>
        /// Column used both for sorting and as the prefix of the date-range filters; it stays
        /// createTime unless OrderByWay 2 or 3 is chosen.
        /// </summary>
        private string OrderByWay = "createTime";
        public bool isAdminControl = false;
        /// <summary>
        /// Name looked up in CarTypeDictionaryService to find the car type that Restrict users are
        /// limited to.
        /// </summary>
        public const string carType = "顺丰车";//预约顺丰车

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

            // Restrict users lose the car, cancel-status and toggle sections; BindData adds the
            // matching car filter for them.
            if (ChkUserRole (pageCode, DTEnums.ActionEnum.Restrict.ToString()))
            {
                ddlCar1.Visible = false;
                toggleDivData.Visible = false;
                ddlCancelStatus1.Visible = false;
                isAdminControl = true;
            }

            // The export button is hidden on every request.
            btnExport.Visible = false;

            if (!IsPostBack)
            {
                // Drop-downs are filled before InitSearch so that restored values can be selected.
                BindCarDropData();
                InitSearch();
            }
        }

        /// <summary>
        /// 搜索条件初始化
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;

                string page = DTRequest.GetString("page");

                // Pager links carry only page={0}, so the other filters come from Session and only
                // the page number is taken from the query.
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }

                ddlStatus.SelectedValue = searchDic["status"];
                ddlSurvivalState.SelectedValue = searchDic["survivalState"];

                if (searchDic.ContainsKey("car"))
                {

                    ddlCar.SelectedIndex = ddlCar.Items.IndexOf(ddlCar.Items.FindByValue(searchDic["car"]));
                }

                if (searchDic.ContainsKey("CancelRemarks"))
                {
                    ddlCancelRemork.SelectedIndex = ddlCancelRemork.Items.IndexOf(ddlCancelRemork.Items.FindByValue(searchDic["CancelRemarks"]));
                }

                ddlTerminalType.SelectedValue = searchDic["TerminalType"];
                txtKey.Text = searchDic["key"];
                dllOrderWay.SelectedValue = searchDic["OrderByWay"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                ddlCancelStatus.SelectedValue = searchDic["cancelorder"];

                // The check flag is written only when the area box was ticked; in that case the
                // city goes to hfCity, otherwise to selCity.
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
        /// 添加搜索条件
        /// </summary>
        private void LoadSearch()
        {
            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["survivalState"] = ddlSurvivalState.SelectedValue;
            searchDic["car"] = ddlCar.SelectedValue;
            searchDic["key"] = txtKey.Text;
            // A new search always starts from the first page.
            searchDic["page"] = "1";
            searchDic["TerminalType"] = ddlTerminalType.SelectedValue;
            searchDic["OrderByWay"] = dllOrderWay.SelectedValue;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["cancelorder"] = ddlCancelStatus.SelectedValue;
            // A hidden city value of "0" is stored as "101001".
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["CancelRemarks"] = ddlCancelRemork.SelectedValue;

            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }

            Session[pageCode] = searchDic;

            BindData();
        }

        public void BindData()
        {
            int page = searchDic["page"].ToInt(1);

            //每页加载10条数据
            string strPageSize;
            int limit=0;
            // A pageSize query value is written to the cookie, so it sticks for later visits, and
            // is also passed as the fallback size.
            strPageSize = DTRequest.GetString("pageSize");
            if (string.IsNullOrEmpty(strPageSize))
            {
                limit = GetPageSize(10);
            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", strPageSize.ToString(), 14400);
                limit = GetPageSize(strPageSize.ToInt());
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("shipperTel", searchDic["key"]);
            }
            if (searchDic["status"].ToInt() > -1)
            {
                dic.Add("status", searchDic["status"]);
            }

            if (searchDic["survivalState"].ToInt() > -1)
            {
                dic.Add("survivalState", searchDic["survivalState"]);
            }


            if (searchDic["car"].ToInt() > -1)
            {
                dic.Add("carType", searchDic["car"]);
            }


            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Restrict.ToString()))
            {
                // Adds a "cartype" key, separate from "carType" above, holding the code of the car
                // type named carType; the code is null when no car type has that name.
                dic.Add("cartype", new CarTypeDictionaryService().GetCarIdByName(carType)?.code.ToString());
            }

            if (searchDic["TerminalType"].ToInt() > -1)
            {
                dic.Add("TerminalType", searchDic["TerminalType"]);
            }

            if (searchDic["OrderByWay"].ToInt() > -1)
            {
                // 1 selects createTime, 2 bookTime and 3 finishTime; any other value keeps the
                // current column.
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

            if (!string.IsNullOrEmpty(searchDic["city"]))
            {
                if (searchDic["city"] != "0")
                {
                    // The city filter applies only when the area box is ticked; the numeric city
                    // id is turned into the city name.
                    if (isCheckArea.Checked)
                    {
                        string cityName = new CityService().GetModel(searchDic["city"].ToInt()).name;
                        dic.Add("city", cityName);
                    }
                }
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {

                DateTime.TryParse(searchDic["star"], out var t);

                // The value is "column,time"; for example, with bookTime chosen the start filter
                // reads "bookTime," followed by the parsed start. Text that does not parse gives
                // DateTime.MinValue.
                dic.Add("star", OrderByWay + "," + t.ToString());
            }

            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime.TryParse(searchDic["end"], out var e);
                // One day is added so the end date counts in full: an end of day D becomes
                // midnight at the start of D+1.
                dic.Add("end", OrderByWay + "," + e.AddDays(1).ToString());
            }

            if (searchDic["cancelorder"].ToInt() > -1)
            {
                // The value passed on is a condition text: 1 selects cancelled orders that had a
                // driver, and any other non-negative value selects cancelled orders without one.
                string qr = string.Empty;
                if (searchDic["cancelorder"].ToInt() == 1)
                {
                    qr = " driverId is not null AND cancelStatus!=0 ";
                }
                else
                {
                    qr = " driverId is  null AND cancelStatus!=0 ";
                }

                dic.Add("cancelorder", qr);
            }

            // "取消原因" is the placeholder entry inserted in BindCarDropData, so only a real reason
            // adds a filter.
            if (searchDic["CancelRemarks"] != "取消原因")
            {
                dic.Add("CancelRemarks", searchDic["CancelRemarks"]);
            }

            // Results are sorted in descending order by the chosen column.
            Repository.Page<RENVENIX.Content.Model.Order> list = new OrderService().Page(page, limit, dic, " order by " + OrderByWay + " desc", "");
            ddltxtPageNum.SelectedValue = limit.ToString();
            orderList = list.Items;

            string pageUrl = Utils.CombUrlTxt("ordersurvival_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(limit, page, list.TotalItems, pageUrl, 8);
        }

        private void BindCarDropData()
        {

            List<CarTypeDictionary> carlist = (new CarTypeDictionaryService()).GetList().ToList();
            #region 车型数据
            carlist.Insert(
                   0,
                   new CarTypeDictionary()
                   {
                       code = -1,
                       name = "用车类型"
                   });
            ddlCar.DataSource = carlist;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();
            #endregion

            #region 取消原因
            var lists = (new OrderDictionaryService()).GetCancelList();
            // The placeholder's value equals its text, which matches the check in BindData.
            lists.Insert(
                   0,
                   new OrderDictionary()
                   {
                       value = "取消原因"
                   });
            ddlCancelRemork.DataSource = lists;
            ddlCancelRemork.DataTextField = "value";
            ddlCancelRemork.DataValueField = "value";
            ddlCancelRemork.DataBind();
            #endregion
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        /// <summary>
        /// Returns the cookie value when it parses to a positive int, else the given default.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int cookie;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out cookie))
            {
                if (cookie > 0)
                    return cookie;
            }
            return _default_size;
        }


        protected void btnExport_Click(object sender, EventArgs e)
        {

            // The export ignores the search filters: it takes up to 10000 orders, newest
            // createTime first, and writes one row per order into the eleven columns below.
            Repository.Page<RENVENIX.Content.Model.Order> pck = new OrderService().Page(1, 10000, new Dictionary<string, string>(), " order by createTime desc", "");

            System.Data.DataTable dt = new System.Data.DataTable();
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

            foreach (RENVENIX.Content.Model.Order item in pck.Items)
            {

                System.Data.DataRow dr = dt.NewRow();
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
                dt.Rows.Add(dr);
            }

            ExportExcel(dt, "订单列表");
        }
    }
}
