/*
 * Lists enterprise settings for admins, filtered by a name keyword and sorted newest first. The
 * keyword and page are saved in Session under pageCode. The first visit builds them from the empty
 * search box, and later GET visits restore them and take only a new page number from the query
 * string. Searching resets to page 1, and the page size comes from a cookie that the size box
 * writes before redirecting back here.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;

namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class enterprisemanager_list : ManagePage
    {
        public string pageCode = "enterprisemanager_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        /// <summary>
        /// The page comes from the saved search, so a new search shows page 1.
        /// </summary>
        public void BindData()
        {
            // The query-string fallback is reached only if the saved dictionary lacks a page,
            // since LoadSearch always writes one.
            int _page_index = StringExt.ToInt(searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetQueryString("page"), 1);
            int _page_size = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // An empty keyword adds no filter, so the full list is paged.
            if (!String.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }

            var workList = new EnterpriseSettingService().Page(_page_index, _page_size, dic, " order by createTime desc");

            this.rptList.DataSource = workList.Items;
            this.rptList.DataBind();
            //绑定页码
            this.txtPageNum.Text = _page_size.ToString();
            string _url = Utils.CombUrlTxt("enterprisemanager_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(_page_size, _page_index, workList.TotalItems, _url, 8);
        }

        private void InitSearch()
        {
            //获取选择的搜索类型
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                this.searchDic = Session[this.pageCode] as Dictionary<string, string>;
                string str = DTRequest.GetString("page");
                if (!String.IsNullOrEmpty(str))
                {
                    // A link such as ?page=4 overwrites the saved page before binding.
                    searchDic["page"] = str;
                }
                this.txtKey.Text = searchDic["key"];
                BindData();
            }
        }
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        private void LoadSearch()
        {
            // Trimmed here, so a keyword made only of spaces is treated as no keyword.
            searchDic["key"] = this.txtKey.Text.Trim();
            searchDic["page"] = "1";
            Session[pageCode] = searchDic;
            BindData();

        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(txtPageNum.Text.Trim(), out int _pagesize))
            {
                if (_pagesize > 0)
                {
                    // Written only for positive sizes; the redirect runs either way, so the list
                    // reloads through Page_Load.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }

            }
            Response.Redirect("enterprisemanager_list.aspx");
        }
        private int GetPageSize(int _default_size)
        {
            // Non-numeric, zero or negative cookie values give the default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int _cookie_size))
            {
                if (_cookie_size > 0)
                    return _cookie_size;
            }
            return _default_size;
        }

    }
}
