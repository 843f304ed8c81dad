/*
 * Lists bond ledger entries (BargainLog records) for administrators, with filters, paging, running
 * totals and Excel export. The filter values live in a dictionary kept in Session under pageCode,
 * so filters survive across requests and pager links. Page_Load checks the view permission and
 * computes unfiltered totals. On a first load it calls InitSearch, which restores or creates the
 * saved filters and calls BindData. BindData builds the service filter dictionary, loads one page,
 * renders the pager and replaces the totals with filtered ones. The export handlers rebuild the
 * same filter dictionary from the current controls and turn the matching rows into a DataTable.
 */
using System;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using RENVENIX.Content.Model;
using System.Data;

namespace RENVENIX.Web.admin.other
{
    public partial class bondwithdrawliushui_list : ManagePage
    {
        /// <summary>
        /// Serves as the permission key for ChkAdminLevel, the Session key for the saved filters
        /// and the cookie key for the chosen page size.
        /// </summary>
        public string pageCode = "bondwithdrawliushui_list";
        /// <summary>
        /// Keys used are page, key, star, end, dllPayType and dllActionType; BindData indexes most
        /// of them directly, so every path that fills this dictionary must set all of them.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the items of the current page once BindData has run; stays empty on requests that
        /// do not bind.
        /// </summary>
        public List<BargainLog> withList = new List<BargainLog>();
        /// <summary>
        /// Set only inside InitSearch, which runs on non-postback loads, so on postbacks it stays
        /// false.
        /// </summary>
        public bool isAdminControl = false;
        /// <summary>
        /// These four totals start as unfiltered sums from Page_Load and are overwritten with
        /// filtered sums whenever BindData runs.
        /// </summary>
        public decimal totalIn = (decimal)0.0;
        public decimal totalWithdraw = (decimal)0.0;
        public decimal totalOut = (decimal)0.0;
        public decimal leftWithdraw = (decimal)0.0;
        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            // A null filter is passed here, so these are totals over the whole ledger until
            // BindData narrows them.
            totalIn = new BargainLogService().GetTotalBondWithdrawIn(null);
            totalWithdraw = new BargainLogService().GetTotalBondWithdraw(null);
            totalOut = new BargainLogService().GetTotalBondWithdrawOut(null);
            leftWithdraw = new BargainLogService().GetTotalBondWithdrawLeft(null);
            // On postbacks the filters are not restored here; the button handlers either call
            // LoadSearch or fill searchDic themselves.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // Case-insensitive substring test, so any user name containing that word counts.
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                isAdminControl = true;
            }
            // No saved filters yet in this session, so they are taken from the controls' current
            // values and stored.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page value in the query string overrides the saved page, which is how pager
                // links move between pages while keeping the saved filters.
                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                    searchDic["page"] = page;

                // Puts the saved filters back into the form so it shows what the list is filtered
                // by.
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                dllPayType.SelectedValue = searchDic["dllPayType"];
                dllActionType.SelectedValue = searchDic["dllActionType"];

