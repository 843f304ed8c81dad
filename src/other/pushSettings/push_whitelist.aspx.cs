/*
 * Lists the special users of type 1 in the push whitelist, filtered by user name and lock state
 * and paged newest first, and lets an admin delete the selected rows. Search criteria are kept in
 * a Session dictionary under pageCode, so GET requests and pager links restore the last search.
 * The search and lock controls rebuild the criteria through LoadSearch, and both paths end in
 * BindData. Page size is read from a cookie that txtPageNum_TextChanged writes before redirecting
 * back to this page.
 */
using RENVENIX.Repository;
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

namespace RENVENIX.Web.admin.other.pushSettings
{
    public partial class push_whitelist : ManagePage
    {
        public int type = 1;
        /// <summary>
        /// Serves as the Session key for the criteria and as the cookie name for the page size.
        /// </summary>
        public string pageCode = "push_whitelist";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The export button stays visible only when the admin's user name contains "admin" as
            // a substring.
            if (!base.GetAdminInfo().user_name.Contains("admin"))
            {
                this.btnExport.Visible = false;
            }
            // Postbacks rebind through their own event handlers instead.
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        /// <summary>
        /// 初始化搜索
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                //载入默认
                LoadSearch();
            }
            else
            {
                // The session's own dictionary is reused, so the page change below is saved along
                // with it.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                //检查页面
                string page = DTRequest.GetString("page");
                // A page value from the query string, as in pager links, overrides the saved page.
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                //用户类型
                ddlLock.SelectedValue = searchDic["lock"];
                //搜索关键字
                this.txtKey.Text = searchDic["key"];

                BindData();
            }
        }
        /// <summary>
        /// 开始搜索
        /// </summary>
        private void LoadSearch()
        {
            //用户类型
            searchDic["lock"] = ddlLock.SelectedValue;
            //搜索关键字
            searchDic["key"] = this.txtKey.Text;
            //检查页码
            searchDic["page"] = "1";
            //保存搜索条件
            Session[pageCode] = searchDic;
            // Each new search restarts at page 1 and is stored in Session before binding.
            BindData();
        }
        #region 数据绑定========================
        public void BindData()
        {
            //当前页
            int page = searchDic["page"].ToInt(1);
            //每页数量
            int pageSize = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Every query is limited to type 1 users, whatever the other criteria are.
            dic.Add("type", "1");
            //搜索关键字
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                // The keyword is passed as the username filter only when it is not empty.
                dic.Add("username", searchDic["key"]);
            }
            //查询指定用户类型
            if (searchDic["lock"].ToInt() > -1)
            {
                // The lock filter is added only for values of 0 or more, so a selection of -1 adds
                // no lock filter.
                dic.Add("islock", searchDic["lock"]);
            }

            Page<SpecialUser> result = new SpecialUserService().Page(page, pageSize, dic, " order by createTime desc");
            rptList.DataSource = result.Items;
            rptList.DataBind();
            // Echoes the page size in effect back into the box whose change event stores it.
            txtPageNum.Text = pageSize.ToString();

            string pageUrl = Utils.CombUrlTxt("push_whitelist.aspx", "page={0}", "__id__");
            // The pager uses the total item count across all pages.
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, result.TotalItems, pageUrl, 8);
        }
        #endregion

        #region 设置事件
        /// <summary>
        /// 查询
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        /// <summary>
        /// 用户类型
        /// </summary>
        protected void lbtnLock_Click(object sender, EventArgs e)
        {
            // Changing the lock filter reruns the search with the new selection and restarts at
            // page 1.
            LoadSearch();
        }

        /// <summary>
        /// 删除
        /// </summary>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            // The delete permission check runs before any row is touched.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());

            var i = 0;
            #region
            for (int i1 = 0; i1 < rptList.Items.Count; i1++)
            {
                // Each repeater row carries its record id in hidId and its selection in chkId;
                // only checked rows are deleted, with one service call each.
                string id = ((HiddenField)rptList.Items[i1].FindControl("hidId")).Value;
                CheckBox cbxSel = (CheckBox)rptList.Items[i1].FindControl("chkId");
                if (cbxSel.Checked)
                {
                    i++;
                    new SpecialUserService().Delete(id);
                }
            }
            #endregion

            #region
            // The admin log entry is written before the count check, so it is recorded even when
            // nothing was selected.
            AddAdminLog(Common.DTEnums.ActionEnum.Delete.ToString(), "删除名单数据");
            // i counts the deleted rows; zero means no box was checked, so a prompt is shown
            // instead of the success message.
            if (i == 0)
            {
                JscriptMsg("请选择删除的数据！", "push_whitelist.aspx");
                return;
            }
            JscriptMsg("删除数据成功！", "push_whitelist.aspx");
            #endregion
        }
        /// <summary>
        /// 设置分页数量
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int totalCount;
            if (int.TryParse(this.txtPageNum.Text.Trim(), out totalCount))
            {
                if (totalCount > 0)
                {
                    // Only positive integers reach the cookie; any other input leaves the stored
                    // size unchanged.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", totalCount.ToString(), 14400);
                }
            }
            // The redirect reloads the page as a GET, so InitSearch restores the saved search and
            // the new size takes effect.
            Response.Redirect("push_whitelist.aspx");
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
            // default, which is 10 at the call site.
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

        #region 导出到Excel
        protected void btnExport_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
