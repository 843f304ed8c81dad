/*
 * Lists device log entries for the admin, filtered by user, level and a date range and paged
 * newest first. Search criteria live in a dictionary stored in Session under pageCode, so a plain
 * GET, including a pager link that carries only page, restores the last search instead of
 * resetting it. The search button rebuilds the criteria from the controls through LoadSearch. Both
 * paths end in BindData, which turns the criteria into the filter passed to the service. Page size
 * comes from a cookie that txtPageNum_TextChanged writes before reloading the page.
 */
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.orderQuestion
{
    public partial class DeviceLog_list : ManagePage
    {

        /// <summary>
        /// Serves both as the Session key for the saved criteria and as the cookie name for the
        /// page size.
        /// </summary>
        public string pageCode = "DeviceLog_list.aspx";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip this, because the button and text box handlers rebind the list
            // themselves.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        #region 初始化和搜索=========================
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                //载入默认
                LoadSearch();
            }
            else
            {
                // The dictionary instance stored in Session is reused, so the page change below
                // also changes the session copy.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                //检查页面
                string page = DTRequest.GetString("page");
                // A page value in the query string, as pager links produce, overrides the saved
                // page; without one the last page viewed is kept.
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                //搜索关键字
                this.txtKey.Text = GetUserName(searchDic["userid"]);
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
            //搜索关键字
            if (txtKey.Text != "")
            {
                // The typed name is resolved to a user id; if no user is found, "-1" is stored as
                // the filter value rather than the name.
                var getuserid = new UserBusinessService().GetByUser(txtKey.Text)?.id.ToString() ?? "-1";
                searchDic["userid"] = getuserid;
            }
            else
            {
                // Empty text stores an empty userid, which BindData leaves out of the filter.
                searchDic["userid"] = this.txtKey.Text;
            }
            //检查页码
            searchDic["page"] = "1";
            //问题等级
            searchDic["leavel"] = this.questionType.SelectedValue;
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;
            //保存搜索条件
            Session[pageCode] = searchDic;
            BindData();
        }
        #endregion

        #region 数据绑定========================
        public void BindData()
        {
            //当前页
            int page = searchDic["page"].ToInt(1);
            //每页数量
            int pageSize = GetPageSize(10);
            // Only criteria that are set are copied into dic, the filter handed to the service.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            //搜索关键字
            if (!string.IsNullOrEmpty(searchDic["userid"]))
            {
                dic.Add("userid", searchDic["userid"]);
            }
            //查询指定用户类型
            if (searchDic["leavel"].ToInt() > -1)
            {
                // The level is added only when it converts to 0 or more, so a selection of -1 adds
                // no level filter.
                dic.Add("leavel", searchDic["leavel"]);
            }

            if (searchDic.ContainsKey("star")&&!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime s;
                // If the text does not parse, TryParse leaves s at DateTime.MinValue, and that
                // value is still added.
                DateTime.TryParse(searchDic["star"], out s);
                dic.Add("star",s.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime en;
                DateTime.TryParse(searchDic["end"], out en);
                // The end bound is moved one day forward to midnight after the chosen day, so
                // entries logged during the end day itself fall below it.
                dic.Add("end", en.AddDays(1).ToString());
            }
            // Saved again so that a page number taken from the query string persists for later
            // visits.
            Session[pageCode] = searchDic;
            Page<DeviceLogInfo> result = new DeviceLogInfoService().GetDeviceLogInfoList(page, pageSize, dic, "order by createTime desc");
            
            rptList.DataSource = result.Items;
            rptList.DataBind();
            // Echoes the page size in effect back into the box whose change event stores it.
            txtPageNum.Text = pageSize.ToString();

            string pageUrl = Utils.CombUrlTxt("DeviceLog_list.aspx", "page={0}", "__id__");
            // The pager is built from the total item count across all pages, not from the rows on
            // this page.
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, result.TotalItems, pageUrl, 8);
        }
        #endregion
        #region 设置事件
        /// <summary>
        /// 查询
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Reads the current control values into new criteria and restarts at page 1.
            LoadSearch();
        }
        /// <summary>
        /// 设置分页数量
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int totalCount;
            if (int.TryParse(this.txtPageNum.Text.Trim(), out totalCount))
            {
                // Only positive integers are saved; any other input leaves the cookie as it was.
                if (totalCount > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", totalCount.ToString(), 14400);
                }
            }
            // The redirect is a fresh GET, so InitSearch reloads the saved criteria and BindData
            // picks up the new size from the cookie.
            Response.Redirect("DeviceLog_list.aspx");
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 获得每页数量
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A cookie value that is absent, non-numeric, zero or negative falls back to the
            // default, which the call site sets to 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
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
