/*
 * Lists driver referral reward records for admins, with keyword and date filters, and exports the
 * filtered set to Excel. Aggregate totals are fetched on every request, but the list is bound only
 * on GET. A first visit or a search stores the filter text in Session under pageCode, and later
 * GETs from pager links restore it, apply any page value from the query string and rebind.
 * BindData and btnExport_Click build the same search dictionary, with the keyword resolved to a
 * user id, and txtPageNum_TextChanged writes the page size to a cookie before redirecting.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.endorserSettings
{
    /// <summary>
    /// 司机推荐奖励列表
    /// </summary>
    public partial class endorserdriverWidthraw_list : ManagePage
    {
        /// <summary>
        /// Serves both as the Session key for the saved filters and as the cookie name for the page
        /// size, so another page using the same value would share both.
        /// </summary>
        public string pageCode = "endorserdriverWidthraw_list";

        /// <summary>
        /// 获取的司机数据
        /// </summary>
        public List<DriverInviteAccountLog> DriverInvite = new List<DriverInviteAccountLog>();

        /// <summary>
        /// 收益
        /// </summary>
        public decimal totalIn = 0.0M;

        /// <summary>
        /// 总提现
        /// </summary>
        public decimal totalWithdraw = 0.0M;

        /// <summary>
        /// 总首单
        /// </summary>
        public decimal totalFirst = 0.0M;

        /// <summary>
        /// 总基础
        /// </summary>
        public decimal totalBase = 0.0M;

        /// <summary>
        /// 总推荐收益
        /// </summary>
        public decimal totalDisIn = 0.0M;

        /// <summary>
        /// 搜索条件
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// 是否有权限改值
        /// </summary>
        public bool isAdminControl = false;

        /// <summary>
        /// A missing, non-numeric, zero or negative cookie value gives the default; with a default
        /// of 10, "20" yields 20 and "0" yields 10.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                    return _pagesize;
            }
            return _default_size;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The five totals take no search argument, so they ignore the filters, and they are
            // fetched again on every request, postbacks included.
            DriverInviteAccountLogService service = new DriverInviteAccountLogService();
            totalWithdraw =service.GetTotalAmount(0);
            totalFirst = service.GetTotalAmount(2);
            totalBase = service.GetTotalAmount(1);
            totalIn = service.GetTotalAmountIn(2);
            totalDisIn = service.GetTotalAmountIn(3);
            if (!IsPostBack)
            {
                // On a postback the list is bound only through btnSearch_Click and LoadSearch; the
                // export does not rebind it.
                InitSearch();
            }
        }

        /// <summary>
        /// Because this runs only on GET, isAdminControl is set here and stays false on postbacks.
        /// </summary>
        private void InitSearch()
        {
            // A super administrator (role_type 1) gets the edit rights flag.
            if (GetAdminInfo().role_type == 1)
            {
                isAdminControl = true;
            }
            // With no saved filters a fresh search starts from the boxes; otherwise the saved
            // dictionary is restored, a page value from the query string replaces the saved page,
            // and the boxes are refilled before binding.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                BindData();
            }
        }

        /// <summary>
        /// Resets to page 1, copies the three boxes and stores the dictionary in Session, so pager
        /// links, which carry only page, keep the same filters.
        /// </summary>
        private void LoadSearch()
        {
            searchDic["page"] = "1";
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {

            //当然页
            int pageIndex = searchDic["page"].ToInt(1);
            // With no valid cookie the list shows 10 rows per page.
            int pageSize = GetPageSize(10);
            var search = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                // The user is looked up from the text box, which holds the same text as
                // searchDic["key"] because InitSearch and LoadSearch set both before binding.
                var user = new UserBusinessService().GetByUser(txtKey.Text.Trim());
                var userId = user?.id.ToString();
                if (userId != null)
                {
                    search.Add("userId",userId.ToString());
                }
                else {
                    search.Add("userId", Guid.Empty.ToString());
                }
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime tem;
                // When parsing fails, TryParse leaves tem at DateTime.MinValue, and that value is
                // still added as the start.
                DateTime.TryParse(searchDic["star"], out tem);
                search.Add("star", tem.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime tem;
                DateTime.TryParse(searchDic["end"], out tem);
                // The end gains one day, so an end entered as a date alone becomes midnight of the
                // following day, and records from the whole end day can match.
                search.Add("end", tem.AddDays(1).ToString());
            }
            // Records come newest first.
            var result = new DriverInviteAccountLogService().GetListByStatus(pageIndex, pageSize,search, " order by createtime desc");
            DriverInvite = result.Items;
            // Shows the size in effect, so the box reads 10 when no cookie is set.
            txtPageNum.Text = pageSize.ToString();
            // The pager link carries only page, and the filters come back from Session through
            // InitSearch.
            string pageUrl = Utils.CombUrlTxt("endorserdriverWidthraw_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, result.TotalItems, pageUrl, 8);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search always restarts at page 1.
            LoadSearch();
        }

        /// <summary>
        /// 审核状态
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetApplyName(string type)
        {
            // "3" gives the refusal label and "2" the approval label; every other value, null
            // included, gives pending.
            switch (type)
            {
                case "3":
                    return "拒绝";

                case "2":
                    return "同意";

                default:
                    return "待审核";
            }
        }

        /// <summary>
        /// 转账状态
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetDealName(string type)
        {
            // Only "2" maps to the transferred label; "1", null and any other code give the
            // not-transferred label.
            switch (type)
            {
                case "1":
                    return "未转账";

                case "2":
                    return "已转账";

                default:
                    return "未转账";
            }
        }

        /// <summary>
        /// 奖励类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetType(string type)
        {
            // Overloads the inherited GetType() by its string parameter; "2" gives the first-order
            // label, and every other code, "1" included, gives the referral label.
            switch (type)
            {
                case "1":
                    return "推荐奖励";

                case "2":
                    return "首单奖励";

                default:
                    return "推荐奖励";
            }
        }

        /// <summary>
        /// id转换成名字
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetUserNameById(string id)
        {
            // Yields null when GetById finds no user; each call makes its own lookup.
            return new UserBusinessService().GetById(id)?.name;
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The current boxes are saved to Session as the filter, without a page entry, before
            // the export runs.
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            int pageSize = GetPageSize(10);
            var search = new Dictionary<string, string>();
            // As in BindData, an unmatched keyword becomes the empty Guid, so the export then
            // returns no rows.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                var user = new UserBusinessService().GetByUser(txtKey.Text.Trim());
                var userId = user?.id.ToString();
                if (userId != null)
                {
                    search.Add("userId", userId.ToString());
                }
                else {
                    search.Add("userId", Guid.Empty.ToString());
                }
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime tem;
                DateTime.TryParse(searchDic["star"], out tem);
                search.Add("star", tem.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime tem;
                DateTime.TryParse(searchDic["end"], out tem);
                search.Add("end", tem.AddDays(1).ToString());
            }
            // Starts from page 1 and fetches all matching records when there is more than one
            // page.
            var result = new DriverInviteAccountLogService().GetListByStatus(1, pageSize, search, " order by createtime desc");
            // With a page size of 10 and 35 matching records, the first call returns 10 rows and
            // reports 35, so the second call asks for page 1 with a size of 35; at 10 or fewer the
            // first result is kept.
            if (result.TotalItems > pageSize)
            {
                result = new DriverInviteAccountLogService().GetListByStatus(1, result.TotalItems, search, " order by createtime desc");
            }
            // Headers are added in order, and each row fills them by index 0 to 7 in that same
            // order.
            var dt = new DataTable();

            dt.Columns.Add("姓名");
            dt.Columns.Add("钱包总额");
            dt.Columns.Add("推荐奖励金额");
            dt.Columns.Add("账户持有人");
            dt.Columns.Add("时间");
            dt.Columns.Add("类型");
            dt.Columns.Add("申请状态");
            dt.Columns.Add("操作时间");
            foreach (var item in result.Items)
            {
                var dr = dt.NewRow();
                // Both the name and the account holder come from GetUserNameById, so every row
                // makes two user lookups.
                dr[0] = GetUserNameById(item.userId.ToString());
                dr[1] = item.totalBalance;
                dr[2] = item.amount;
                dr[3] = GetUserNameById(item.userId.ToString()); ;
                dr[4] = item.createTime;
                dr[5] = GetType(item.type.ToString());
                dr[6] = GetApplyName(item.applyStatus.ToString());
                dr[7] = item.dealTime;
                dt.Rows.Add(dr);
            }
            // ExportExcel receives the filled table and the title for the export.
            ExportExcel(dt, "司机推荐奖励列表");
        }

        /// <summary>
        /// 显示每页的条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pageSize;
            // Only a positive integer is stored; any other text is ignored, and the redirect
            // reloads with the previous size.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            // Redirecting to the bare URL makes a GET, so InitSearch restores the saved filters
            // and rebinds with the size now in the cookie.
            Response.Redirect("endorserdriverWidthraw_list.aspx");
        }
    }
}
