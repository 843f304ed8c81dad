/*
 * Searches push order records by keyword, range and creation date, newest first, one page at a
 * time. The search values live in a dictionary kept in Session under pageCode. LoadSearch builds
 * that dictionary from the controls. On a later first request, InitSearch restores the controls
 * from it and applies any page from the query string. BindData turns the dictionary into the
 * filter set for PushOrderRecordLogService.Page and rebuilds the pager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other.pushSettings
{
    public partial class pushorderRecord_list : ManagePage
    {
        public string pageCode = "pushorderRecord_list.aspx";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<PushOrderRecordLog> QuestionRecordLogList = new List<PushOrderRecordLog>();
        /// <summary>
        /// False on every new request; only btnSearch_Click sets it, which makes BindData start at
        /// page 1.
        /// </summary>
        private bool IsSearch = false;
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
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // The "key" and "range" entries are read without a ContainsKey check; LoadSearch
                // always writes all five entries.
                txtKey.Text = searchDic["key"];
                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                questionStatus.SelectedValue = searchDic["range"];
                BindData();

            }
        }

        private void LoadSearch()
        {
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["range"] = questionStatus.SelectedValue;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            Session[pageCode] = searchDic;
            BindData();
        }

        public void BindData()
        {

            // The page comes from the query string, not from searchDic["page"], unless IsSearch
            // forces page 1.
            int pageIndex = IsSearch == true ? 1 : StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量

            Dictionary<string, string> whereData = new Dictionary<string, string> { };
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                whereData.Add("key", searchDic["key"]);
            }
            // A range that converts to below 0, such as -1, adds no filter; 0 or more is passed
            // on.
            if (StringExt.ToInt(searchDic["range"]) > -1)
            {
                whereData.Add("range", searchDic["range"]);
            }

            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime s;
                // If the text isn't a date, TryParse leaves s at DateTime.MinValue and that value
                // is still added as the filter.
                DateTime.TryParse(searchDic["star"], out s);

                whereData.Add("star", s.ToString());
            }

            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime s;
                DateTime.TryParse(searchDic["end"], out s);
                // One day is added, moving the bound to midnight after the chosen day, so the
                // whole end day can stay inside the range.
                whereData.Add("end", s.AddDays(1).ToString());
            }
            
            // Stored again so the dictionary in Session matches what was just bound.
            Session[pageCode] = searchDic;
            Page<PushOrderRecordLog> dataList = new PushOrderRecordLogService().Page(pageIndex, pageSize, whereData, "order by createTime desc");
            rptList.DataSource = dataList.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            string pageUrl = Utils.CombUrlTxt("pushorderRecord_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, dataList.TotalItems, pageUrl, 8);

        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            IsSearch = true;
            LoadSearch();
        }
        #region 私有方法

        /// <summary>
        /// 读取分页数量
        /// </summary>
        /// <param name="_default_size"></param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                // A missing, non-numeric or non-positive cookie falls back to the caller's default
                // of 10.
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        #endregion

        /// <summary>
        /// 获取问题类型
        /// </summary>
        /// <returns></returns>
        public string GetQuestionType(object id)
        {
            // Looks up the category by the id converted to a Guid and returns its name.
            return new QuestionCategoryService().GetModelById(StringExt.ToGuid(id.ToString())).name;
        }

        /// <summary>
        /// 获取问题状态
        /// </summary>
        /// <returns></returns>
        public string GetQuestionStatus(int type)
        {
            string statuText = "";
            // 0, 1 and 2 have labels; any other value gives an empty string.
            switch (type)
            {
                case 0:
                    statuText = "待解决";
                    break;
                case 1:
                    statuText = "已解决";
                    break;
                case 2:
                    statuText = "其他";
                    break;
            }
            return statuText;
        }

        /// <summary>
        /// 设置分页数量
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                // Only a positive number is stored in the cookie GetPageSize reads; the redirect
                // carries no page value, so the saved search reloads at page 1.
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("pushorderRecord_list.aspx");
        }
    }
}
