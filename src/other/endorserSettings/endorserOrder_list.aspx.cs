/*
 * Admin list of orders linked to endorsers. On the first GET the filters are restored from or
 * saved to Session under pageCode. BindData maps them to service options, picks the sort column
 * and pages through GetUserFinishedOrderList. Search resets to page 1, and the page-size box
 * stores a cookie and redirects. The export button is shown only to admin accounts and writes
 * orders to a spreadsheet.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.AppService;
using RENVENIX.Content.Service.WebService;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;

namespace RENVENIX.Web.admin.other.endorserSettings
{
    public partial class endorserOrder_list : ManagePage
    {
        public int type = 1;

        public string pageCode = "endorserOrder_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        public List<V_EndorserOrder> orderList = new List<V_EndorserOrder>();

        /// <summary>
        /// This column is used both for sorting and as the column the star/end date range applies
        /// to; BindData may replace the createTime default on each request.
        /// </summary>
        string OrderByWay = "createTime";

        protected void Page_Load(object sender, EventArgs e) {
            // The check is by substring, so any user name containing "admin" keeps the export
            // button visible.
            if (GetAdminInfo().user_name.Contains("admin") == false)
            {
                btnExport.Visible = false;
            }
            if(!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch() {

            // On the first visit in this session, the form's defaults are saved as the filters.
            if (this.Session[this.pageCode] == null) {

                LoadSearch();
            }
            else {

                this.searchDic = Session[this.pageCode] as Dictionary<string, string>;
                // Pager links pass the page in the query string, which overrides only the saved
                // page.
                string _page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(_page))
                {
                    this.searchDic["page"] = _page;
                }
                this.ddlStatus.SelectedValue = this.searchDic["status"];
                this.ddlCar.SelectedValue = this.searchDic["car"];
                this.ddlTerminalType.SelectedValue = this.searchDic["TerminalType"];
                this.txtKey.Text = searchDic["key"];
                this.dllOrderWay.SelectedValue = searchDic["OrderByWay"];
                this.txtStar.Text = searchDic["star"];
                this.txtEnd.Text = searchDic["end"];
                this.selCity.Value = searchDic["city"];
                // LoadSearch writes "area" as "1" or "0"; restoring it re-ticks the area box,
                // which BindData checks before sending a city filter.
                if (searchDic.ContainsKey("area"))
                {
                    this.isCheckArea.Checked = searchDic["area"] == "1";
                }
                BindData();

            }
        }

        private void LoadSearch() {

            this.searchDic["status"] = ddlStatus.SelectedValue;
            this.searchDic["car"] = ddlCar.SelectedValue;
            this.searchDic["key"] = txtKey.Text;
            this.searchDic["page"] = "1";
            this.searchDic["TerminalType"] = ddlTerminalType.SelectedValue;
            this.searchDic["OrderByWay"] = dllOrderWay.SelectedValue;
            this.searchDic["star"] = txtStar.Text;
            this.searchDic["end"] = txtEnd.Text;
            // A hidden city value of "0" is saved as the fixed code 101001.
            this.searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            this.searchDic["area"] = isCheckArea.Checked ? "1" : "0";

            Session[this.pageCode] = this.searchDic;
            this.BindData();
        }

        #region 绑定数据==============================

        //绑定数据
        public void BindData() {

            int c_page = StringExt.ToInt(this.searchDic["page"], 1);
            int _pageSize = GetPageSize(10); //个数               

            var options = new Dictionary<string, string>();

            //搜索条件
            if(!string.IsNullOrEmpty(this.searchDic["key"]))
                 options.Add("name", this.searchDic["key"]);
            //预订状态
            if (StringExt.ToInt(this.searchDic["status"]) > -1)
            {
               options.Add("status", this.searchDic["status"]);
            }
            //车型
            if (StringExt.ToInt(this.searchDic["car"])>-1)
            {
                options.Add("carType", this.searchDic["car"]);
            }
            //订单类型
            if (StringExt.ToInt(this.searchDic["TerminalType"]) > -1)
            {
                options.Add("TerminalType", this.searchDic["TerminalType"]);
            }
            if (StringExt.ToInt(this.searchDic["OrderByWay"]) > -1)
            {
                // 1 sorts by createTime, 2 by bookTime and 3 by finishTime; any other value keeps
                // the createTime default.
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
            if (!string.IsNullOrEmpty(this.searchDic["city"]) && this.searchDic["city"] != "0")
            {
                // The city is sent only in area mode, and then as its name looked up from the
                // saved code.
                if (isCheckArea.Checked==true)
                {
                    string ciryname = new CityService().GetModel(StringExt.ToInt(this.searchDic["city"])).name;
                    options.Add("city", ciryname);
                }          
            }

            //下单时间
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime time1;
                DateTime.TryParse(searchDic["star"], out time1);
                // The value sent is "column,datetime": with OrderByWay 2 it is "bookTime,"
                // followed by the start time, so the date range follows the chosen sort column; an
                // unparseable date becomes DateTime.MinValue.
                options.Add("star", OrderByWay + ',' + time1.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime time2;
                DateTime.TryParse(searchDic["end"], out time2);
                // One day is added, so an end of day D is sent as midnight at the start of D+1.
                options.Add("end", OrderByWay + ',' + time2.AddDays(1).ToString());
            }

            // The sort column is concatenated into the order clause and is always one of the three
            // names set above.
            Page<V_EndorserOrder> model = new EndorserOrderCorrelationService().GetUserFinishedOrderList(c_page, _pageSize, options, " order by " + OrderByWay + " desc");
            this.txtPageNum.Text = _pageSize.ToString();
            this.orderList = model.Items;
            //分页
            string _url = Common.Utils.CombUrlTxt("endorserOrder_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Common.Utils.OutPageList(_pageSize, c_page, model.TotalItems, _url, 8);
        }

        #endregion

        #region 搜索事件==============================

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        #endregion

       

        //页码回车
        protected void txtPageNum_TextChanged(object sender, EventArgs e) {
            int _pagesize;
            // Only positive integers are saved; the redirect happens either way and reloads the
            // saved filters.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize)) {
                if (_pagesize > 0) {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("endorserOrder_list.aspx");
        }

        private int GetPageSize(int _default_size) {
            int _cookie_size;
            // A missing, non-numeric or non-positive cookie gives the default size.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookie_size)) {
                if (_cookie_size > 0)
                    return _cookie_size;
            }
            return _default_size;
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // This local dictionary hides the field and stays empty, so the export applies no list
            // filters and takes page 1 with up to 10000 orders sorted by createTime.
            Dictionary<string, string> searchDic = new Dictionary<string, string>();
            Page<V_EndorserOrder> model = new EndorserOrderCorrelationService().GetUserFinishedOrderList(1, 10000, searchDic, " order by createTime desc");
            DataTable dt = new DataTable();
            dt.Columns.Add("代言人名字");
            dt.Columns.Add("代言人电话");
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
            foreach (var item in model.Items)
            {
                DataRow row = dt.NewRow();
                // Cells are filled by index, so these assignments must follow the order of the
                // Columns.Add calls above.
                row[0] = item.name;
                row[1] = item.tel;
                row[2] = item.orderNo;
                row[3] = item.yhName;
                row[4] = item.bookTime;
                row[5] = item.finishTime;
                row[6] = item.startAddress;
                row[7] = item.stopAddress;
                row[8] = item.endAddress;
                row[9] = item.grName;
                row[10] = item.orderNo;
                row[11] =GetCarName(item.grType);
                // The status text depends on both status and cancelStatus.
                row[12] = GetOrderStatusName(item.status, item.cancelStatus);

                dt.Rows.Add(row);
            }
            ExportExcel(dt, "代言用户关联订单列表");
        }
    }
}
