/*
 * Shows an admin list of deposit withdrawal records (BondWithdraw) with filters for a name key, a
 * date range and a status, plus totals and an Excel export. The filters live in a string
 * dictionary kept in Session under pageCode, so a return visit restores the last search. On first
 * load, Page_Load restores it through InitSearch, while the search and export buttons rebuild it
 * from the form. BindData and btnExport_Click turn that dictionary into the service's query
 * dictionary the same way, then page or export the results. Page size comes from a cookie that
 * txtPageNum_TextChanged writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;


namespace RENVENIX.Web.admin.other
{
    public partial class Deposit_list : ManagePage
    {
        /// <summary>
        /// Doubles as the Session key for the saved filters and the cookie name for the page size.
        /// </summary>
        public String pageCode = "Deposit_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Rows of the current page, filled by BindData for the markup to render.
        /// </summary>
        public List<BondWithdraw> withList = new List<BondWithdraw>();
        public bool isAdminControl = false;//判断保证金记录控制字段 不为超级管理员，只能查看有限资料

        //总额
        public decimal totalIn = 0.0M;
        public decimal totalWithdraw = 0.0M;//保证金总和
        /// <summary>
        /// totalIn and totalOut start as unfiltered sums from Page_Load and are replaced with
        /// filtered sums whenever BindData runs.
        /// </summary>
        public decimal totalOut = 0.0M;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any button handler, so a search
            // postback then overwrites totalIn and totalOut through BindData.
            totalWithdraw = new BondWithdrawService().GetTotalBondWithdraw();
            totalIn = new BondWithdrawService().GetTotalBondWithdrawIn(null);
            totalOut = new BondWithdrawService().GetTotalBondWithdrawOut(null);
            // Postbacks skip this, so on a postback the button and text-changed handlers decide
            // what is bound.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // Only role_type 1 turns on isAdminControl, and it is set only here, so it stays false
            // on postbacks.
            if(GetAdminInfo().role_type == 1)
            {
                isAdminControl = true;
            }
            // With no saved search yet, the search starts from the form's current values at page
            // 1.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page number in the query string, as sent by the pager links, replaces the
                // saved page.
                string _page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(_page))
                {
                    searchDic["page"] = _page;
                }
                // Copies the saved filters back into the controls so the form matches the list
                // being shown.
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                ddlBondStatus.SelectedValue = searchDic["ddlBondStatus"];
                BindData();
            }
        }

        private void LoadSearch()
        {
            // A new search always restarts at page 1.
            searchDic["page"] = "1";
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;            
            searchDic["ddlBondStatus"] = ddlBondStatus.SelectedValue;
            Session[pageCode] = searchDic;
            BindData();
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // Uses the saved page when present, otherwise the query string, with 1 passed to ToInt
            // as the fallback.
            int _page = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            int _size = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Only non-empty filters are sent, so an empty dictionary asks the service for every
            // record.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star = DateTime.Now;
                // If parsing fails, TryParse sets star to DateTime.MinValue, overwriting the
                // DateTime.Now start value.
                DateTime.TryParse(searchDic["star"], out star);
                dic.Add("star", star.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end = DateTime.Now;
                DateTime.TryParse(searchDic["end"], out end);
                // One day is added, so a chosen end day D is sent as D+1 at the same time of day.
                dic.Add("end", end.AddDays(1).ToString());
            }
            // A status of -1 means no status filter, and the value sent is read from the dropdown
            // itself.
            if (searchDic["ddlBondStatus"] != "-1")
            {
                dic.Add("status", ddlBondStatus.SelectedValue);
            }

            // These totals use the same filters as the list, so they match the search rather than
            // the whole table.
            totalIn = new BondWithdrawService().GetTotalBondWithdrawIn(dic);
            totalOut = new BondWithdrawService().GetTotalBondWithdrawOut(dic);
            RENVENIX.Repository.Page<BondWithdraw> arrList = new BondWithdrawService().Search(_page, _size, dic, " order by B.createtime desc");
            withList = arrList.Items;
            // Shows the page size in use, whether it came from the cookie or from the default of
            // 10.
            txtPageNum.Text = _size.ToString();
            string pageUrl = Utils.CombUrlTxt("Deposit_list.aspx", "page={0}", "__id__");
            // The pager needs the total item count from the search, not the count of rows on this
            // page.
            PageContent.InnerHtml = Utils.OutPageList(_size, _page, arrList.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// Maps applyStatus: 2 is approved, 3 is refused, and any other value reads as pending
        /// review.
        /// </summary>
        public string GetApplyName(string type)
        {
            switch(type)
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
        /// Maps dealStatus: only 2 counts as transferred, while 1 and any other value read as not
        /// transferred.
        /// </summary>
        public string GetDealName(string type)
        {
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

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Takes the filters from the form, as a search does, and saves them, but leaves the
            // saved page as it was.
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["ddlBondStatus"] = ddlBondStatus.SelectedValue;
            Session[pageCode] = searchDic;
            int _page = 1;
            // Exports a single page of up to 10000 rows, so matches beyond that are not in the
            // file.
            int _size = 10000;
            Dictionary<string, string> dic = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star = DateTime.Now;
                DateTime.TryParse(searchDic["star"], out star);
                dic.Add("star", star.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end = DateTime.Now;
                DateTime.TryParse(searchDic["end"], out end);
                dic.Add("end", end.AddDays(1).ToString());
            }
            if (searchDic["ddlBondStatus"] != "-1")
            {
                dic.Add("status", ddlBondStatus.SelectedValue);
            }

            RENVENIX.Repository.Page<BondWithdraw> arrList = new BondWithdrawService().Search(_page, _size, dic, " order by B.createtime desc");
            DataTable dt = new DataTable();
            dt.Columns.Add("姓名");
            dt.Columns.Add("手机号");
            dt.Columns.Add("保证金");
            dt.Columns.Add("退款金额");
            dt.Columns.Add("提现至");
            dt.Columns.Add("提现账户");
            dt.Columns.Add("账户持有人");
            dt.Columns.Add("保证金订单号");
            dt.Columns.Add("时间");
            dt.Columns.Add("申请状态");
            dt.Columns.Add("处理状态");
            dt.Columns.Add("操作时间");
            // Each cell index follows the column order added above, and the statuses go through
            // the same mappings as the list.
            foreach (BondWithdraw v in arrList.Items)
            {
                DataRow dr = dt.NewRow();
                dr[0] = v.name;
                dr[1] = v.tel;
                dr[2] = v.totalBalance;
                dr[3] = v.amount;
                dr[4] = v.bankName;
                dr[5] = v.bankNo;
                dr[6] = v.bankUser;
                dr[7] = v.bondTradeNo;
                dr[8] = v.createTime;
                dr[9] =GetApplyName(v.applyStatus.ToString());                
                dr[10] = GetDealName(v.dealStatus.ToString());
                dr[11] = v.dealTime;

                dt.Rows.Add(dr);
            }

            ExportExcel(dt, "保证金提取列表");
        }

        /// <summary>
        /// Returns null when no user business record exists for the id.
        /// </summary>
        public string GetDriverCity(Guid id)
        {
            UserBusiness ub  = new UserBusinessService().GetById(id.ToString());
            return ub == null ? null : ub.city;
        }


        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int n = 0;
            // Non-numeric or non-positive input leaves the cookie unchanged. Either way, the
            // redirect reloads the page, which restores the saved search through InitSearch and
            // reads the size from the cookie.
            if (int.TryParse(txtPageNum.Text.Trim(), out n))
            {
                if (n > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", n.ToString(), 14400);
                }
            }
            Response.Redirect("Deposit_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            int cookie_size = 0;
            // A missing, non-numeric or non-positive cookie falls back to the given default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out cookie_size))
            {
                if (cookie_size > 0)
                {
                    return cookie_size;
                }
            }
            return _default_size;
        }
    }
}
