/*
 * Lists business users in a paged admin grid filtered by keyword, status and lock, and deletes
 * checked rows. The filters are kept in a string dictionary in Session under pageCode. A first GET
 * restores them into the controls, while the search button rebuilds them from the controls and
 * resets to page 1; both paths end in BindData. The page size lives in a cookie, set from the size
 * text box, whose change handler saves it and redirects to a fresh GET.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.user
{
    public partial class user_list : ManagePage
    {
        /// <summary>
        /// type is used only in the redirect after a delete, as t=1.
        /// </summary>
        public int type = 1;
        //状态页面别名---删除时用
        public string pageCode = "user_list";
        //用于查询条件的
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                InitSearch();
            }
        }

        #region 按热度搜索

        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;

                string pages = Common.DTRequest.GetString("page");
                // The page query value replaces the saved page even when the request carries none;
                // BindData then parses it with a default of 1.
                searchDic["page"] = pages;
                ddlStatus.SelectedValue = searchDic["status"];
                ddlLock.SelectedValue = searchDic["lock"];
                //如果不是公司只能看自己等级以下的
                ddlLevel.SelectedValue = searchDic["level"];
                txtKey.Text = searchDic["key"];
                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["lock"] = ddlLock.SelectedValue;
            searchDic["key"] = txtKey.Text;
            //如果不是公司只能看自己等级以下的
            searchDic["level"] = ddlLevel.SelectedValue;
            searchDic["page"] = "1";
            Session[pageCode] = searchDic;
            //定义查询条件
            BindData();
        }
        #endregion

        public void BindData()
        {
            // Ten rows per page are used when the cookie holds no positive size.
            int page = Common.StringExt.ToInt(searchDic["page"], 1);
            int pageCount = GetPageSize(10);//每页显示数
            // The keyword, status and lock filter the query; "-1" means any. The level is saved and
            // restored but does not filter.
            Dictionary<string, string> where = new Dictionary<string, string>();
            where.Add("name", searchDic["key"]);
            if (searchDic["status"] != "-1") where.Add("status", searchDic["status"]);
            if (searchDic["lock"] != "-1") where.Add("islock", searchDic["lock"]);
            // The order clause is empty, so row order is left to the service.
            RENVENIX.Repository.Page<Content.Model.UserBusiness> models = AppService.UserBusinessService.Page(page, pageCount, where, "");
            rptList.DataSource = models.Items;
            rptList.DataBind();

            // Writes the size in effect back into the box, so it shows the cookie value.
            txtPageNum.Text = pageCount.ToString();
            string pageurl = Common.Utils.CombUrlTxt("user_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Common.Utils.OutPageList(pageCount, page, models.TotalItems, pageurl, 8);
        }

        #region 筛选 修改时间 2016.06.16
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        #endregion

        /// <summary>
        /// After the delete-rights check, deletes each checked row's business user by its hidden
        /// id, writes one log entry for the batch and redirects to the list with t=type.
        /// </summary>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, RENVENIX.Common.DTEnums.ActionEnum.Delete.ToString());
            for (int i = 0; i < this.rptList.Items.Count; i++)
            {
                string _id = (this.rptList.Items[i].FindControl("hidId") as HiddenField).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    AppService.UserBusinessService.Delete(_id);
                }
            }
            AddAdminLog(RENVENIX.Common.DTEnums.ActionEnum.Delete.ToString(), "删除用户");//记录日志
            JscriptMsg("删除数据成功！", "user_list.aspx?t=" + type.ToString());
        }

        /// <summary>
        /// Only a positive integer is saved; anything else is ignored. The redirect happens either
        /// way, so the list reloads through InitSearch with the saved filters and whatever size the
        /// cookie holds.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pageSize = 0;
            if (int.TryParse(txtPageNum.Text.Trim(), out pageSize))
            {
                if (pageSize > 0)
                {
                    Common.Utils.WriteCookie(pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                }
            }
            Response.Redirect("user_list.aspx");
        }

        /// <summary>
        /// 获取分页大小
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            // A positive integer in the cookie wins; a missing, non-numeric, zero or negative
            // value gives the default.
            int _pagesize;
            if (int.TryParse(Common.Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                    return _pagesize;
            }
            return _default_size;
        }
    }
}
