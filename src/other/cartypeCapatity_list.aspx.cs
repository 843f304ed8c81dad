/*
 * Paged list of car-type capacity records, newest insertTime first, with no filters. The page
 * index comes from the page query value (default 1) and the page size from a cookie (default 10).
 * Changing the size box writes the cookie and reloads the page.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class cartypeCapatity_list : ManagePage
    {
        public string pageCode = "CarTypeCapatity_list";

        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        #region 页加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }
        #endregion

        #region 数据绑定
       
        public  void BindData()
        {
            // A missing or non-numeric page value becomes 1.
            int pageIndex = DTRequest.GetString("page").ToInt(1);
            int pageSize = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The session receives the empty searchDic under pageCode, and nothing here fills it.
            Session[pageCode] = searchDic;
            // Because the edit page sets insertTime on every save, recently edited records appear
            // first.
            Page<CarTypeCapitity> model = new CarTypeCapitityService().Page(pageIndex, pageSize, dic,"ORDER BY insertTime DESC");

            rptList.DataSource = model.Items;
            rptList.DataBind();

            //绑定页数
            this.txtPageNum.Text = pageSize.ToString();
            //绑定页码
            string pageUrl = Utils.CombUrlTxt("cartypeCapatity_list.aspx", "page={0}", "__id__");
            //绑定页码
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, model.TotalItems, pageUrl, 8);
        }
        #endregion

        #region 获取、设置分页数量
        private int GetPageSize(int _default_size)
        {
            int pageSize;
            // Only a positive integer from the cookie overrides the default of 10 passed by
            // BindData.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pageSize))
            {
                if (pageSize > 0)
                    return pageSize;
            }

            return _default_size;
        }
        #endregion

        #region 设置分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
            }
            // The redirect drops the page parameter, so the list restarts at page 1.
            Response.Redirect("cartypeCapatity_list.aspx");
        }
        #endregion
    }
}
