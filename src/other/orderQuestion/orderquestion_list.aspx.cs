/*
 * Lists question records for admins, filtered by keyword, category, status and an insert-date
 * range, newest first. DropBind fills the category list before InitSearch runs, so a saved
 * category can be selected again. The search is kept in Session under pageCode: the first visit
 * builds it from the controls, and later GET visits restore it and take only a new page number
 * from the query. BindData turns the saved strings into the service's filter dictionary and saves
 * the search again. The page size comes from a cookie written by the size box.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Data;

namespace RENVENIX.Web.admin.other.orderQuestion
{
    public partial class orderquestion_list : ManagePage
    {
        public List<QuestionRecordLog> QuestionRecordLogList = new List<QuestionRecordLog>();
        /// <summary>
        /// Used both as the Session key and as the page-size cookie name.
        /// </summary>
        public string pageCode = "orderquestion_list.aspx";

        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DropBind();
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
                string str = DTRequest.GetString("page");
                if (!String.IsNullOrEmpty(str))
                {
                    searchDic["page"] = str;
                }
                this.txtKey.Text = searchDic["key"];
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                if (searchDic.ContainsKey("questionType"))
                {
                    // A saved category missing from the list makes FindByValue return null and
                    // IndexOf return -1, which leaves no item selected instead of failing.
                    this.questionType.SelectedIndex = this.questionType.Items.IndexOf(this.questionType.Items.FindByValue(searchDic["questionType"]));
                }
                this.questionStatus.SelectedValue = this.searchDic["status"];
                BindData();
            }
        }

        private void DropBind()
        {
            //问题类型
            List<QuestionCategory> questionCategorycollection = new QuestionCategoryService().GetList().ToList();
            // The placeholder entry uses Guid.Empty, which BindData treats as no category filter.
            questionCategorycollection.Insert(0, new QuestionCategory() { id = Guid.Empty, name = "问题类型" });
            questionType.DataSource = questionCategorycollection;
            questionType.DataTextField = "name";
            questionType.DataValueField = "id";
            questionType.DataBind();
        }
        private void LoadSearch()
        {
            // The keyword is stored untrimmed, so surrounding spaces reach the filter.
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["questionType"] = this.questionType.SelectedValue;
            searchDic["status"] = this.questionStatus.SelectedValue;
            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;
            Session[pageCode] = searchDic;
            BindData();
        }

        public void BindData()
        {
            int _page_index = StringExt.ToInt(searchDic["page"], 1);
            int _page_size = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();

            if (!String.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("key", searchDic["key"]);
            }

            // Only a status that converts to 0 or more becomes a filter, so a -1 choice shows
            // every status.
            if (StringExt.ToInt(searchDic["status"]) > -1)
            {
                dic.Add("status", searchDic["status"]);
            }

            if (searchDic.ContainsKey("questionType") && !searchDic["questionType"].Equals(Guid.Empty.ToString()) && !searchDic["questionType"].Equals(""))
            {
                dic.Add("category", searchDic["questionType"]);
            }
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime date;
                // Text that does not parse leaves date at DateTime.MinValue, which is still added
                // as the bound.
                DateTime.TryParse(searchDic["star"], out date);
                dic.Add("star", date.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime date;
                DateTime.TryParse(searchDic["end"], out date);
                // The end bound moves to midnight after the chosen day, so an end of day D with no
                // time includes records from all of D.
                dic.Add("end", date.AddDays(1).ToString());
            }

            // Saving again keeps a page number taken from the query, so a later visit reopens the
            // same page.
            Session[pageCode] = searchDic;
            var list = new QuestionRecordLogService().GetQuestionRecordLogList(_page_index, _page_size, dic, "order by insertTime desc");

            this.rptList.DataSource = list.Items;
            this.rptList.DataBind();
            //绑定页码
            this.txtPageNum.Text = _page_size.ToString();
            string _url = Utils.CombUrlTxt("orderquestion_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(_page_size, _page_index, list.TotalItems, _url, 8);

        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        private int GetPageSize(int _default_size)
        {
            // Missing, non-numeric, zero or negative cookie values fall back to the default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out int _cookie_size))
            {
                if (_cookie_size > 0)
                    return _cookie_size;
            }
            return _default_size;
        }

        public string GetQuestionType(object id)
        {
            // Runs one category lookup per call; a missing category yields null.
            return new QuestionCategoryService().GetModelById(StringExt.ToGuid(id.ToString()))?.name;
        }
        public string GetQuestionStatus(int type)
        {
            string status = "";
            // Codes other than 0, 1 and 2 give an empty string.
            switch (type)
            {
                case 0:
                    status = "待解决";
                    break;
                case 1:
                    status = "已解决";
                    break;
                case 2:
                    status = "其他";
                    break;
            }
            return status;
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(txtPageNum.Text.Trim(), out int _pagesize))
            {
                if (_pagesize > 0)
                {
                    // Only a positive size is written; the redirect reloads the list either way,
                    // keeping the saved filters.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }

            }
            Response.Redirect("orderquestion_list.aspx");
        }
    }
}
