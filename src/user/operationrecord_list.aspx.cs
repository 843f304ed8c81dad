/*
 * Shows a paged list of manager log entries for the user id held in session, newest first.
 * BindData takes the page number from the query string and the page size from a cookie through
 * GetPageSize. It asks the log service for that page, binds the rows to the repeater and writes
 * the pager links. Editing the page-size box stores the new size in the cookie and redirects back,
 * so the next plain request rebinds with it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Common;

namespace RENVENIX.Web.admin.user
{
    public partial class operationrecord_list : ManagePage
    {
        /// <summary>
        /// 页面编号 用于保存页面搜索条件
        /// </summary>
        public string pageCode = "operationrecord_list";
        /// <summary>
        /// 查询字典
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        public List<RENVENIX.Content.Model.ManagerLog> ManagerLog = new List<RENVENIX.Content.Model.ManagerLog>();
        /// <summary>
        /// Convert.ToString turns a missing session entry into an empty string, so the query runs
        /// with "" rather than null.
        /// </summary>
        public string query = string.Empty;

        /// <summary>
        /// Session["userid"] (the driver or worker that driver_edit / worker_edit last opened) is read on
        /// every request, so the log list is filtered to that user; without it the list is empty.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            query = Convert.ToString(Session["userid"]);
            if (!IsPostBack)
            {
                BindData();
            }
        }

        #region 数据绑定
        public void BindData()
        {
            // A missing or non-numeric page parameter uses the fallback 1 passed here.
            int pageIndex = RENVENIX.Common.DTRequest.GetString("page").ToInt(1);
            int pageSize = GetPageSize(10);

            var page = new RENVENIX.Content.Service.ManagerLogService().GetListById(pageIndex, pageSize, query, " order by add_time desc");
            rptList.DataSource = page.Items;
            rptList.DataBind();

            this.txtPageNum.Text = pageSize.ToString();
            // The URL gets the literal __id__ in its page slot, which makes a template that
            // OutPageList fills for each page link.
            string pageurl = RENVENIX.Common.Utils.CombUrlTxt("operationrecord_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = RENVENIX.Common.Utils.OutPageList(pageSize, pageIndex, page.TotalItems, pageurl, 8);
        }
        #endregion

        #region 分页设置
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A missing, non-numeric, zero or negative cookie value returns the default. For
            // example, "25" gives 25, while "0" or "abc" gives 10 when called with 10.
            if (int.TryParse(RENVENIX.Common.Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                    return _pagesize;
            }
            return _default_size;
        }
        #endregion

        #region 设置分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(this.txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    // Only positive sizes are written, so a bad entry leaves the earlier cookie in
                    // place.
                    RENVENIX.Common.Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect drops the postback and the page parameter, so the list starts again at
            // page 1 with the stored size.
            Response.Redirect("operationrecord_list.aspx");
        }
        #endregion

    }
}
