/*
 * Lists driver work settings a page at a time, with no filters and no explicit ordering. The page
 * index comes straight from the page query parameter. The page size comes from a cookie, which the
 * page-size box writes before redirecting back here. Each pager link or size change therefore
 * reloads the list as a fresh GET.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WxPayAPI;

namespace RENVENIX.Web.admin.user
{
    public class driverworksetting_list : ManagePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Repeater rptList;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        public string pageCode = "driverworksetting_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        #region 加载数据
        /// <summary>
        /// 加载数据
        /// </summary>
        public void BindData()
        {
            var service = new DriverWorkSettingService();
            // No search state is kept in Session here; the query string alone chooses the page.
            int page_index = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int page_size = GetPageSize(10);

            string sqlOrder = string.Empty;
            //拼接查询条件
            Dictionary<string, string> ht = new Dictionary<string, string>();
            


            Page<DriverWorkSetting> serchPage = service.Page(page_index, page_size, ht, sqlOrder);
            rptList.DataSource = serchPage.Items;
            rptList.DataBind();
            txtPageNum.Text = page_size.ToString();

            string url = Utils.CombUrlTxt("driverworksetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(page_size, page_index, serchPage.TotalItems, url, 8);
        }
        #endregion

        #region 得到分页数
        /// <summary>
        /// 得到分页数
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A cookie value is used only if it parses as a positive integer; for example, "abc"
            // or "0" gives the default of 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                    return _pagesize;
            }
            return _default_size;
        }
        #endregion

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            // Only a positive integer is saved to the cookie, and the redirect reloads the list
            // without a page parameter.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
            }
            Response.Redirect("driverworksetting_list.aspx");
        }
    }


}
