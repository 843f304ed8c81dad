/*
 * Lists withdrawal requests page by page, filtered by name, bank and date range, and exports the
 * matching rows to a spreadsheet. The search values live in a dictionary kept in Session under
 * pageCode. Pager links and page-size changes arrive as plain GET requests, so InitSearch can
 * rebuild the same filters from the session. BindData turns that dictionary into the service
 * filter, computes the summary totals and fetches one page.
 */
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Common;
using NPOI.SS.Formula.Functions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace RENVENIX.Web.admin.other
{
    public partial class withdraw_list : ManagePage
    {
        /// <summary>
        /// One key serves three purposes: the permission code for ChkAdminLevel, the Session key
        /// for the saved search and the cookie name for the page size.
        /// </summary>
        public string pageCode = "withdraw_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();       
        public List<V_Withdraw> withList = new List<V_Withdraw>();
        /// <summary>
        /// Becomes true when the lower-cased login name contains "admin". It is set only in
        /// InitSearch, so only non-postback loads set it.
        /// </summary>
        public bool isAdminControl = false;
        /// <summary>
        /// These summary figures are filled by BindData from the same filters as the listed rows.
        /// </summary>
        public decimal getWithdraw = 0.0m;
        public decimal noGetWithdraw = 0.0m;
        public decimal totalBrokeage = 0.0m;
        public decimal totalWithdraw = 0.0m;
        public decimal totalAmount = 0.0m;
        public string currentPage = "1";
        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString()); //检查权限
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        void InitSearch()
        {
            if (GetAdminInfo().user_name.ToLower().Contains("admin")) 
            { 
                isAdminControl = true;
            }

            // With no saved search the filters come from the controls, which are empty on a first
            // GET, so the first page is shown unfiltered.
            if (Session[pageCode] == null)
            {
                LoadSearch();
              
            }
            else
            {
                // Restores the saved search; a page value in the query string, as in the pager
                // links, overrides the stored page number.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                    currentPage = page;
                }
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                BindData();
            }
        }
        /// <summary>
        /// Starts a new search from the current control values, always at page 1, and saves it in
        /// Session before binding.
        /// </summary>
        void LoadSearch()
        {
            searchDic["page"] = "1";
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["bankName"] = ddlbankName.SelectedValue;
            Session[pageCode] = searchDic; 
            BindData();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        //查询提现数据
        public void BindData()
        {
            // Uses the dictionary's page when present, else the query string; StringExt.ToInt is
            // given 1 as the fallback.
            int pageIndex = StringExt.ToInt(searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page"), 1);
            var pagesize = GetPageSize(10);
            Dictionary<string, string> nSearchList = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                nSearchList.Add("name",searchDic["key"]);
            }
            // A bank value of "0" counts as no selection.
            if (!string.IsNullOrEmpty(searchDic["bankName"]) && searchDic["bankName"] != "0")
            {
                nSearchList.Add("bankName", searchDic["bankName"]);
            }

            // A date that fails to parse adds no filter; a parsed start is stored in
            // DateTime.ToString form, which follows the current culture.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime starTime;
                if (DateTime.TryParse(searchDic["star"], out starTime))
                {
                    DateTime.TryParse(searchDic["star"], out starTime);
                    nSearchList.Add("star", starTime.ToString());
                }
            }

            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endTime;
                if (DateTime.TryParse(searchDic["end"], out endTime))
                {
                    DateTime.TryParse(searchDic["end"],out endTime);
                    // The end filter is the parsed date plus one day, so an end of day D becomes
                    // midnight at the start of D+1.
                    nSearchList.Add("end", endTime.AddDays(1).ToString());
                }
            }
            // Five separate service calls use the same filters as the list, and each numeric
            // second argument is passed straight to the service.
            totalBrokeage = new AccountLogService().GetTotalBrokeage(nSearchList, -1);

            //已提现
            totalWithdraw= new AccountLogService().GetTotalWithdraw(nSearchList, -1);
            //总汇
            totalAmount = new AccountLogService().GetTotalAmount(nSearchList, -3);
            //已转账
            getWithdraw = new WithdrawService().GetWithdrawByType(nSearchList, 1);
            //未转账
            noGetWithdraw = new WithdrawService().GetWithdrawByType(nSearchList, 2);
            // Fetches only the requested page, newest createtime first; TotalItems from the same
            // result sizes the pager.
            var withPage = new WithdrawService().Search(pageIndex, pagesize, nSearchList, " order by createtime desc");
            withList = withPage.Items;
            txtPageNum.Text = pagesize.ToString();
            // Pager links return to this page with a page query value, which InitSearch then reads
            // into the saved search.
            string url = Utils.CombUrlTxt("withdraw_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pagesize, pageIndex, withPage.TotalItems, url, 8);
        }
        /// <summary>
        /// Maps an apply status code to a label: "3" means rejected, "2" approved, and any other
        /// value, null included, pending review.
        /// </summary>
        public string GetApplyName(string type)
        {
            if (type == "3")
            {
                return "拒绝";
            }
            else if (type == "2")
            {
                return "同意";
            }
            else
                return "待审核";
        }
        /// <summary>
        /// Maps a deal status code to a label: "2" means transferred, "3" transfer failed, and "1"
        /// or any other value not transferred.
        /// </summary>
        public string GetDealName(string type)
        {
            if (type == "1")
            {
                return "未转账";
            }
            else if (type == "2")
            {
                return "已转账";
            }
            else if (type == "3")
            {
                return "转账失败";
            }
            else
                return "未转账";
        }

        /// <summary>
        /// On a postback searchDic starts empty, so the dictionary saved here has no page entry,
        /// and BindData later takes the page from the query string.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["bankName"] = ddlbankName.SelectedValue;
            Session[pageCode] = searchDic;
            // The whole export is one page of 10000 rows; matches beyond that are not written.
            int pageIndex = 1;
            var pagesize = 10000;
            Dictionary<string, string> nSearchList = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                nSearchList.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                nSearchList.Add("star", searchDic["star"]);
            }

            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endTime;
                if (DateTime.TryParse(searchDic["end"], out endTime))
                    nSearchList.Add("end", endTime.AddDays(1).ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["bankName"]) && searchDic["bankName"] != "0")
            {
                nSearchList.Add("bankName", searchDic["bankName"]);
            }
            var withPage = new WithdrawService().Search(pageIndex, pagesize, nSearchList, " order by createtime desc");
            // The column order must match the index assignments below, which use 13 columns at
            // indexes 0 to 12.
            DataTable dt_notions = new DataTable();
            dt_notions.Columns.Add("姓名");
            dt_notions.Columns.Add("手机号");
            dt_notions.Columns.Add("钱包总额");
            dt_notions.Columns.Add("线上余额");
            dt_notions.Columns.Add("线下余额");
            dt_notions.Columns.Add("提现金额");           
            dt_notions.Columns.Add("提现至");
            dt_notions.Columns.Add("提现账户");
            dt_notions.Columns.Add("账户持有人");
            dt_notions.Columns.Add("时间");
            dt_notions.Columns.Add("申请状态");
            dt_notions.Columns.Add("处理状态");
            dt_notions.Columns.Add("操作时间");
            foreach (var item in withPage.Items)
            {
                DataRow r = dt_notions.NewRow();
                r[0] = item.name;
                r[1] = item.tel;
                r[2] = item.totalBalance;
                r[3] = item.onAmount;
                r[4] = item.offAmount;
                r[5] = item.amount;
                r[6] = item.bankName;
                r[7] = item.bankNo;
                r[8] = item.bankUser;
                r[9] = item.createTime;               
                r[10] = GetApplyName(item.applyStatus.ToString());
                r[11] = GetDealName(item.dealStatus.ToString());
                r[12] = item.dealTime;

                dt_notions.Rows.Add(r);
            }
            ExportExcel(dt_notions, "提现列表");
        }

        /// <summary>
        /// Looks up the record by the id's string form and returns its city, or null when none is
        /// found.
        /// </summary>
        public string GetDriverCity(Guid id)
        {
            var dri = new UserBusinessService().GetById(id.ToString());
            if (dri != null)
                return dri.city;
            else
                return null;
        }

       

        /// <summary>
        /// Saves only a positive whole number as the page-size cookie; zero, negatives and
        /// non-numbers leave the cookie unchanged.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int jj = 0;
            if (int.TryParse(txtPageNum.Text.Trim(), out jj))
            {
                if (jj > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", jj.ToString(), 14400);
            }
            // Redirects in every case, so the list is rebuilt by a GET through InitSearch with the
            // new size.
            Response.Redirect("withdraw_list.aspx");
        }
        /// <summary>
        /// For example, a cookie value of "25" gives 25, while "0", "-5" or "abc" give
        /// _default_size.
        /// </summary>
        int GetPageSize(int _default_size)
        {
            int jj = 0;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out jj))
            {
                if (jj > 0)
                    return jj;
            }
            return _default_size;
        }
    }
}
