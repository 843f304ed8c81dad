/*
 * Lists drivers' referral information with keyword and date filters, binds it to a repeater, and
 * exports the filtered set to Excel. Filters live in Session under pageCode. A first visit or a
 * search stores the text boxes, and later GETs from pager links restore them, take the page from
 * the query string and rebind. BindData and btnExport_Click build the same search dictionary, and
 * txtPageNum_TextChanged writes the page size to a cookie before it redirects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Repository;
using System.Data;
using System.Activities;
using RENVENIX.Content.Dto.Ext.Request;
using RENVENIX.Content.Model;
using static RENVENIX.Common.DTEnum;

namespace RENVENIX.Web.admin.other.endorserSettings
{
    /// <summary>
    /// endorser_driver_list 的摘要
    /// </summary>
    public partial class endorserdriver_list : ManagePage
    {
        #region 页面变量
        public int type = 1;
        /// <summary>
        /// Serves as the Session key for the saved filters and as the cookie name for the page
        /// size.
        /// </summary>
        public string pageCode = "endorserdriver_list";

        /// <summary>
        /// 搜索条件
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        #endregion
        /// <summary>
        /// 每页显示条数
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            // A missing, non-numeric, zero or negative cookie value gives the default; with a
            // default of 10, "25" yields 25 and "-3" yields 10.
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
            // This is checked on every request, postbacks included, and string.Contains is
            // case-sensitive, so only user names containing lowercase "admin" see the export
            // button.
            if (!GetAdminInfo().user_name.Contains("admin"))
            {
                btnExport.Visible = false;
            }
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // With no saved filters a fresh search starts from the boxes; otherwise the saved
            // dictionary is restored, a page value from the query string replaces the saved page,
            // and the boxes are refilled.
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
                // The date keys are checked before reading, so a saved dictionary without them
                // leaves those boxes unchanged; key is read directly.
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
        }

        private void LoadSearch()
        {
            // Resets to page 1 and stores the boxes in Session, so pager links, which carry only
            // page, keep the same filters.
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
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
            int pageSize = GetPageSize(10);
            var search = new Dictionary<string, string>();
            // The keyword is passed as typed, whereas the withdraw list first resolves it to a
            // user id.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                // The list and the export below both filter by "keywords".
                search.Add("keywords", searchDic["key"]);
            }
            if (searchDic.ContainsKey("star")&&!string.IsNullOrEmpty(searchDic["star"]))
            {
                    DateTime tem;
                    // A failed parse leaves tem at DateTime.MinValue, which is still added as the
                    // start.
                    DateTime.TryParse(searchDic["star"], out tem);
                    search.Add("star", tem.ToString());
            }
            if (searchDic.ContainsKey("end")&&!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime tem;
                DateTime.TryParse(searchDic["end"], out tem);
                // One day is added, so an end given as a date alone becomes the next midnight, and
                // the whole end day can match.
                search.Add("end", tem.AddDays(1).ToString());
            }
            // Rows are ordered by updateTime, newest first, then bound to the repeater.
            var result = new V_DriverInviteInfoService().Page(pageIndex, pageSize,search, " order by updateTime desc");
            rptList.DataSource = result.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            // The pager link keeps only page, and InitSearch restores the filters from Session.
            string pageUrl = Utils.CombUrlTxt("endorserdriver_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, result.TotalItems, pageUrl, 8);

        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The boxes are saved to Session with page 1, so the next GET of the list restores
            // this filter at its first page.
            searchDic["key"] = txtKey.Text;
            // Export starts from page 1 and fetches all matching rows when there are more than one
            // page.
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            //当然页
            int pageIndex = searchDic["page"].ToInt(1);
            int pageSize = GetPageSize(10);
            var search = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                search.Add("keywords", searchDic["key"]);
            }
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime tem;
                DateTime.TryParse(searchDic["star"], out tem);
                search.Add("star", tem.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime tem;
                DateTime.TryParse(searchDic["end"], out tem);
                search.Add("end", tem.AddDays(1).ToString());
            }
            var result = new V_DriverInviteInfoService().Page(pageIndex, pageSize, search, " order by updateTime desc");
            // At 10 per page and 23 matches, the first call reports 23, so a second call fetches
            // page 1 with a size of 23.
            if (result.TotalItems > pageSize)
            {
                result = new V_DriverInviteInfoService().Page(1, result.TotalItems, search, " order by updateTime desc");
            }
            var dt = new DataTable();

            // Each row fills the six columns by index, in header order.
            dt.Columns.Add("姓名");
            dt.Columns.Add("手机");
            dt.Columns.Add("专属码");
            dt.Columns.Add("注册时间");
            dt.Columns.Add("城市");
            dt.Columns.Add("状态");
            foreach (var item in result.Items)
            {
                var dr = dt.NewRow();
                dr[0] = item.name;
                dr[1] = item.tel;
                dr[2] = item.uniqCode;
                // The registration-time column takes updateTime, the same field the list sorts by.
                dr[3] = item.updateTime;
                dr[4] = item.city;
                dr[5] = GetUserStatusName(item.dbo_User_status);
                dt.Rows.Add(dr);
            }
            ExportExcel(dt, "司机推荐奖励列表");
        }
        /// <summary>
        /// 获取用户状态的名字
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string GetUserStatusName(object obj)
        {
            // "0" gives pending verification, "1" verified and "2" failed; any other value gives
            // an empty string.
            switch (obj.ToString())
            {
                case "0":
                    return "待认证";

                case "1":
                    return "认证成功";

                case "2":
                    return "认证失败";

                default:
                    return "";
            }
        }

        /// <summary>
        /// 显示每页的条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pageSize;
            // Only a positive integer is written to the cookie; any other text leaves the size
            // unchanged.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            // The redirect makes a GET, so InitSearch restores the filters and rebinds with the
            // new size.
            Response.Redirect("endorserdriver_list.aspx");
        }
    }
}
