/*
 * Lists large transport orders for an admin page, filtered by a search state kept in session so
 * that pager links and return visits restore it. On the first request Page_Load binds the car-type
 * and cancel-reason lists, then InitSearch either builds the state from the controls through
 * LoadSearch or copies the saved state back into the controls. Both paths end in BindData, which
 * turns the state into a query for LargeOrderService, fills orderList with one page and renders
 * the pager. A search click rebuilds the state from the controls and resets to page 1. Users
 * holding the SFCar right see fewer filters and only orders of one fixed car type.
 */
using RENVENIX.Common;
using RENVENIX.Common.DTO;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENVENIX.Web.admin.other
{
    /// <summary>
    /// Admin list of large transport orders. It shares pageCode "order_list", and with it the
    /// right and the page-size cookie, with any other page using that code; its search is kept
    /// under its own session key.
    /// </summary>
    public class orderLarge_list : ManagePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddlSurvivalState;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.DropDownList ddlTerminalType;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ddlCar1;
        protected System.Web.UI.WebControls.DropDownList ddlCar;
        protected System.Web.UI.WebControls.DropDownList dllOrderWay;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ddlCancelStatus1;
        protected System.Web.UI.WebControls.DropDownList ddlCancelStatus;
        protected System.Web.UI.WebControls.CheckBox isCheckArea;
        protected System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected System.Web.UI.WebControls.HiddenField hfCity;
        protected System.Web.UI.WebControls.HiddenField hfId;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.DropDownList ddlCancelRemork;
        protected System.Web.UI.WebControls.TextBox txtStar;
        protected System.Web.UI.WebControls.TextBox txtEnd;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnExport;
        protected System.Web.UI.HtmlControls.HtmlGenericControl toggleDivData;
        protected System.Web.UI.WebControls.DropDownList ddltxtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;

        public int type = 1;
        public string pageCode = "order_list";
        /// <summary>
        /// Search state keyed by filter name, all values strings; InitSearch reads the keys
        /// LoadSearch writes without checking, except "check", "car" and "cancelremarks".
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Orders of the current page, filled by BindData; stays empty until BindData runs.
        /// </summary>
        public List<LargeOrder> orderList = new List<LargeOrder>();
        /// <summary>
        /// Sort column used both in the ORDER BY clause and in the start-time filter; BindData
        /// replaces it only for OrderByWay values 1, 2 and 3, so any other value keeps createTime.
        /// </summary>
        private string OrderByWay = "createTime";
        public bool isAdminControl = false; //控制错误信息导出同城

        /// <summary>
        /// Name looked up in the car-type dictionary to get the code that SFCar users are limited
        /// to.
        /// </summary>
        public const String carType = "顺丰车";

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
            // Holders of the SFCar right do not see the car-type, data-toggle or cancel-status
            // controls; BindData separately limits their results to one car type.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.SFCar.ToString()))
            {

                ddlCar1.Visible = false;
                toggleDivData.Visible = false;
                ddlCancelStatus1.Visible = false;
                isAdminControl = true;
            }
            // The export button is hidden for every user on every request.
            btnExport.Visible = false;

            // Lists are bound before InitSearch so that restoring saved values into ddlCar and
            // ddlCancelRemork can find matching items.
            if (!IsPostBack)
            {
                BindCarDropData();
                InitSearch();
                
            }
        }

        private void InitSearch()
        {
            if (Session["orderLarge_list"] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session["orderLarge_list"] as Dictionary<string, string>;
                // A page parameter, as put there by the pager links, overrides the saved page;
                // without one the saved page is shown again.
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                ddlStatus.SelectedValue = searchDic["status"];
                ddlSurvivalState.SelectedValue = searchDic["survivalState"];
                if (searchDic.ContainsKey("car"))
                {
                    // FindByValue returns null for a value not in the list, IndexOf then gives -1,
                    // and that clears the selection instead of throwing as setting SelectedValue
                    // to a missing value would.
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
                // With the area box ticked the city is restored into hfCity; otherwise the saved
                // city goes to the selCity dropdown.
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

        private void LoadSearch()
        {
            // Every filter is captured from the controls and the page is reset to 1, so a new
            // search never keeps the old page.
            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["survivalState"] = ddlSurvivalState.SelectedValue;
            searchDic["car"] = ddlCar.SelectedValue;
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["TerminalType"] = ddlTerminalType.SelectedValue;
            searchDic["OrderByWay"] = dllOrderWay.SelectedValue;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["cancelorder"] = ddlCancelStatus.SelectedValue;
            // A hidden-field value of "0" is stored as the fixed code 101001; any other value is
            // kept as it is.
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["cancelremarks"] = ddlCancelRemork.SelectedValue;
            // Only a ticked box adds "check"; BindData applies the city filter only when the box
            // is ticked on the current request.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            // Saved before BindData so that pager links, which carry only a page number, find the
            // full state on the next request.
            Session["orderLarge_list"] = searchDic;
            BindData();

        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // The page number comes from the state, not the request; InitSearch has already copied
            // any page parameter into it, and 1 is passed as the fallback.
            int _page = searchDic["page"].ToInt(1);

           
            // A pageSize parameter is written to the cookie for pageCode and also passed as the
            // fallback to GetPageSize; without it the fallback is 30.
            var pageSizeStr = DTRequest.GetString("pageSize");
            int _size = 0;
            if (string.IsNullOrEmpty(pageSizeStr))
            {
                _size = GetPageSize(30);

            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", pageSizeStr.ToString(), 14400);//当一个窗口的值当做cookie存值  每页条数
                // GetPageSize prefers a positive cookie value, so the parameter itself is used
                // only when the cookie read yields nothing usable.
                _size = GetPageSize(pageSizeStr.ToInt());
            }
            Dictionary<string, string> query = new Dictionary<string, string>();//查询条件
            // The key box searches by shipper telephone.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                query.Add("shipperTel", searchDic["key"]);
            }
            // Values of -1 and below add no filter; for ddlCar, -1 is the code of the placeholder
            // item inserted by BindCarDropData.
            if (searchDic["status"].ToInt() > -1)
            {
                query.Add("status", searchDic["status"]);
            }
            if (searchDic["survivalState"].ToInt() > -1)
            {
                query.Add("survivalState", searchDic["survivalState"]);
            }
            if (searchDic["car"].ToInt() > -1)
            {
                query.Add("carType", searchDic["car"]);
            }
            // For SFCar users the code of the carType entry is added under "cartype"; the default
            // dictionary comparer is case-sensitive, so this sits beside a "carType" entry from
            // the dropdown without a duplicate-key error. If the name is not found the added value
            // is null.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.SFCar.ToString()))
            {
                var carId = new CarTypeDictionaryService().GetCarIdByName(carType)?.code;
                query.Add("cartype", carId?.ToString());
            }
            if (searchDic["TerminalType"].ToInt() > -1)
            {
                query.Add("TerminalType", searchDic["TerminalType"]);
            }
            // Example: OrderByWay "3" sorts by finishTime descending and makes the start filter
            // use finishTime; "0" passes the check but matches no branch, so createTime stays.
            if (searchDic["OrderByWay"].ToInt() > -1)
            {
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

            // The city code is resolved to its name through CityService, and the query carries the
            // name.
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    string cityName = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    query.Add("city", cityName);
                }
            }

            // The start filter is sent as "column,date", for example "bookTime," plus the parsed
            // date when OrderByWay is 2; text that fails to parse sends DateTime.MinValue.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime result;
                DateTime.TryParse(searchDic["star"], out result);
                query.Add("star", OrderByWay + "," + result.ToString());
            }


            // The placeholder text inserted first into ddlCancelRemork means no cancel-reason
            // filter; any real reason is matched by its text.
            if (searchDic["cancelremarks"] != "取消原因")
            {
                query.Add("cancelremarks", searchDic["cancelremarks"]);
            }

            // Sorting uses the same OrderByWay column, always newest first.
            Page<LargeOrder> orders = new LargeOrderService().Page(_page, _size, query, " order by " + OrderByWay + " desc");
            ddltxtPageNum.SelectedValue= _size.ToString();

            orderList = orders.Items;

            // Pager links point back to this page with a page parameter, which InitSearch reads
            // into searchDic["page"] while keeping the other saved filters.
            string url = Utils.CombUrlTxt("orderLarge_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_size, _page, orders.TotalItems, url, 8);
        }

        /// <summary>
        /// 给用车用工类型下拉绑定数据
        /// </summary>
        private void BindCarDropData()
        {
            // The -1 placeholder heads the list and is the value BindData treats as no car filter.
            List<CarTypeDictionary> carlist = new CarTypeDictionaryService().GetList().ToList();
            carlist.Insert(0, new CarTypeDictionary { code = -1, name = "用车类型" });

            ddlCar.DataSource = carlist;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();


            // Cancel reasons use their text as both label and value, with the placeholder text
            // first.
            List<OrderDictionary> orderdiclist = new OrderDictionaryService().GetCancelList();
            orderdiclist.Insert(0, new OrderDictionary { value = "取消原因" });
            ddlCancelRemork.DataSource = orderdiclist;
            ddlCancelRemork.DataTextField = "value";
            ddlCancelRemork.DataValueField = "value";
            ddlCancelRemork.DataBind();

        }
        private void BindWorkerDropData()
        {
            List<WorkerTypeDictionary> carlist = new WorkerTypeDictionaryService().GetList().ToList();
            carlist.Insert(0, new WorkerTypeDictionary { code = -1, name = "用工类型" });

            ddlCar.DataSource = carlist;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();


            List<OrderDictionary> orderdiclist = new OrderDictionaryService().GetCancelList();
            orderdiclist.Insert(0, new OrderDictionary { value = "取消原因" });
            ddlCancelRemork.DataSource = orderdiclist;
            ddlCancelRemork.DataTextField = "value";
            ddlCancelRemork.DataValueField = "value";
            ddlCancelRemork.DataBind();

        }
        /// <summary>
        /// Resets to page 1 and saves the new state in session before binding.
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        /// <summary>
        /// 取得分页数
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            // Example: a cookie of "50" gives 50, while "0", "-5" or non-numeric text gives the
            // caller's default.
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

        protected void btnExport_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> query = new Dictionary<string, string>();//查询条件

            // With an empty query OrderService returns at most 10000 orders in one page, newest
            // createTime first.
            Page<Order> items = new OrderService().Page(1, 10000, query, " order by createTime desc", "");
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("订单编号");
            dataTable.Columns.Add("客户");
            dataTable.Columns.Add("开始时间");
            dataTable.Columns.Add("结束时间");
            dataTable.Columns.Add("始发地");
            dataTable.Columns.Add("经停地");
            dataTable.Columns.Add("目的地");
            dataTable.Columns.Add("司机");
            dataTable.Columns.Add("车牌号");
            dataTable.Columns.Add("用车类型");
            dataTable.Columns.Add("状态");

            // Each order becomes one row in the column order above; car type and status are turned
            // into display names by GetCarName and GetOrderStatusName.
            foreach (var item in items.Items)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow[0] = item.orderNo;
                dataRow[1] = item.yhName;
                dataRow[2] = item.bookTime;
                dataRow[3] = item.finishTime;
                dataRow[4] = item.startAddress;
                dataRow[5] = item.stopAddress;
                dataRow[6] = item.endAddress;
                dataRow[7] = item.grName;
                dataRow[8] = item.carNo;
                dataRow[9] = GetCarName(item.grType);
                dataRow[10] = GetOrderStatusName(item.status, item.cancelStatus);
                dataTable.Rows.Add(dataRow);
            }
            ExportExcel(dataTable, "订单列表");
        }


        /// <summary>
        /// 根据ID获取图片
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string getUrl(string id)
        {
            // A null or empty id returns an empty string without a lookup; an id with no picture
            // returns null through the ?. operator.
            if (!string.IsNullOrEmpty(id))
            {
                var picture = new PictureService().GetPicturebyid(id);
                return picture?.path;
            }
            else
            {
                return "";
            }
        }
    }
}
