/*
 * Lists driver award records from DriverAwardRecordService.GetListByStatus, filtered by name and a
 * creation date range, newest first, and exports them with status labels. Three totals are fetched
 * on every request, postbacks included. Search values travel in a Session dictionary under
 * pageCode. LoadSearch builds that dictionary from the controls and binds; on a later first
 * request, InitSearch restores the controls from it. BindData fills the DriverAward field and the
 * pager, and btnExport_Click repeats its filter building with a fixed page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other.rewardActivities
{
    public partial class carveritystaments_list : ManagePage
    {
        public string pageCode = "carveritystaments_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<DriverAwardRecord> DriverAward = new List<DriverAwardRecord>();
        /// <summary>
        /// totalIn and totalDisIn come from GetTotalAmountIn with 2 and 3, the same codes
        /// GetApplyName labels; totalWithdraw comes from GetTotalAmount.
        /// </summary>
        public decimal totalIn = 0.0M;
        public decimal totalWithdraw = 0.0M;
        public decimal totalDisIn = 0.0M;
        public bool isAdminControl = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fetched before the IsPostBack check, so search, export and page-size postbacks all
            // query the totals again.
            totalWithdraw = new DriverAwardRecordService().GetTotalAmount();
            totalIn = new DriverAwardRecordService().GetTotalAmountIn(2);
            totalDisIn = new DriverAwardRecordService().GetTotalAmountIn(3);
            // Admin controls are switched on for a super administrator (role_type 1); the flag is set
            // on every request.
            if (this.GetAdminInfo().role_type == 1)
            {
                isAdminControl = true;
            }
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // All three entries are read without a ContainsKey check; LoadSearch always writes
                // them along with "page".
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                // Binds with the restored values and with the page from the query string, if one
                // was given.
                BindData();

            }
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

        public void BindData()
        {
            // The page number comes from searchDic, so a search button postback starts at page one.
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);
            int pageSize = GetPageSize(10); //每页数量

            Dictionary<string, string> whereData = new Dictionary<string, string> { };
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                // The keyword is sent as the "name" filter.
                whereData.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime s;
                // Text that isn't a date leaves s at DateTime.MinValue, and that value is still
                // added.
                DateTime.TryParse(searchDic["star"], out s);

                whereData.Add("star", s.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["end"], out s);
                // Moved one day past the chosen end, to midnight after it, so the end day itself
                // can fall in the range.
                whereData.Add("end", s.AddDays(1).ToString());
            }

            Page<DriverAwardRecord> dataList = new DriverAwardRecordService().GetListByStatus(pageIndex, pageSize, whereData, " order by createtime desc");

            DriverAward = dataList.Items;
            txtPageNum.Text = pageSize.ToString();
            string pageUrl = Utils.CombUrlTxt("carveritystaments_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, dataList.TotalItems, pageUrl, 8);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        public string GetApplyName(string type)
        {
            // "3" and "2" have labels; every other value, including "1" or an empty string, gives
            // the pending label.
            switch (type)
            {
                case "3":
                    return "拒绝";
                case "2":
                    return "同意";
            }
            return "待审核";
        }
        public string GetDealName(string type)
        {
            // "2" gives the transferred label; "1" and any other value give the not-transferred
            // one.
            switch (type)
            {
                case "1":
                    return "未转账";
                case "2":
                    return "已转账";
            }
            return "未转账";
        }

        /// <summary>
        /// Repeats BindData's filter building and exports the first 10000 rows, whatever the
        /// on-screen page.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // searchDic takes the controls' current values, so the export follows what is on
            // screen rather than the last search.
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;

            Session[pageCode] = searchDic;

            int pageIndex = 1;
            int pageSize = 10000; //每页数量

            Dictionary<string, string> whereData = new Dictionary<string, string> { };
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                whereData.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["star"], out s);

                whereData.Add("star", s.ToString());
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["end"], out s);
                whereData.Add("end", s.AddDays(1).ToString());
            }

            // Same service call and ordering as BindData, so the export rows come in the list's
            // order.
            Page<DriverAwardRecord> dataList = new DriverAwardRecordService().GetListByStatus(pageIndex, pageSize, whereData, " order by createtime desc");

            System.Data.DataTable dt = new DataTable();

            //column列 columns列集合
            dt.Columns.Add("姓名");//添加列名
            dt.Columns.Add("手机号");//添加列名
            dt.Columns.Add("钱包总额");
            dt.Columns.Add("车贴补助金额");
            dt.Columns.Add("账户持有人");
            dt.Columns.Add("时间");
            dt.Columns.Add("申请状态");
            dt.Columns.Add("处理状态");
            dt.Columns.Add("操作时间");
            foreach (DriverAwardRecord item in dataList.Items)
            {
                DataRow dr = dt.NewRow();//定义一个行
                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.totalBalance;
                dr[3] = item.awardAmount;
                // The account holder column is filled from the same name as the first column.
                dr[4] = item.name;
                dr[5] = item.createTime;
                // Status values become strings so the label helpers can match "2" or "3".
                dr[6] = GetApplyName((item.applyStatus).ToString());
                dr[7] = GetDealName((item.dealStatus).ToString());
                dr[8] = item.dealTime;
                dt.Rows.Add(dr);
            }
            ExportExcel(dt, "车贴补助发放列表");
        }


        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                // Only a positive number is stored; the redirect reloads the list from Session at
                // the stored page.
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("carveritystaments_list.aspx");
        }

        #region 私有方法

        /// <summary>
        /// 读取分页数量
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                // A missing, non-numeric or non-positive cookie gives the default, 10 from
                // BindData.
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        #endregion
    }
}
