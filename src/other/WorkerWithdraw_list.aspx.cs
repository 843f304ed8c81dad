/*
 * Admin list of worker withdrawal requests, with totals and an Excel export. Search criteria live
 * in Session under pageCode as a key/star/end/page dictionary. The first visit or a search builds
 * that dictionary from the text boxes. Later visits restore it and accept a `page` query value.
 * BindData turns the criteria into a filter dictionary, then uses it for both the summary totals
 * and the paged list. Page size comes from a cookie that txtPageNum_TextChanged writes.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Controller;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class WorkerWithdraw_list : ManagePage
    {
        /// <summary>
        /// One value does three jobs: it is the permission code, the Session key for the criteria,
        /// and the cookie name for the page size.
        /// </summary>
        public string pageCode = "WorkerWithdraw_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<V_Withdraw> withList = new List<V_Withdraw>();

        public bool isAdminControl = false;
        public decimal getWithdraw = 0.0m;
        public decimal noGetWithdraw = 0.0m;

        public decimal totalBrokeage = 0.0m;//总提取提成
        public decimal totalWithdraw = 0.0m;//总已提现
        public decimal totalAmount = 0.0m;//总奖励

        /// <summary>
        /// This is only set when a `page` query value is restored. BindData declares a local int
        /// with the same name, which hides this field.
        /// </summary>
        public string currentPage = "1";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs on every request, postbacks included, before any data is
            // touched.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());//检查权限
            if (!Page.IsPostBack)
            {
                InitSearch();
            }
        }

        /// <summary>
        /// 绑定初始化查询条件
        /// </summary>
        private void InitSearch()
        {
            // The test is case-insensitive: any admin user name containing "admin" turns the flag
            // on.
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                isAdminControl = true;
            }

            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A `page` value in the query replaces the stored page in the restored dictionary.
                // Without one, the stored page is kept.
                string pageInx = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pageInx))
                {
                    searchDic["page"] = pageInx;
                    currentPage = pageInx;
                }
                //查询数据初始化
                txtKey.Text = searchDic["key"];
                // The boxes are refilled so the form shows the restored criteria.
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                BindData();//初始化不存在默认查询
            }
        }

        private void LoadSearch()
        {
            // A new search always starts again at page 1.
            searchDic["page"] = "1";
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            BindData();//初始化不存在默认查询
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
            // The stored page wins over the query string, and 1 is passed as the fallback when the
            // value is not numeric.
            int currentPage = StringExt.ToInt(searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10);

            //拼成and连接的sql语句
            Dictionary<string, string> parm = new Dictionary<string, string>();

            // This indexes "key" directly, so every code path that fills searchDic must set it.
            // LoadSearch, the Session restore and the export all do.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                parm.Add("name", searchDic["key"]);
            }

            // Only a start date that parses becomes a filter; a value that cannot be parsed is
            // left out of the query.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime starTime;
                if (!DateTime.TryParse(searchDic["star"], out starTime))
                {
                    starTime = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out starTime);
                    parm.Add("star", starTime.ToString());
                }
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endTime;
                if (DateTime.TryParse(searchDic["end"], out endTime))
                {
                    DateTime.TryParse(searchDic["end"], out endTime);
                    // One day is added so that records created later on the entered end day still
                    // fall before the bound. An entered day therefore becomes midnight of the next
                    // day.
                    parm.Add("end", endTime.AddDays(1).ToString());
                }
            }

            //总提成
            totalBrokeage = new AccountLogService().GetTotalBrokeage(parm, 3);
            //总已提现
            totalWithdraw = new AccountLogService().GetTotalWithdraw(parm, 3);
            //总奖励
            totalAmount = new AccountLogService().GetTotalAmount(parm, 3);
            // All the totals use the same filter dictionary as the list, so they reflect the whole
            // search and not just the page shown.
            getWithdraw = new WorkerWithdrawService().GetWithdrawByType(parm, 1);
            noGetWithdraw = new WorkerWithdrawService().GetWithdrawByType(parm, 2);

            Page<V_Withdraw> p = new WorkerWithdrawService().Search(currentPage, pageSize, parm, " order by createtime desc");
            withList = p.Items;
            // The box shows the page size actually in effect, whether it came from the cookie or
            // the default of 10.
            txtPageNum.Text = pageSize.ToString();

            // `__id__` is the placeholder that OutPageList fills with each page number when it
            // builds the pager links.
            string pageUrl = Utils.CombUrlTxt("WorkerWithdraw_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, currentPage, p.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// Maps an apply status code to a label: "3" is rejected, "2" is approved, and any other
        /// value, including empty, shows as pending review.
        /// </summary>
        public string GetApplyName(string type)
        {
            string apply = "";
            switch (type)
            {
                case "3":
                    apply = "拒绝";
                    break;
                case "2":
                    apply = "同意";
                    break;
                default:
                    apply = "待审核";
                    break;
            }

            return apply;
        }

        /// <summary>
        /// Maps a deal status code to a label: "2" is transferred, "3" is transfer failed, and "1"
        /// or any unknown code shows as not transferred.
        /// </summary>
        public string GetDealName(string type)
        {
            string deal = "";
            switch (type)
            {
                case "1":
                    deal = "未转账";
                    break;
                case "2":
                    deal = "已转账";
                    break;
                case "3":
                    deal = "转账失败";
                    break;
                default:
                    deal = "未转账";
                    break;
            }

            return deal;
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // On a postback searchDic is a fresh dictionary. The one saved here has no "page"
            // entry, so a later BindData falls back to the query string.
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;

            int currentPage = 1;
            // The export always reads page 1 with a size of 10000, so at most the first 10000
            // matches, newest first, are written.
            int pageSize = 10000;

            //拼成and连接的sql语句
            Dictionary<string, string> parm = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                parm.Add("name", searchDic["key"]);
            }
            // Unlike BindData, the start value is passed exactly as typed, without being parsed or
            // reformatted.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                parm.Add("star", searchDic["star"]);
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime endTime;
                if (DateTime.TryParse(searchDic["end"], out endTime))
                {
                    parm.Add("end", endTime.AddDays(1).ToString());
                }
            }
            Page<V_Withdraw> p = new WorkerWithdrawService().Search(currentPage, pageSize, parm, " order by createtime desc");

            // The column order must match the indexes dr[0]..dr[12] filled below.
            System.Data.DataTable dt = new DataTable();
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
            foreach (var item in p.Items)
            {
                System.Data.DataRow dr = dt.NewRow();

                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.totalBalance;
                dr[3] = item.onAmount;
                dr[4] = item.offAmount;
                dr[5] = item.amount;
                dr[6] = item.bankName;
                dr[7] = item.bankNo;
                dr[8] = item.bankUser;
                dr[9] = item.createTime;
                dr[10] = GetApplyName(item.applyStatus.ToString());
                dr[11] = GetDealName(item.dealStatus.ToString());
                dr[12] = item.dealTime;
                dt.Rows.Add(dr);
            }
            string fileName = "提现列表";
            ExportExcel(dt, fileName);
        }

        public string GetDriverCity(Guid id)
        {
            // Returns null when no worker has this id.
            return new UserWorkerService().GetById(id.ToString())?.city;
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int patchCount;
            // Only a positive integer is saved. Any other input leaves the cookie as it was, and
            // the redirect reloads the list with whatever size GetPageSize then reads.
            if (int.TryParse(txtPageNum.Text.Trim(), out patchCount))
            {
                if (patchCount > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", patchCount.ToString(), 14400);
                }
            }
            Response.Redirect("WorkerWithdraw_list.aspx");
        }
        /// <summary>
        /// Returns the size from the cookie if it parses as an integer above zero. Otherwise, for
        /// example when the cookie is missing or holds "0", it returns _default_size.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }
    }
}
