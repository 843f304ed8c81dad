/*
 * Paged, title-searchable article list whose search state (page and key) is kept in Session under
 * pageCode so it survives moving between pages. The first GET either seeds that state or restores
 * it and applies a page number from the query string; BindData then queries ArticleService and
 * fills the repeater and pager. GetCategoryName and GetLocationName turn stored codes into display
 * labels for the repeater rows. Deleting checked rows and setting the page size through a cookie
 * round out the page.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class article_list : ManagePage
    {
        public string pageCode = "article_list";
        /// <summary>
        /// LoadSearch stores this same dictionary instance in Session, and BindData reads "page"
        /// from it, so it must hold that key before binding.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<Content.Model.Article> articleList = new List<Content.Model.Article>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = (Session[pageCode] as Dictionary<string, string>);
                //分页参数，需要检验
                string page = DTRequest.GetString("page");
                // A page number in the query string replaces the stored page and clears the stored
                // key.
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                    searchDic["key"] = "";
                }
                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["page"] = "1";
            Session[pageCode] = searchDic;
            BindData();
        }

        public void BindData()
        {
            int curPageIndex = StringExt.ToInt(searchDic["page"], 1);
            var _default_size = GetPageSize(10);
            Dictionary<string, string> _countStrWhere = new Dictionary<string, string>();
            // The key comes from the text box, not from the session, and is written back into
            // searchDic; only a non-empty key becomes a title filter.
            searchDic["key"] = txtKey.Text;
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                txtKey.Text = searchDic["key"];
                _countStrWhere.Add("title", searchDic["key"]);
            }
            var articleList = new ArticleService().Page(curPageIndex, _default_size, _countStrWhere, "");
            txtPageNum.Text = _default_size.ToString();
            rptList.DataSource = articleList.Items;
            rptList.DataBind();
            string pageUrl = Utils.CombUrlTxt("article_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_default_size, curPageIndex, articleList.TotalItems, pageUrl);
        }

       /// <summary>
       /// Labels follow the category codes written by article_edit, with 3 meaning all three
       /// clients and anything unknown shown as none; cat must not be null.
       /// </summary>
       protected string GetCategoryName(object cat)
        {
            switch (cat.ToString())
            {
                case "1":
                    return "C端";
                case "2":
                    return "司机端";
                case "3":
                    return "C端、司机端、工人端";
                case "4":
                    return "工人端";
                default:
                    return "无";
            }
        }
        /// <summary>
        /// Null or any code other than 2, 3 or 5 shows the same label as code 1.
        /// </summary>
        protected string GetLocationName(object cat)
        {
            if (cat != null)
            {
                switch (cat.ToString())
                {
                    case "1":
                        return "设置模块";
                    case "2":
                        return "单独模块";
                    case "3":
                        return "其它模块";
                    case "5":
                        return "发票常见问题"; 
                    default:
                        return "设置模块";
                }
            }
            return "设置模块";
        }

        #region 操作=================================
        /// <summary>
        /// 搜索
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            // A new search always restarts at page 1.
            LoadSearch();
        }


        /// <summary>
        /// 删除
        /// </summary>
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // All checked rows are deleted, then a single log entry is written for the whole
            // batch, whatever the count.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string Id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox chk = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (chk.Checked)
                {
                    new ArticleService().Delete("where id=@0", Id);
                }
            }
            AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除文章", null, 0);
            JscriptMsg("删除数据成功！", "article_list.aspx");
        }
        #endregion

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pageNum;
            // Only a positive integer updates the cookie; the redirect happens either way.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pageNum))
            {
                if (_pageNum > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageNum.ToString(), 14400);
                }
            }
            Response.Redirect("article_list.aspx");
        }

        //获取分页数
        private int GetPageSize(int _default_size)
        {
            int _cookiepagesize;
            // A positive cookie value wins over the default; anything else returns the argument.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookiepagesize))
            {
                if (_cookiepagesize > 0)
                {
                    return _cookiepagesize;
                }
            }
            return _default_size;
        }
    }
}
