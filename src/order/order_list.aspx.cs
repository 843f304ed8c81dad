/*
 * Lists orders in an admin page with filtering, sorting, paging and an Excel export. On the first
 * request, Page_Load defers the search to LoadComplete. There, LoadSearch copies every filter
 * control and query value into searchDic, and BindData turns those entries into a parameter
 * dictionary for OrderService.Page. BindData sets the sort field in OrderByWay before the date
 * filters read it, so the date range applies to whichever time column the list is sorted by. The
 * page size comes from the pageSize query value or a cookie, and the result fills orderList and
 * the pager markup in PageContent.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Cache;
using RENVENIX.Repository;
using RENVENIX.Web.admin.controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace RENVENIX.Web.admin.order
{
    /// <summary>
    /// The public fields orderList, searchDic and isAdminControl hold state produced during one
    /// request; ASP.NET creates a new page instance per request, so they start from their initial
    /// values each time.
    /// </summary>
    public class order_list : ManagePage
    {
        protected HtmlForm form1;
        protected Ctrl_SurvivalState Order_SurvivalState;
        protected Order_Status Order_Status;
        protected Order_TerminalType Order_TerminalType;
        protected Order_CarType Order_CarType;
        protected Order_CancelStatus Order_CancelStatus;
        protected Pub_AreaSelect Pub_AreaSelect;
        protected Order_CancelRemark Order_CancelRemark;
        protected Order_SortType Order_SortType;
        protected Pub_DateRang Pub_DateRang;
        protected TextBox txtKey;
        protected Button btnSearch;
        protected Button btnExport;
        protected HtmlGenericControl toggleDivData;
        protected DropDownList ddltxtPageNum;
        protected HtmlGenericControl PageContent;

        #region "变量声明"
        public int type = 1;
        public string pageCode = "order_list";
        /// <summary>
        /// Filter values keyed by name; BindData indexes every key set in LoadSearch, so it must
        /// run after LoadSearch or the indexer throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<RENVENIX.Content.Model.Order> orderList = new List<RENVENIX.Content.Model.Order>();
        /// <summary>
        /// Sort column used both in the ORDER BY clause and as the column prefix of the date
        /// filters; it stays createTime unless the sort selection is 2 or 3.
        /// </summary>
        private string OrderByWay = "createTime";
        //是否管理员
        public bool isAdminControl = false;
        public const string carType = "顺丰车";

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            //设置权限
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                isAdminControl = false;
            }
            else
            {
                isAdminControl = true;
            }

            if (ChkUserRole(pageCode, DTEnums.ActionEnum.shunfengcheOderRole.ToString()))
            {
                isAdminControl = true;
            }
            // The export button is hidden on every load, postbacks included.
            btnExport.Visible = false;
            // Only the first request wires the search to LoadComplete, which fires after every
            // child control's Load, so the filter dropdowns already hold their items and default
            // selections when LoadSearch reads them.
            if (!IsPostBack)
            {
                //筛选控件在它们自己的 Load 里才绑定下拉项
                LoadComplete += lbtnSearch_Click;
            }
        }
        /// <summary>
        /// 初始化搜索字段
        /// </summary>
        void LoadSearch()
        {
            // The page number comes from the query string rather than a control, while the other
            // filters come from the posted controls.
            searchDic["page"] = DTRequest.GetString("page");
            searchDic["key"] = txtKey.Text;
            searchDic["status"] = ((DropDownList)Order_Status.FindControl("ddlStatus")).SelectedValue;
            searchDic["survivalState"] = ((DropDownList)Order_SurvivalState.FindControl("ddlSurvivalState")).SelectedValue;
            searchDic["car"] = ((DropDownList)Order_CarType.FindControl("ddlCar")).SelectedValue;
            searchDic["TerminalType"] = ((DropDownList)Order_TerminalType.FindControl("ddlTerminalType")).SelectedValue;
            searchDic["OrderByWay"] = ((DropDownList)Order_SortType.FindControl("dllOrderWay")).SelectedValue;
            // City is read from the raw posted form field named city, not from a server control.
            searchDic["city"] = DTRequest.GetFormString("city");
            searchDic["star"] = ((TextBox)Pub_DateRang.FindControl("txtStar")).Text;
            searchDic["end"] = ((TextBox)Pub_DateRang.FindControl("txtEnd")).Text;
            searchDic["cancelorder"] = ((DropDownList)Order_CancelStatus.FindControl("ddlCancelStatus")).SelectedValue;
            searchDic["cancelremarks"] = ((DropDownList)Order_CancelRemark.FindControl("sel_CancelRemork")).SelectedValue;
            BindData();
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        public void BindData()
        {
            // Falls back to page 1 when the page value does not convert.
            int _pageIndex = RENVENIX.Common.StringExt.ToInt(searchDic["page"], 1);
            string pagesize = DTRequest.GetString("pageSize");
            int _pageSize = 0;
            // A pageSize in the query string is stored in a cookie and passed as the default;
            // without one, the size comes from the cookie or 10.
            if (string.IsNullOrEmpty(pagesize))
            {
                _pageSize = GetPageSize(10);
            }
            else
            {
                Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                _pageSize = GetPageSize(StringExt.ToInt(pagesize));
            }
            Dictionary<string, string> _param = new Dictionary<string, string>();

            //手机号码
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                // The key box is treated as the shipper's phone number.
                _param.Add("shipperTel", searchDic["key"]);
            }

            //状态
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                // A dropdown value of -1 or lower means no filter, so only selections of zero or
                // more add a parameter; the same rule applies to survivalState, car and
                // TerminalType.
                _param.Add("status", searchDic["status"]);
            }

            //生存状态
            if (StringExt.ToInt(searchDic["survivalState"]) > -1)
            {
                _param.Add("survivalState", searchDic["survivalState"]);
            }
            //车型
            if (StringExt.ToInt(searchDic["car"]) > -1)
            {
                _param.Add("carType", searchDic["car"]);
            }

            // Users with the shunfengcheOderRole action are limited to the car type named by
            // carType. The key "cartype" differs in case from "carType", so with the default
            // case-sensitive dictionary both entries can be present. If no such car type is found,
            // a null value is added.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.shunfengcheOderRole.ToString()))
            {
                var carTypes = new CarTypeDictionaryService().GetCarIdByName(carType);
                _param.Add("cartype", carTypes?.code.ToString());
            }
            //创建终端
            if (StringExt.ToInt(searchDic["TerminalType"]) > -1)
            {
                _param.Add("TerminalType", searchDic["TerminalType"]);
            }
            //排序方式
            if (StringExt.ToInt(searchDic["OrderByWay"]) > -1)
            {
                // Maps the sort selection to a column: 1 gives createTime, 2 bookTime, 3
                // finishTime; any other value keeps the current column, createTime by default.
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

            //城市
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0" && searchDic["city"] != "-1")
            {
                // The dropdown holds a city id; the service looks up that city and the filter
                // passes its name, while "0" and "-1" mean no city.
                string cityName = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                _param.Add("city", cityName);
            }
            //开始时间
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime beginTime;
                // A value that fails to parse leaves DateTime.MinValue, which is still added; the
                // parameter is the sort column and the time joined by a comma, for example
                // "bookTime,<time>" when sorting by booking time.
                DateTime.TryParse(searchDic["star"], out beginTime);
                _param.Add("star", OrderByWay + "," + beginTime.ToString());
            }
            //结束时间
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime startTime;
                DateTime.TryParse(searchDic["end"], out startTime);
                // One day is added so the chosen end day is included in full: an end of day D
                // becomes the start of day D+1.
                _param.Add("end", OrderByWay + "," + startTime.AddDays(1).ToString());
            }

            //取消订单
            if (StringExt.ToInt(searchDic["cancelorder"]) > -1)
            {
                string cancelorder = string.Empty;
                // Selection 1 keeps cancelled orders that have a businessId; any other
                // non-negative value keeps cancelled orders without one. The value is a SQL
                // condition passed on as text.
                if (StringExt.ToInt(searchDic["cancelorder"]) == 1)
                {
                    cancelorder = " businessId is not null AND cancelStatus!=0 ";
                }
                else
                {
                    cancelorder = " businessId is  null AND cancelStatus!=0 ";
                }
                _param.Add("cancelorder", cancelorder);
            }


            //取消原因
            if (searchDic["cancelremarks"] != "::取消原因::")
            {
                // "::取消原因::" is the unselected option's value; any other selection filters by
                // cancel reason.
                _param.Add("cancelremarks", searchDic["cancelremarks"]);
            }

            //返回订单信息
            Page<RENVENIX.Content.Model.Order> orders = new RENVENIX.Content.Service.OrderService().Page(_pageIndex, _pageSize, _param, " order by " + OrderByWay + " desc", "");
            // Syncs the page-size dropdown with the size actually used.
            this.ddltxtPageNum.SelectedValue = _pageSize.ToString();
            orderList = orders.Items;
            string _pageUrl = Utils.CombUrlTxt("order_list.aspx", "page={0}", "__id__");
            // Builds the pager from the total item count, the current index and size, and the URL
            // template above.
            PageContent.InnerHtml = Utils.OutPageList(_pageSize, _pageIndex, orders.TotalItems, _pageUrl, 8);
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        { LoadSearch(); }
        /// <summary>
        /// Returns the page size saved in this page's cookie when it parses to a positive number,
        /// otherwise the given default.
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
        /// 导出
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> _param = new Dictionary<string, string>();

            // The export applies no search filters: it takes the first 10000 orders by creation
            // time with an empty parameter dictionary.
            Page<RENVENIX.Content.Model.Order> users = new OrderService().Page(1, 10000, _param, " order by createTime desc", "");

            DataTable toexceltable = new DataTable();//创建新的datatable准备往里面导入数据
            // The loop below fills columns by index, so the order here must match those indexes.
            toexceltable.Columns.Add("订单编号");
            toexceltable.Columns.Add("客户");
            toexceltable.Columns.Add("开始时间");
            toexceltable.Columns.Add("结束时间");
            toexceltable.Columns.Add("始发地");
            toexceltable.Columns.Add("经停地");
            toexceltable.Columns.Add("目的地");
            toexceltable.Columns.Add("司机");
            toexceltable.Columns.Add("车牌号");
            toexceltable.Columns.Add("用车类型");
            toexceltable.Columns.Add("状态");
            //遍历订单，写入新表toexceltable
            foreach (RENVENIX.Content.Model.Order item in users.Items)
            {
                DataRow newdr = toexceltable.NewRow();//创建datatable对应的数据行
                newdr[0] = item.orderNo;
                newdr[1] = item.yhName;
                newdr[2] = item.bookTime;
                newdr[3] = item.finishTime;
                newdr[4] = item.startAddress;
                newdr[5] = item.stopAddress;
                newdr[6] = item.endAddress;
                newdr[7] = item.grName;
                newdr[8] = item.orderNo;
                // Car type and status codes are turned into display names; the status name also
                // depends on cancelStatus.
                newdr[9] = GetCarName(item.grType);
                newdr[10] = GetOrderStatusName(item.status, item.cancelStatus);
                toexceltable.Rows.Add(newdr);
            }
            // Hands the filled table to ExportExcel together with its title.
            this.ExportExcel(toexceltable, "订单列表");

        }
    }
}
