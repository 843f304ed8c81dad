/*
 * Shows a platform income and payment summary filtered by a start and end date, and exports the
 * same figures to an Excel sheet. The search criteria live in a dictionary saved in Session under
 * pageCode. A first visit with nothing saved stores the text boxes' values and binds the list.
 * Later GET requests restore the dictionary, take an optional "page" query value, refill the text
 * boxes and bind again. The page size comes from a cookie, with 10 as the default; changing it
 * writes the cookie and redirects. Export rebuilds the filter from the text boxes, saves it, and
 * writes one row per summary item with two derived totals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RENVENIX.Common;
using RENVENIX.Common.log;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class PlatformIncomeAndPayment_list : ManagePage
    {
        /// <summary>
        /// Used both as the Session key for the saved search and as the cookie name for the page
        /// size, so this list's settings stay apart from other lists such as cargrouporder_list.
        /// </summary>
        public string pageCode = "PlatformIncomeAndPayment_list";

        /// <summary>
        /// Keys used are "page", "star" (start date text) and "end" (end date text). InitSearch
        /// replaces this with the Session instance, so later edits to it also change what is saved.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET restores or creates the search; on postbacks the button handlers
            // decide what to bind.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // With nothing saved, the text boxes still hold their markup defaults, and those
            // become the saved search.
            if (Session[pageCode] == null)
            {
                LoadSearch();
                return;
            }
            searchDic = Session[pageCode] as Dictionary<string, string>;
            string curPage = DTRequest.GetString("page");

            if (!string.IsNullOrEmpty(curPage))
            {
                // For example ?page=3 stores 3 in the saved dictionary, so a later visit without a
                // query string stays on page 3.
                searchDic["page"] = curPage;
            }
            // The key checks let a saved dictionary that lacks a date key leave the matching text
            // box as it is.
            if (searchDic.ContainsKey("star"))
            {
                txtStar.Text = searchDic["star"];
            }
            if (searchDic.ContainsKey("end"))
            {
                txtEnd.Text = searchDic["end"];
            }
            BindData();
        }

        private void LoadSearch()
        {

            // Every new search restarts at page 1.
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            BindData();
        }

        public void BindData()
        {
            // The page index comes from searchDic["page"], so a new search shows page 1.
            int pageindex = StringExt.ToInt(searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page"), 1);

            int pageSize = GetPageSize(10);
            //查询条件
            string search = string.Empty;
            Dictionary<string, string> searchWhere = new Dictionary<string, string>();
            //交易时间
            if (searchDic.ContainsKey("star")&&!string.IsNullOrEmpty(searchDic["star"]))
            {
                // If the text does not parse, TryParse leaves dt as DateTime.MinValue, so the
                // filter receives year 1, month 1, day 1.
                DateTime dt;
                DateTime.TryParse(searchDic["star"], out dt);
                // Each part is sent as a separate plain integer string with no leading zero, e.g.
                // month 7 becomes "7".
                searchWhere.Add("yeardatestar", dt.Year.ToString());
                searchWhere.Add("monthdatestar", dt.Month.ToString());
                searchWhere.Add("daydatestar", dt.Day.ToString());
               
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime dt;
                DateTime.TryParse(searchDic["end"], out dt);
                searchWhere.Add("yeardateend", dt.Year.ToString());
                searchWhere.Add("monthdateend", dt.Month.ToString());
                searchWhere.Add("daydateend", dt.Day.ToString());
            }

            // The service gets only the date parts; with both boxes blank it gets an empty
            // dictionary.
            List<TotalIncomeAndPaymentDataDetail> lis = new IncomeAndPaymentDetailService().
            GetTotalIncomeAndPaymentModel(searchWhere);
            // The repeater receives the whole returned list; pageindex and pageSize only feed the
            // pager markup below.
            rptList.DataSource = lis;
            rptList.DataBind();

            // Shows the effective size, so the box reads 10 when no valid cookie exists.
            txtPageNum.Text = pageSize.ToString();
            string pageUrl = Utils.CombUrlTxt("PlatformIncomeAndPayment_list.aspx", "page={0}", "__id__");
            // The pager's total is lis.Count, the number of summary items returned.
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageindex, lis.Count, pageUrl, 8);

        }
         /// <summary>
        /// 获取每页数量
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            // A missing, non-numeric, zero or negative cookie value falls back to _default_size.
            int _pageSize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pageSize))
            {
                if (_pageSize > 0)
                {
                    return _pageSize;
                }
            }
            return _default_size;
        }

        //修改分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            // Input that is not a positive integer leaves the cookie unchanged, but the redirect
            // still happens.
            int _pageNum;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pageNum))
            {
                if (_pageNum > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageNum.ToString(), 14400);
                }
            }
            // Redirecting without a page query makes the GET path rebind from the saved search
            // with the new size.
            Response.Redirect("PlatformIncomeAndPayment_list.aspx");
        }
        //查询按钮
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        public void btnExport_Click(object sender, EventArgs e)
        {
            // Saves the current text box values the same way LoadSearch does, so the list shows
            // this filter next time, but nothing is bound here.
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            int pageindex = StringExt.ToInt(DTRequest.GetString("page"), 1);

            int pageSize =  GetPageSize(10);
            //查询条件
            string search = string.Empty;
            Dictionary<string, string> searchWhere = new Dictionary<string, string>();
            //交易时间
            if (searchDic.ContainsKey("star")&&!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime dt;
                DateTime.TryParse(searchDic["star"], out dt);
                searchWhere.Add("yeardatestar", dt.Year.ToString());
                searchWhere.Add("monthdatestar", dt.Month.ToString());
                searchWhere.Add("daydatestar", dt.Day.ToString());
               
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime dt;
                DateTime.TryParse(searchDic["end"], out dt);
                DateTime endDate = dt;
                searchWhere.Add("yeardateend", endDate.Year.ToString());
                searchWhere.Add("monthdateend", endDate.Month.ToString());
                searchWhere.Add("daydateend", endDate.Day.ToString());
            }

            List<TotalIncomeAndPaymentDataDetail> lis = new IncomeAndPaymentDetailService().
            GetTotalIncomeAndPaymentModel(searchWhere);

            // Column order matches the indices 0 to 16 used for each row below.
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("平台佣金");
            dtResult.Columns.Add("订单数");
            dtResult.Columns.Add("代言人费用");
            dtResult.Columns.Add("车贴奖励");
            dtResult.Columns.Add("订单奖励");
            dtResult.Columns.Add("推荐奖励");
            dtResult.Columns.Add("会员费收入");
            dtResult.Columns.Add("代金券使用");
            dtResult.Columns.Add("税收金额");
            dtResult.Columns.Add("应付司机金额");
            dtResult.Columns.Add("司机提现金额");
            dtResult.Columns.Add("司机未提现金额");
            dtResult.Columns.Add("保证金总额");
            dtResult.Columns.Add("保证金提现总额");
            dtResult.Columns.Add("保证金未提现总额");
            dtResult.Columns.Add("总收益");
            dtResult.Columns.Add("总支出");
            foreach (var item in lis)
            {
                DataRow dr0 = dtResult.NewRow();
                dr0[0] = item.totalRevenueIncome;
                dr0[1] =item.totalOrderNumber;
                dr0[2] = item.totalEndorserPayment;
                dr0[3] = item.totalCarAwardPayment;
                dr0[4] = item.totalOrderAwardPayment;
                dr0[5] = item.totalRecodedAwardPayment;
                dr0[6] = item.totalVipSheepIncome;
                dr0[7] = item.totalConponPayment;
                dr0[8] = item.totalTaxPayment;
                dr0[9] = item.totalDriverIncome;
                dr0[10] = item.totalDriverIncomeWathdraw;
                dr0[11] = item.totalDriverIncomeDisWathdraw;
                dr0[12] = item.totalDriverBondMoney;
                dr0[13] = item.totalDriverBondMoneyWathdraw;
                dr0[14] = item.totalDriverBondMoneyDisWathdraw;
                // Total income is totalVipSheepIncome plus totalRevenueIncome, e.g. 200 + 50 =
                // 250.
                dr0[15] = item.totalVipSheepIncome+ item.totalRevenueIncome;
                // Total payout sums the five award, endorser and coupon amounts, e.g. 10 + 20 + 30
                // + 40 + 5 = 105. Tax and driver amounts are not included.
                dr0[16] =item.totalEndorserPayment+ item.totalCarAwardPayment+ item.totalOrderAwardPayment+ item.totalRecodedAwardPayment+ item.totalConponPayment;
                dtResult.Rows.Add(dr0);
            }
               
            // The second argument is the name passed for the exported sheet or file.
            ExportFixedStyleExcel(dtResult, "平台损益明细");
        }
    }
}
