/*
 * Lists endorser withdrawal requests for the back office, filtered by a keyword and a
 * creation-date range and shown one page at a time, and exports the filtered rows to a
 * spreadsheet. The filters live in a string dictionary saved in session under pageCode, so pager
 * links and redirects reuse the last search. On the first visit LoadSearch builds the dictionary
 * from the text boxes; on later visits InitSearch restores it. BindData then turns it into service
 * criteria, fills withList for the markup and renders the pager. The page size comes from a cookie
 * that txtPageNum_TextChanged writes and GetPageSize reads.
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
    public partial class endorserWithdraw_list : ManagePage
    {
        #region Constructors and Destructors

        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is read; it checks the
            // view right against this page's code.
            this.ChkAdminLevel(this.pageCode, DTEnums.ActionEnum.View.ToString());

            // Only the first GET loads data here; on a postback the search or export handler
            // decides what to load.
            if (!this.IsPostBack)
            {
                this.InitSearch();
            }
        }

        #endregion

        #region Properties

        //当前页面指定一个type值,如没有参数,可用默认值
        public string pageCode = "endorserWithdraw_list";
        /// <summary>
        /// Search state with the keys "page", "key", "star" and "end"; BindData indexes "key",
        /// "star" and "end" directly, so all three must be present.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Rows of the current page, filled by BindData for the page markup.
        /// </summary>
        public List<V_EndorserWithdraw> withList = new List<V_EndorserWithdraw>();
        public bool isAdminControl = false;
        public decimal totalBrokeage = 0.0m;
        public decimal totalWithdraw = 0.0m;
        public decimal totalAmount = 0.0m;

        #endregion

        #region task
        private void InitSearch()
        {
            // Case-insensitive substring test, so a user name such as "SuperAdmin1" also sets the
            // flag.
            if (this.GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                this.isAdminControl = true;
            }
            // No saved search for this page in this session, so the search starts from the text
            // boxes.
            if (this.Session[this.pageCode] == null)
            {
                this.LoadSearch();
            }
            else
            {
                this.searchDic = this.Session[this.pageCode] as Dictionary<string, string>;
                // A "page" query value from a pager link replaces the saved page number, and the
                // rest of the saved search is kept.
                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    this.searchDic["page"] = page;
                }
                // Puts the saved filters back into the boxes so the form shows the search being
                // listed.
                this.txtKey.Text = this.searchDic["key"];
                this.txtStar.Text = this.searchDic["star"];
                this.txtEnd.Text = this.searchDic["end"];
                this.BindData();
            }
        }

        private void LoadSearch()
        {
            // A new search always restarts at page 1.
            this.searchDic["page"] = "1";
            this.searchDic["key"] = this.txtKey.Text;
            this.searchDic["star"] = this.txtStar.Text;
            this.searchDic["end"] = this.txtEnd.Text;
            // Saved before binding so that later pager links and redirects find it.
            this.Session[this.pageCode] = this.searchDic;
            this.BindData();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.LoadSearch();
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
            var dic = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(this.searchDic["key"]))
            {
                // The keyword is sent to the service under the criterion name "name".
                dic.Add("name", this.searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(this.searchDic["star"]))
            {
                DateTime dataset;
                // If the text does not parse, TryParse leaves dataset at DateTime.MinValue, and
                // that value is still sent.
                DateTime.TryParse(this.searchDic["star"], out dataset);

                dic.Add("star", dataset.ToString());
            }
            if (!string.IsNullOrEmpty(this.searchDic["end"]))
            {
                DateTime dataed;
                DateTime.TryParse(this.searchDic["end"], out dataed);

                // Adding one day moves the bound to the start of the next day: an end day D parsed
                // as midnight becomes midnight of D+1, so rows created during day D stay inside
                // the range.
                dic.Add("end", dataed.AddDays(1).ToString());
            }
            // Newest first; the service gets the page number, size and criteria, and returns that
            // page's items with the total count used by the pager.
            Page<V_EndorserWithdraw> pager = new EndorserWithdrawService().Search(page1, pageSize, dic,
        " order by createtime desc");

            this.withList = pager.Items;
            // Shows the size actually used, which is either the cookie value or the default.
            this.txtPageNum.Text = pageSize.ToString();

            //绑定页码
            string pageUrl = Utils.CombUrlTxt("endorserWithdraw_list.aspx", "page={0}", "__id__");
            // The pager is built from the size, the current page, the total row count and the link
            // template.
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, page1, pager.TotalItems, pageUrl, 8);
        }
        /// <summary>
        /// 申请状态名称
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetApplyName(string type)
        {
            // Maps the apply status to a label: "3" refused, "2" approved, and "1" or any other
            // value pending.
            switch (type)
            {
                case "3":
                    return "拒绝";
                case "2":
                    return "同意";
                case "1":
                default:
                    return "待审核";
            }
        }
        /// <summary>
        /// 处理状态名称
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetDealName(string type)
        {
            // "2" transferred and "3" failed; "1" and every other value show as not transferred.
            switch (type)
            {
                case "1":
                    return "未转账";
                case "2":
                    return "已转账";
                case "3":
                    return "转账失败";
                default:
                    return "未转账";
            }
        }
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Export takes the filters as currently typed and saves them, so going back to the
            // list shows the same search; the saved page number is left as it was.
            this.searchDic["key"] = this.txtKey.Text;
            this.searchDic["star"] = this.txtStar.Text;
            this.searchDic["end"] = this.txtEnd.Text;

            this.Session[this.pageCode] = this.searchDic;

            int page1 = 1;
            // A single request for up to 10000 rows; rows past that are not exported.
            int pageSize = 10000;
            var dic = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(this.searchDic["key"]))
            {
                dic.Add("name", this.searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(this.searchDic["star"]))
            {
                dic.Add("star", this.searchDic["star"]);
            }
            if (!string.IsNullOrEmpty(this.searchDic["end"]))
            {
                DateTime dataed;
                DateTime.TryParse(this.searchDic["end"], out dataed);

                // Applies the same one-day shift as BindData, so the export and the list cover the
                // same last day.
                dic.Add("end", dataed.AddDays(1).ToString());
            }

            Page<V_EndorserWithdraw> pager = new EndorserWithdrawService().Search(page1, pageSize, dic,
        " order by createtime desc");

            // The column order here must match the index assignments in the loop below.
            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("手机号");
            dt.Columns.Add("钱包总额");
            dt.Columns.Add("线上余额");
            dt.Columns.Add("线下余额");
            dt.Columns.Add("提现金额");
            dt.Columns.Add("提现至");
            dt.Columns.Add("提现账户");
            dt.Columns.Add("账户持有人");
            dt.Columns.Add("时间");
            dt.Columns.Add("申请状态");
            dt.Columns.Add("处理状态");
            dt.Columns.Add("操作时间");

            foreach (var item in pager.Items)
            {
                var newrow = dt.NewRow();
                newrow[0] = item.name;
                newrow[1] = item.tel;
                newrow[2] = item.totalBalance;
                newrow[3] = item.onAmount;
                newrow[4] = item.offAmount;
                newrow[5] = item.amount;
                newrow[6] = item.bankName;
                newrow[7] = item.bankNo;
                newrow[8] = item.bankUser;
                newrow[9] = item.createTime;
                // Turns the status numbers into the same labels the list shows.
                newrow[10] = GetApplyName(item.applyStatus.ToString());
                newrow[11] = GetDealName(item.dealStatus.ToString());
                newrow[12] = item.dealTime;
                dt.Rows.Add(newrow);
            }
            // Passes the table and the file title to ExportExcel from the base page.
            ExportExcel(dt, "代言人提现列表");
        }
        /// <summary>
        /// 跳转页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pageSize;
            // Non-numeric, zero or negative input leaves the cookie as it was.
            if (int.TryParse(this.txtPageNum.Text.Trim(), out pageSize))
            {
                if (pageSize > 0)
                {
                    Utils.WriteCookie(this.pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                }
            }
            // The redirect is a fresh GET, so Page_Load runs InitSearch again and reloads the
            // saved search with the size from the cookie.
            Response.Redirect("endorserWithdraw_list.aspx");
        }
        /// <summary>
        /// 自定义每页条数
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int pageSizeCache;
            // Reads the size saved under this page's code, so each list keeps its own size.
            if (int.TryParse(Utils.GetCookie(this.pageCode, "RENVENIXPage"), out pageSizeCache))
            {
                // A missing, non-numeric, zero or negative cookie value falls back to the default.
                if (pageSizeCache > 0)//页码合法时
                {
                    return pageSizeCache;
                }
            }
            return _default_size;
        }
        #endregion
    }
}
