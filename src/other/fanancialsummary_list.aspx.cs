/*
 * Shows platform income and payment totals per period, filtered by an optional start and end date
 * and shown one page at a time. It also exports up to 10000 rows to a spreadsheet with derived
 * profit columns. The filters are kept in a dictionary saved in session under pageCode; InitSearch
 * restores it or LoadSearch builds it. BindData splits each date into year, month and day strings
 * for the income and payment service. One service call returns the page's rows for the repeater,
 * and a second returns every matching row, whose count drives the pager. The Get* helpers compute
 * profit figures, either into an export row or from object arguments.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;

namespace RENVENIX.Web.admin.other
{
    public partial class fanancialsummary_list : ManagePage
    {
        #region Constructors and Destructors

        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {


            if (!this.IsPostBack)
            {

                this.InitSearch();
            }
        }

        #endregion

        #region Properties

        //当前页面指定一个type值,如没有参数,可用默认值
        public string pageCode = "fanancialsummary_list";
        /// <summary>
        /// Keys are "page", "star" and "end"; the date keys may be missing in a restored
        /// dictionary, so BindData and InitSearch test them with ContainsKey.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        #endregion

        #region task
        private void InitSearch()
        {
            if (this.Session[this.pageCode] == null)
            {
                this.LoadSearch();
            }
            else
            {
                this.searchDic = this.Session[this.pageCode] as Dictionary<string, string>;
                // A page number from a pager link replaces the saved one, and the date filters are
                // kept.
                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    this.searchDic["page"] = page;
                }
                if (this.searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = this.searchDic["star"];
                }
                if (this.searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = this.searchDic["end"];
                }

                this.BindData();
            }
        }

        private void LoadSearch()
        {
            // A new search always restarts at page 1.
            this.searchDic["page"] = "1";
            this.searchDic["star"] = this.txtStar.Text;
            this.searchDic["end"] = this.txtEnd.Text;
            // Saved before binding so that pager links and redirects find the same filters.
            this.Session[this.pageCode] = this.searchDic;
            this.BindData();
        }

        /// <summary>
        /// BindData
        /// </summary>
        public void BindData()
        {
            // The saved page takes priority over the query string, and 1 is passed to ToInt as the
            // fallback.
            int page1 = (this.searchDic.ContainsKey("page") ? this.searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            int pageSize = this.GetPageSize(10); //每页数量

            //搜索字段
            Dictionary<string, string> dicSearch = new Dictionary<string, string>();

            //开始时间
            if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
            {
                DateTime dataset;
                // If the text does not parse, dataset stays DateTime.MinValue, so year 1, month 1
                // and day 1 are sent.
                DateTime.TryParse(this.searchDic["star"], out dataset);
                // The date is sent as separate parts with no zero padding: day 9 of month 3 gives
                // "monthdatestar" "3" and "daydatestar" "9".
                dicSearch.Add("yeardatestar", dataset.Year.ToString());
                dicSearch.Add("monthdatestar", dataset.Month.ToString());
                dicSearch.Add("daydatestar", dataset.Day.ToString());
            }

            //结束时间
            if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
            {
                DateTime dataed;
                DateTime.TryParse(this.searchDic["end"], out dataed);
                // The end date's own parts are sent, with no day added.
                dicSearch.Add("yeardateend", dataed.Year.ToString());
                dicSearch.Add("monthdateend", dataed.Month.ToString());
                dicSearch.Add("daydateend", dataed.Day.ToString());

            }

            // Rows for the current page only.
            List<TotalIncomeAndPaymentDataDetail> totalDates = new IncomeAndPaymentDetailService().
                GetTotalIncomeAndPaymentByTime(page1, pageSize, dicSearch);

            // Every matching row is fetched, but only its Count is used, for the pager total.
            List<TotalIncomeAndPaymentDataDetail> totalAllDates = new IncomeAndPaymentDetailService().
              GetTotalIncomeAndPaymentCount(dicSearch);


            this.rptList.DataSource = totalDates;
            this.rptList.DataBind();
            this.txtPageNum.Text = pageSize.ToString();

            //绑定页码
            string pageUrl = Utils.CombUrlTxt("fanancialsummary_list.aspx", "page={0}", "__id__");
            // The pager total comes from the full list, not from the page rows.
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, page1, totalAllDates.Count, pageUrl, 8);
        }

        /// <summary>
        /// 自定义每页条数
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int pageSizeCache;
            // Reads the size saved under this page's code; a missing, non-numeric, zero or
            // negative value gives the default.
            if (int.TryParse(Utils.GetCookie(this.pageCode, "RENVENIXPage"), out pageSizeCache))
            {
                if (pageSizeCache > 0)//页码合法时
                {
                    return pageSizeCache;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// 跳转页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pageSize;
            // Non-numeric, zero or negative input leaves the cookie unchanged.
            if (int.TryParse(this.txtPageNum.Text.Trim(), out pageSize))
            {
                if (pageSize > 0)
                {
                    Utils.WriteCookie(this.pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                }
            }
            // The redirect is a fresh GET, so InitSearch reloads the saved search with the new
            // size.
            Response.Redirect("fanancialsummary_list.aspx");
        }

        /// <summary>
        /// 点击搜索--重新搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.LoadSearch();
        }
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnExport_Click(object sender, EventArgs e)
        {
            // Export saves the dates as currently typed and resets the saved page to 1, so the
            // list opens on the first page afterwards.
            this.searchDic["page"] = "1";
            this.searchDic["star"] = this.txtStar.Text;
            this.searchDic["end"] = this.txtEnd.Text;
            this.Session[this.pageCode] = this.searchDic;

            int page1 = 1;
            // A single request for up to 10000 rows; rows past that are left out of the file.
            int pageSize = 10000; //每页数量

            //搜索字段
            Dictionary<string, string> dicSearch = new Dictionary<string, string>();

            //开始时间
            if (this.searchDic.ContainsKey("star") && !string.IsNullOrEmpty(this.searchDic["star"]))
            {
                DateTime dataset;
                DateTime.TryParse(this.searchDic["star"], out dataset);
                dicSearch.Add("yeardatestar", dataset.Year.ToString());
                dicSearch.Add("monthdatestar", dataset.Month.ToString());
                dicSearch.Add("daydatestar", dataset.Day.ToString());
            }

            //结束时间
            if (this.searchDic.ContainsKey("end") && !string.IsNullOrEmpty(this.searchDic["end"]))
            {
                DateTime dataed;
                DateTime.TryParse(this.searchDic["end"], out dataed);
                dicSearch.Add("yeardateend", dataed.Year.ToString());
                dicSearch.Add("monthdateend", dataed.Month.ToString());
                dicSearch.Add("daydateend", dataed.Day.ToString());

            }

            List<TotalIncomeAndPaymentDataDetail> totalDates = new IncomeAndPaymentDetailService().
                GetTotalIncomeAndPaymentByTime(page1, pageSize, dicSearch);

            // The column order here must match the indexes written in the loop, including columns
            // 3 and 6, which the helper methods fill.
            DataTable dt = new DataTable();

            dt.Columns.Add("日期");
            dt.Columns.Add("业务流水");
            dt.Columns.Add("平台抽成");
            dt.Columns.Add("利润");
            dt.Columns.Add("订单量");
            dt.Columns.Add("应纳税额");
            dt.Columns.Add("净利润");
            dt.Columns.Add("应付司机收入");
            dt.Columns.Add("提现金额");
            dt.Columns.Add("提现差额");
            dt.Columns.Add("应付司机保证金");
            dt.Columns.Add("提取保证金");
            dt.Columns.Add("保证金差额");

            foreach (var item in totalDates)
            {
                var newrow = dt.NewRow();
                // The period label is yearDate and monthDate joined by a hyphen, with no day and
                // no padding added here.
                newrow[0] = item.yearDate + "-" + item.monthDate;
                //业务流水=平台应收入+司机收入
                newrow[1] = item.totalRevenueIncome + item.totalDriverIncome;

                // The platform's cut is the revenue total on its own.
                newrow[2] = item.totalRevenueIncome;

                //利润=VIP毫羊会员+抽成-支出
                GetProfit(item, newrow);

                newrow[4] = item.totalOrderNumber;

                newrow[5] = item.totalTaxPayment;

                //净利润=VIP毫羊会员+抽成-支出-应纳税额
                GetNetProfit(item, newrow);


                newrow[7] = item.totalDriverIncome;
                newrow[8] = item.totalDriverIncomeWathdraw;
                newrow[9] = item.totalDriverIncomeDisWathdraw;
                newrow[10] = item.totalDriverBondMoney;
                newrow[11] = item.totalDriverBondMoneyWathdraw;
                newrow[12] = item.totalDriverBondMoneyDisWathdraw;
                dt.Rows.Add(newrow);
            }

            // Passes the table and the file title to ExportTitleStyleExcel from the base page.
            ExportTitleStyleExcel(dt, "平台财务数据汇总");
        }

        /// <summary>
        /// Writes into column 3 rather than returning a value: VIP income 100 plus revenue 50,
        /// minus payments 20 + 5 + 5 + 0 + 10 = 40, gives 110.
        /// </summary>
        private static void GetProfit(TotalIncomeAndPaymentDataDetail item, DataRow dr)
        {
            dr[3] = item.totalVipSheepIncome + item.totalRevenueIncome - (item.totalEndorserPayment
                    + item.totalCarAwardPayment + item.totalOrderAwardPayment + item.totalRecodedAwardPayment
                    + item.totalConponPayment);
        }

        /// <summary>
        /// Same sum with tax subtracted as well, written into column 6: with the figures above and
        /// tax 8, the result is 102.
        /// </summary>
        private static void GetNetProfit(TotalIncomeAndPaymentDataDetail item, DataRow dr)
        {
            dr[6] = item.totalVipSheepIncome + item.totalRevenueIncome - (item.totalEndorserPayment
                       + item.totalCarAwardPayment + item.totalOrderAwardPayment + item.totalRecodedAwardPayment
                       + item.totalConponPayment + item.totalTaxPayment);
        }

        /// <summary>
        /// 计算平台应收总数(totalRevenueIncome+totalDriverIncome)
        /// </summary>
        public decimal GetPlatformPipelining(object totalRevenueIncome, object totalDriverIncome)
        {
            // Convert.ToDecimal turns a null argument into 0 and converts numeric values or
            // numeric text; object parameters let these helpers accept boxed values.
            return Convert.ToDecimal(totalRevenueIncome) + Convert.ToDecimal(totalDriverIncome);
        }

        /// <summary>
        /// 平台利润=(totalRevenueIncome+totalDriverIncome)-(totalEndorserPayment+totalCarAwardPayment
        ///         +totalOrderAwardPayment+totalRecodedAwardPayment+totalConponPayment)
        /// </summary>
        public decimal GetPlatformProfit(object totalRevenueIncome, object totalDriverIncome,
            object totalEndorserPayment, object totalCarAwardPayment, object totalOrderAwardPayment,
            object totalRecodedAwardPayment, object totalConponPayment)
        {
            // Starts from revenue plus driver income and subtracts the five payment totals: 50 +
            // 200 − (20 + 5 + 5 + 0 + 10) gives 210.
            return Convert.ToDecimal(totalRevenueIncome) + Convert.ToDecimal(totalDriverIncome)
                - (Convert.ToDecimal(totalEndorserPayment) + Convert.ToDecimal(totalCarAwardPayment)
                + Convert.ToDecimal(totalOrderAwardPayment) + Convert.ToDecimal(totalRecodedAwardPayment)
                + Convert.ToDecimal(totalConponPayment));
        }

        /// <summary>
        /// 净利润=总利润-应纳税额
        ///平台净利润=(totalRevenueIncome+totalDriverIncome)-(totalEndorserPayment+totalCarAwardPayment
        ///         +totalOrderAwardPayment+totalRecodedAwardPayment+totalConponPayment+totalTaxPayment)
        /// totalTaxPayment(税计算)
        /// </summary>
        public decimal GetPlatformNetProfit(object totalRevenueIncome, object totalDriverIncome,
            object totalEndorserPayment, object totalCarAwardPayment, object totalOrderAwardPayment,
            object totalRecodedAwardPayment, object totalConponPayment, object totalTaxPayment)
        {
            // Subtracts tax together with the five payments: with the figures above and tax 8, the
            // result is 202.
            return Convert.ToDecimal(totalRevenueIncome) + Convert.ToDecimal(totalDriverIncome)
              - (
              Convert.ToDecimal(totalEndorserPayment) + Convert.ToDecimal(totalCarAwardPayment)
               + Convert.ToDecimal(totalOrderAwardPayment) + Convert.ToDecimal(totalRecodedAwardPayment)
               + Convert.ToDecimal(totalConponPayment) + Convert.ToDecimal(totalTaxPayment)
              );
        }

        #endregion
    }
}