                BindData();
            }
        }

        private void LoadSearch()
        {
            // Any new search starts again at page 1.
            searchDic["page"] = "1";
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["dllPayType"] = dllPayType.SelectedValue;
            searchDic["dllActionType"] = dllActionType.SelectedValue;
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// 服务数据
        /// </summary>
        public void BindData()
        {
            // Uses the saved page if present, otherwise the query string, and falls back to 1 when
            // the value does not convert.
            int page = StringExt.ToInt(searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10);

            // Only non-empty criteria go into this dictionary, so an empty form sends an empty
            // filter and lists everything.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
                dic.Add("name", searchDic["key"]);

            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                var dt = new DateTime();
                // If the text does not parse, dt is left at DateTime.MinValue and that value is
                // still sent as the start bound.
                DateTime.TryParse(searchDic["star"], out dt);
                dic.Add("star", dt.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                var dt = new DateTime();
                DateTime.TryParse(searchDic["end"], out dt);
                // Moves the end bound one day later, so choosing a day as the end, parsed at
                // midnight, sends the following midnight and includes the whole chosen day.
                dic.Add("end", dt.AddDays(1).ToString());
            }
            // A dropdown value above -1 becomes a paytype filter; -1 leaves this criterion out.
            if (searchDic.ContainsKey("dllPayType") && StringExt.ToInt(searchDic["dllPayType"]) > -1)
            {
                int c;
                int.TryParse(searchDic["dllPayType"], out c);
                dic.Add("paytype", searchDic["dllPayType"]);
            }
            if (searchDic.ContainsKey("dllActionType") && StringExt.ToInt(searchDic["dllActionType"]) > -1)
            {
                int c;
                int.TryParse(searchDic["dllActionType"], out c);
                dic.Add("actionType", searchDic["dllActionType"]);
            }

            // Returns one page of matches, newest first, together with the total match count used
            // by the pager.
            var list = new BargainLogService().Search(page, pageSize, dic, " order by B.insertTime desc");
            withList = list.Items;
            txtPageNum.Text = pageSize.ToString();
            int totalItems = list.TotalItems;

            // The __id__ placeholder in this URL template is what the pager replaces with each
            // page number.
            var url = Utils.CombUrlTxt("bondwithdrawliushui_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, totalItems, url, 8);

            // Recomputed with the same filter as the list, so the totals describe the rows being
            // browsed.
            totalIn = new BargainLogService().GetTotalBondWithdrawIn(dic);
            totalWithdraw = new BargainLogService().GetTotalBondWithdraw(dic);
            totalOut = new BargainLogService().GetTotalBondWithdrawOut(dic);
            leftWithdraw = new BargainLogService().GetTotalBondWithdrawLeft(dic);
        }

        /// <summary>
        /// 列表查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Reads the controls, resets to page 1, saves the filters to Session and rebinds.
            LoadSearch();
        }

        /// <summary>
        /// Maps a bargain type code to its display label; for example "7" returns its own label,
        /// while "5" or any unknown code gets the same label as "0".
        /// </summary>
        public string GetBargainTypeName(string type)
        {
            switch (type)
            {
                case "0":
                    return "司机缴纳保证金";
                case "1":
                    return "司机提取保证金";
                case "2":
                    return "工人缴纳保证金";
                case "3":
                    return "工人提取保证金";
                case "4":
                    return "司机缴纳严选认证费";
                case "6":
                    return "司机缴纳入驻认证费";
                case "7":
                    return "司机退入驻认证费";
                case "8":
                    return "工人缴纳入驻认证费";
                default:
                    return "司机缴纳保证金";
            }
        }

        /// <summary>
        /// "1" gets its own label; "0" and any other value share the same label.
        /// </summary>
        public string GetStatusName(string type)
        {
            switch (type)
            {
                case "0":
                    return "成功";
                case "1":
                    return "失败";
                default:
                    return "成功";
            }
        }

        /// <summary>
        /// Looks the id up among business users and returns its city; a missing user gives null and
        /// any exception gives an empty string.
        /// </summary>
        public string GetUserLocationCity(object userid)
        {
            try
            {
                return AppService.UserBusinessService.GetById(userid != null ? userid.ToString() : null)?.city;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns an empty string when the id is empty or no business user matches.
        /// </summary>
        public string GetUserNameByid(string userId)
        {
            if (!string.IsNullOrEmpty(userId))
            {
                var driver = new UserBusinessService().GetById(userId);
                if (driver != null)
                    return driver.name;
            }
            return "";
        }

        /// <summary>
        /// Same lookup as GetUserNameByid, but against worker records.
        /// </summary>
        public string GetWorkerNameByid(string userId)
        {
            if (!string.IsNullOrEmpty(userId))
            {
                var worker = new UserWorkerService().GetById(userId);
                if (worker != null)
                    return worker.name;
            }
            return "";
        }

        /// <summary>
        /// Returns null when no business user has this id.
        /// </summary>
        public string GetDriverCity(Guid id)
        {
            return new UserBusinessService().GetById(id.ToString())?.city;
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Export uses the values now in the controls and saves them as the session filters,
            // the same way a search does.
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["dllPayType"] = dllPayType.SelectedValue;
            searchDic["dllActionType"] = dllActionType.SelectedValue;
            Session[pageCode] = searchDic;
            int page = 1;
            // The export reads a single page of this size, so only the first 10000 matching rows,
            // newest first, go into the file.
            int pageSize = 10000;

            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
                dic.Add("name", searchDic["key"]);

            // Unlike BindData, the start text is passed on as typed, without parsing it into a
            // DateTime.
            if (!string.IsNullOrEmpty(searchDic["star"]))
                dic.Add("star", searchDic["star"]);
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                var dt = new DateTime();
                DateTime.TryParse(searchDic["end"], out dt);
                dic.Add("end", dt.AddDays(1).ToString());
            }
            if (searchDic.ContainsKey("dllPayType") && StringExt.ToInt(searchDic["dllPayType"]) > -1)
            {
                int c;
                int.TryParse(searchDic["dllPayType"], out c);
                dic.Add("paytype", searchDic["dllPayType"]);
            }
            if (searchDic.ContainsKey("dllActionType") && StringExt.ToInt(searchDic["dllActionType"]) > -1)
            {
                int c;
                int.TryParse(searchDic["dllActionType"], out c);
                dic.Add("actionType", searchDic["dllActionType"]);
            }

            var list = new BargainLogService().Search(page, pageSize, dic, " order by B.insertTime desc");
            DataTable resultTable = new DataTable();
            resultTable.Columns.Add("交易账户");
            resultTable.Columns.Add("交易金额");
            resultTable.Columns.Add("交易类型");
            resultTable.Columns.Add("交易单号");
            resultTable.Columns.Add("交易状态");
            resultTable.Columns.Add("备注说明");
            resultTable.Columns.Add("城市");
            resultTable.Columns.Add("操作时间");
            resultTable.Columns.Add("电话");
            foreach (var item in list.Items)
            {
                DataRow dr = resultTable.NewRow();
                // Types 2, 3 and 8 are looked up as workers and all other types as business users;
                // for example a type 1 row takes its account name from UserBusinessService.
                dr[0] = item.bargainType == 2 || item.bargainType == 3 || item.bargainType == 8 ? GetWorkerNameByid(item.userId.ToString()) : GetUserNameByid(item.userId.ToString());
                dr[1] = item.amount;
                dr[2] = GetBargainTypeName(item.bargainType.ToString());
                dr[3] = item.bargainNo;
                dr[4] = GetStatusName(item.status.ToString());
                dr[5] = item.remark;
                // The city is always looked up among business users by the row's user id, whatever
                // the bargain type.
                dr[6] = GetUserLocationCity(item.userId.ToString());
                dr[7] = item.insertTime;
                dr[8] = GetBusinessTel(item.userId);
                resultTable.Rows.Add(dr);
            }
            // The second argument is the title given to the exported sheet.
            ExportExcel(resultTable, "保证金流水列表");
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            // Only a positive integer is saved as the page size; the redirect reloads the page, so
            // GetPageSize reads the new cookie and InitSearch restores the saved filters.
            int Page = 0;
            if (int.TryParse(txtPageNum.Text.Trim(), out Page))
            {
                if (Page > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", Page.ToString(), 14400);
            }
            Response.Redirect("bondwithdrawliushui_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            int Page = 0;
            // A missing, non-numeric, zero or negative cookie value falls back to the given
            // default; for example a cookie of "0" returns 10 when called with 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out Page))
            {
                if (Page > 0)
                    return Page;
            }
            return _default_size;
        }

        /// <summary>
        /// 导出全部
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["dllPayType"] = dllPayType.SelectedValue;
            searchDic["dllActionType"] = dllActionType.SelectedValue;
            Session[pageCode] = searchDic;
            int page = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
                dic.Add("name", searchDic["key"]);

            if (!string.IsNullOrEmpty(searchDic["star"]))
                dic.Add("star", searchDic["star"]);
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                var dt = new DateTime();
                DateTime.TryParse(searchDic["end"], out dt);
                dic.Add("end", dt.AddDays(1).ToString());
            }
            if (searchDic.ContainsKey("dllPayType") && StringExt.ToInt(searchDic["dllPayType"]) > -1)
            {
                int c;
                int.TryParse(searchDic["dllPayType"], out c);
                dic.Add("paytype", searchDic["dllPayType"]);
            }
            if (searchDic.ContainsKey("dllActionType") && StringExt.ToInt(searchDic["dllActionType"]) > -1)
            {
                int c;
                int.TryParse(searchDic["dllActionType"], out c);
                dic.Add("actionType", searchDic["dllActionType"]);
            }

            // Fetches every matching row with no page limit, newest first, unlike btnExport_Click,
            // which stops at 10000 rows.
            List<BargainLog> list = new BargainLogService().baozhengjinList(dic, " order by B.insertTime desc");
            DataTable resultTable = new DataTable();
            // Uses the same columns as btnExport_Click except for the phone column.
            resultTable.Columns.Add("交易账户");
            resultTable.Columns.Add("交易金额");
            resultTable.Columns.Add("交易类型");
            resultTable.Columns.Add("交易单号");
            resultTable.Columns.Add("交易状态");
            resultTable.Columns.Add("备注说明");
            resultTable.Columns.Add("城市");
            resultTable.Columns.Add("操作时间");
            foreach (var item in list)
            {
                DataRow dr = resultTable.NewRow();
                // Uses the same account rule as btnExport_Click: types 2, 3 and 8 are named from
                // worker records.
                dr[0] = item.bargainType == 2 || item.bargainType == 3 || item.bargainType == 8 ? GetWorkerNameByid(item.userId.ToString()) : GetUserNameByid(item.userId.ToString());
                dr[1] = item.amount;
                dr[2] = GetBargainTypeName(item.bargainType.ToString());
                dr[3] = item.bargainNo;
                dr[4] = GetStatusName(item.status.ToString());
                dr[5] = item.remark;
                dr[6] = GetUserLocationCity(item.userId.ToString());
                dr[7] = item.insertTime;
                resultTable.Rows.Add(dr);
            }
            ExportExcel(resultTable, "保证金流水列表");
        }
    }
}
