/*
 * Lists application update settings one page at a time, newest createTime first. BindData runs on
 * the first GET, reading the page number from the query string and the page size from a cookie.
 * Changing the page-size box stores the new size in that cookie and redirects back to the list.
 */
using RENVENIX.Common;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Ext;
using RENVENIX.Repository;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service.Base.CarManageMent;

namespace RENVENIX.Web.admin.other.appUpdate
{
    public partial class applicationupdatesetting_list : ManagePage
    {
        public string pageCode = "applicationupdatesetting_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            int PageNumber = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int PageSize = GetPageSize(10);

            Dictionary<string, string> columns = new Dictionary<string, string>();
            // Stores the empty search dictionary in session under pageCode; columns stays empty,
            // so no filter is applied.
            Session[pageCode] = searchDic;
            var PageData = new RENVENIX.Content.Service.ApplicationUpdateSettingService().Page(PageNumber, PageSize, columns, "ORDER BY createTime DESC");
            rptList.DataSource = PageData.Items;
            rptList.DataBind();
            txtPageNum.Text = PageSize.ToString();
            string url = Utils.CombUrlTxt("applicationupdatesetting_list.aspx", "page={0}", "__id__"); //组合
            this.PageContent.InnerHtml = Utils.OutPageList(PageSize, PageNumber, PageData.TotalItems, url, 8);//输出分页
        }

        //设置分页数量
        private int GetPageSize(int _default_size)
        {
            // A missing, non-numeric, zero or negative cookie value falls back to the default,
            // which BindData passes as 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out pagesize))
            {
                if (pagesize > 0)
                {
                    // Only a positive whole number is saved; anything else leaves the cookie as it
                    // was, and the redirect carries no page value, so the list reopens without
                    // one.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("applicationupdatesetting_list.aspx");
        }
    }

}
