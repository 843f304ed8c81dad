/*
 * Lists enterprise cooperation records for admins, filtered by a name keyword and optionally a
 * city, newest first. The search (key, page, city and the area-check flag) is kept in Session
 * under pageCode. A first visit builds it from the empty controls, while later GET visits restore
 * it into the controls and take only a new page number from the query. Searching rebuilds the
 * search with page 1. Changing the page size stores it in a cookie and redirects, so the next load
 * rereads both.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;

namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class EnterpriseCooperation_list : ManagePage
    {
        /// <summary>
        /// Doubles as the Session key for the saved search and as the cookie name for the page
        /// size.
        /// </summary>
        public string pageCode = "EnterpriseCooperation_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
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
                // A page link such as ?page=3 replaces only the stored page, so paging keeps the
                // saved keyword and city.
                string str = DTRequest.GetString("page");
                if (!String.IsNullOrEmpty(str))
                {
                    searchDic["page"] = str;
                }
                this.txtKey.Text = searchDic["key"];

                // "check" is written by LoadSearch from the area checkbox, so a ticked box
                // makes this branch run.
                if(searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    // The controls are restored before BindData runs because BindData reads
                    // isCheckArea itself, not the saved check flag.
                    this.isCheckArea.Checked = true;
                    this.hfCity.Value = searchDic["city"];
                }
                else
                {
                    this.selCity.Value = searchDic["city"];
                }
               
                BindData();
            }
        }

        public void BindData()
        {
            int _page_index = StringExt.ToInt(searchDic["page"], 1);
            int _page_size = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!String.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("name", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["city"]))
            {
                // The city narrows the list only when the area box is ticked; with it unticked, a
                // stored city is ignored.
                if(this.isCheckArea.Checked)
                {
                    dic.Add("city", searchDic["city"]);
                }               
            }

            var list = new EnterpriseCooperationService().Page(_page_index, _page_size, dic, "ORDER BY createTime DESC");

            this.rptList.DataSource = list.Items;
            this.rptList.DataBind();
            //绑定页码
            this.txtPageNum.Text = _page_size.ToString();
            string _url = Utils.CombUrlTxt("EnterpriseCooperation_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(_page_size, _page_index, list.TotalItems, _url, 8);

        }

        private void LoadSearch()
        {
            searchDic["key"] = this.txtKey.Text.Trim();
            searchDic["page"] = "1";
            // The city is read from hfCity, not from selCity.
            searchDic["city"] = this.hfCity.Value.Trim();
            searchDic["check"] = this.isCheckArea.Checked ? "1" : "0";
            Session[pageCode] = searchDic;
            BindData();
        }
        private int GetPageSize(int _default_size)
        {
            // A cookie size that is missing, non-numeric, zero or negative falls back to the
            // caller's default, which is 10 on this page.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int _cookie_size))
            {
                if (_cookie_size > 0)
                    return _cookie_size;
            }
            return _default_size;
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(txtPageNum.Text.Trim(), out int _pagesize))
            {
                if (_pagesize > 0)
                {
                    // Only a positive whole number is stored; other text leaves the old cookie,
                    // and the redirect still reloads the list.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }

            }
            Response.Redirect("EnterpriseCooperation_list.aspx");
        }

        //意见状态
        public string GetFeedBackStatusName(string status)
        {
            // Status "1" maps to the handled label; every other value, null included, maps to
            // pending.
            string name = "";
            switch (status)
            {
                case "1":
                    name = "已处理";
                    break;
                default:
                    name = "待处理";
                    break;
            }
            return name;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
    }
}
