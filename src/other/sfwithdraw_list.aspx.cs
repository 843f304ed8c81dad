/*
 * Lists withdrawal records found by name and date range, and exports the matches to a spreadsheet.
 * Its totals are drawn only for the vehicle type named by carType. The search values live in a
 * dictionary kept in the session, so paging or returning to the page restores the boxes and the
 * query. LoadSearch writes that dictionary from the boxes and InitSearch reads it back. BindData
 * turns it into two filter sets: one for the paged list, and one with the vehicle-type code added
 * for the three totals.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public class sfwithdraw_list : ManagePage
    {
        /// <summary>
        /// Name looked up in the vehicle-type dictionary to get the code that filters the totals.
        /// </summary>
        public const string carType = "顺丰车";
        protected HtmlForm form1;
        protected TextBox txtKey;
        protected TextBox txtStar;
        protected TextBox txtEnd;
        protected Button btnSearch;
        protected Button btnExport;
        protected TextBox txtPageNum;
        protected HtmlGenericControl PageContent;
        public string pageCode = "sfwithdraw_list";

        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        public List<V_SFWithdraw> withList = new List<V_SFWithdraw>();

        /// <summary>
        /// Set when the signed-in admin's user name contains "admin" in any letter case; only
        /// InitSearch sets it, so it stays false on postbacks.
        /// </summary>
        public bool isAdminControl = false;

        public decimal totalBrokeage = 0.0m;

        public decimal totalWithdraw = 0.0m;

        public decimal totalAmount = 0.0m;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                isAdminControl = true;
            }
            if (Session[pageCode] == null)
            {
                LoadSearch();
                return;
            }
            // When restoring, a page number in the query string replaces the stored one, so pager
            // links change pages while keeping the stored filters; the key, star and end entries
            // must be present, which holds because LoadSearch sets all four.
            searchDic = (Session[pageCode] as Dictionary<string, string>);
            string @string = DTRequest.GetString("page");
            if (!string.IsNullOrEmpty(@string))
            {
                searchDic["page"] = @string;
            }
            txtKey.Text = searchDic["key"];
            txtStar.Text = searchDic["star"];
            txtEnd.Text = searchDic["end"];
            BindData();
        }

        private void LoadSearch()
        {
            searchDic["page"] = "1";
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            BindData();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        public void BindData()
        {
            // The stored page wins over the query string, and a missing or unreadable value gives
            // page 1.
            int num = StringExt.ToInt(searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10);
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dictionary.Add("name", searchDic["key"]);
                dictionary2.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                // A start that fails to parse leaves result as DateTime.MinValue, whose text is
                // still sent as the filter.
                DateTime.TryParse(searchDic["star"], out DateTime result);
                dictionary.Add("star", result.ToString());
                dictionary2.Add("star", result.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime.TryParse(searchDic["end"], out DateTime result2);
                // The end sent is midnight of the day after the typed end, as text in the current
                // culture's format.
                dictionary.Add("end", result2.AddDays(1.0).ToString());
                dictionary2.Add("end", result2.AddDays(1.0).ToString());
            }
            int? code = new CarTypeDictionaryService().GetCarIdByName(carType)?.code;
            // If no vehicle type has that name, the carType entry is null rather than absent.
            dictionary2.Add("carType", code.HasValue ? code.GetValueOrDefault().ToString() : null);
            // Only the totals see the carType filter; the paged list below uses the first
            // dictionary, which lacks it.
            totalBrokeage = new AccountLogService().GetTotalBrokeage(dictionary2, -1);
            totalWithdraw = new AccountLogService().GetTotalWithdraw(dictionary2, -1);
            totalAmount = new AccountLogService().GetTotalAmount(dictionary2, -3);
            Page<V_SFWithdraw> page = new SFWithdrawService().Search(num, pageSize, dictionary, " order by createtime desc");
            withList = page.Items;
            txtPageNum.Text = pageSize.ToString();
            string lstrQueryString = Utils.CombUrlTxt("sfwithdraw_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, num, page.TotalItems, lstrQueryString, 8);
        }

        public string GetApplyName(string type)
        {
            switch (type)
            {
                // Statuses "2" and "3" get their own labels, and every other value, including
                // empty, falls to the default label.
                case "3":
                    return "拒绝";
                case "2":
                    return "同意";
                default:
                    return "待审核";
            }
        }

        public string GetDealName(string type)
        {
            switch (type)
            {
                // Status "1" and any unknown value share one label.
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

        /// <summary>
        /// The export writes every matching row and sends the start date as typed, without the
        /// vehicle-type filter used on screen.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Saves the boxes into the session search without touching the stored page, so a later
            // InitSearch restores these filters.
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            int num = 1;
            // One page of 10000 rows is requested, so no more than that many rows can be written.
            int pageSize = 10000;
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dictionary.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                dictionary.Add("star", searchDic["star"]);
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime.TryParse(searchDic["end"], out DateTime result2);
                dictionary.Add("end", result2.AddDays(1.0).ToString());
            }
            var items = new SFWithdrawService().Search(num, pageSize, dictionary, " order by createtime desc").Items;
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("姓名");
            dataTable.Columns.Add("手机号");
            dataTable.Columns.Add("钱包总额");
            dataTable.Columns.Add("线上余额");
            dataTable.Columns.Add("线下余额");
            dataTable.Columns.Add("提现金额");
            dataTable.Columns.Add("提现至");
            dataTable.Columns.Add("提现账户");
            dataTable.Columns.Add("账户持有人");
            dataTable.Columns.Add("时间");
            dataTable.Columns.Add("申请状态");
            dataTable.Columns.Add("处理状态");
            dataTable.Columns.Add("操作时间");
            foreach (var item in items)
            {
                // Cells are set by position, in the order the thirteen columns were added above,
                // so a new column needs its index kept in step here.
                DataRow dataRow = dataTable.NewRow();
                dataRow[0] = item.name;
                dataRow[1] = item.tel;
                dataRow[2] = item.totalBalance;
                dataRow[3] = item.onAmount;
                dataRow[4] = item.offAmount;
                dataRow[5] = item.amount;
                dataRow[6] = item.bankName;
                dataRow[7] = item.bankNo;
                dataRow[8] = item.bankUser;
                dataRow[9] = item.createTime;
                dataRow[10] = GetApplyName(item.applyStatus.ToString());
                dataRow[11] = GetDealName(item.dealStatus.ToString());
                dataRow[12] = item.dealTime;
                dataTable.Rows.Add(dataRow);
            }
            ExportExcel(dataTable, "提现列表");
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int num = 0;
            if (int.TryParse(txtPageNum.Text.Trim(), out num) && num > 0)
            {
                // Positive sizes are saved and anything else leaves the cookie as it was; the
                // redirect then reloads the page, where InitSearch restores the session search.
                Utils.WriteCookie(pageCode, "RENVENIXPage", num.ToString(), 14400);
            }
            Response.Redirect("sfwithdraw_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            int result = 0;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out result) && result > 0)
            {
                return result;
            }
            return _default_size;
        }
    }
}
