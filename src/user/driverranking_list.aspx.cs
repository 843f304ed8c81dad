/*
 * Shows a paged ranking of drivers, with filters for name, a date range and optionally an area,
 * ordered by the chosen metric. The search lives in a string dictionary kept in Session under
 * pageCode. A first GET restores the controls from it or creates it, and the search button
 * rebuilds it and resets it to page 1. BindData maps it to service filter keys, binds one page to
 * the repeater, and computes order-count and salary totals over the same filters. It then renders
 * pager links. Page size comes from a cookie, which the page-size box writes before redirecting
 * here.
 */
using RENVENIX.Common;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WxPayAPI;

namespace RENVENIX.Web.admin.user
{
    public class driverranking_list : ManagePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddlOrderType;
        protected System.Web.UI.WebControls.CheckBox isCheckArea;
        protected System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected System.Web.UI.WebControls.HiddenField hfCity;
        protected System.Web.UI.WebControls.HiddenField hfId;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.TextBox txtStar;
        protected System.Web.UI.WebControls.TextBox txtEnd;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Repeater rptList;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        public string pageCode = "driverranking_list";
        /// <summary>
        /// Totals over all rows that match the filters, not just the current page, set by BindData.
        /// </summary>
        public decimal allamount = 0.00M;
        public int allordercount = 0;
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            if (Session[pageCode] == null)
                LoadSearch();
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string pagenum = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pagenum))
                    searchDic["page"] = pagenum;

                txtKey.Text = searchDic["key"];

                if (searchDic.ContainsKey("star"))
                    txtStar.Text = searchDic["star"];
                if (searchDic.ContainsKey("end"))
                    txtEnd.Text = searchDic["end"];

                // With the area box checked, the city goes to the hidden field; otherwise it goes
                // to the select.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }
                if (searchDic.ContainsKey("ordertype"))
                    ddlOrderType.SelectedValue = searchDic["ordertype"];
                BindData();
            }

        }

        //搜索
        private void LoadSearch()
        {
            //搜索条件
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;


            // A hidden city of "0" is stored as the fixed code 101001, so the saved city is never
            // "0".
            searchDic["city"] = hfCity.Value == "0" ? "101001" : hfCity.Value;
            searchDic["ordertype"] = ddlOrderType.SelectedValue;

            // searchDic is a fresh dictionary on a postback, so check is absent unless the box is
            // ticked now; InitSearch reads a missing key as unchecked.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            //设置到session里
            Session[pageCode] = searchDic;

            BindData();
        }
        #region 加载数据
        /// <summary>
        /// 加载数据
        /// </summary>
        public void BindData()
        {
            var service = new DriverRankingService();
            // The page comes from searchDic["page"], so LoadSearch's reset to 1 applies here.
            int page_index = StringExt.ToInt(searchDic["page"], 1);
            int page_size = GetPageSize(10);

            string sqlOrder = string.Empty;
            //拼接查询条件
            Dictionary<string, string> ht = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                ht.Add("driverName", searchDic["key"]);
            }

            // Order type 1, 2 or 3 sorts by finished orders, five-star orders or salary, each
            // descending. A type of 0, or any other value above -1, leaves sqlOrder empty, and a
            // negative type sorts by insertTime descending.
            if (StringExt.ToInt(searchDic["ordertype"]) > -1)
            {
                switch (StringExt.ToInt(searchDic["ordertype"]))
                {
                    case 1:
                        sqlOrder = " ORDER BY finishOrderCount DESC ";
                        break;
                    case 2:
                        sqlOrder = " ORDER BY fiveStarOrderCount DESC ";
                        break;
                    case 3:
                        sqlOrder = " ORDER BY orderSalary DESC ";
                        break;
                    default:

                        break;
                }
            }
            else
            {

                sqlOrder = " ORDER BY insertTime DESC ";
            }

            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime start;
                // Dates are sent as separate year, month and day strings; an unparseable date
                // becomes DateTime.MinValue, which gives year 1, month 1, day 1.
                DateTime.TryParse(searchDic["star"], out start);
                ht.Add("yeardatestar", start.Year.ToString());
                ht.Add("monthdatestar", start.Month.ToString());
                ht.Add("daydatestar", start.Day.ToString());
            }

            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                ht.Add("yeardateend", end.Year.ToString());
                ht.Add("monthdateend", end.Month.ToString());
                ht.Add("daydateend", end.Day.ToString());
            }
            // The city filters results only when the area box is ticked; then the city record's
            // name, not its code, is sent as areaName.
            if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                if (isCheckArea.Checked)
                {
                    string areaName = new CityService().GetModel(StringExt.ToInt(searchDic["city"])).name;
                    ht.Add("areaName", areaName);
                }
            }



            Page<DriverRanking> serchPage = service.Page(page_index, page_size, ht, sqlOrder);
            rptList.DataSource = serchPage .Items;
            // The totals reuse ht, so they cover every matching driver across all pages.
            allordercount= new DriverRankingService().getOrderCount(ht);
            // allamount starts at zero on each page instance and BindData runs once per request,
            // so this holds the total for this query.
            allamount += new DriverRankingService().getOrderSalary(ht);
            rptList.DataBind();
            // This shows the size in use, which may come from the cookie instead of the default of
            // 10.
            txtPageNum.Text = page_size.ToString();

            string url = Utils.CombUrlTxt("driverranking_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(page_size, page_index, serchPage.TotalItems, url, 8);
        }
        #endregion

        #region 得到分页数
        /// <summary>
        /// 得到分页数
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // The cookie value wins only when it is a positive integer; otherwise the default is
            // returned.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                    return _pagesize;
            }
            return _default_size;
        }
        #endregion

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            // Zero, negative or non-numeric input leaves the cookie unchanged.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
            }
            // The redirect reloads the page as a first GET, so InitSearch restores the saved
            // search and BindData picks up the new size.
            Response.Redirect("driverranking_list.aspx");
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
    }
}
