/*
 * Shows worker type dictionary entries newest first by insertTime, with paging. The page index
 * comes from the query string and the row count from a cookie. Page_Load binds only on the first
 * request. BindData reads the size through GetPageSize, queries the service with no filter, and
 * renders the repeater and the pager links. Editing the row-count box saves a positive size to the
 * cookie and redirects, so the list rebinds with it.
 */
using RENVENIX.Common;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Common.Member;

namespace RENVENIX.Web.admin.other
{
    public class workertype_list : ManagePage
    {
        protected HtmlForm form1;
        protected Repeater rptList;
        protected TextBox txtPageNum;
        protected HtmlGenericControl PageContent;

       public string pageCode = "workertype_list";
       /// <summary>
       /// Nothing in this page adds to this dictionary; BindData only stores it in Session under
       /// pageCode.
       /// </summary>
       public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }


        #region 加载数据====================
        public void BindData()
        {
            // With no page query value, 1 is passed to ToInt as the fallback; the pager links
            // built below return this value on each click.
            int PageIndex = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int PageSize = this.GetPageSize(10);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            this.Session[pageCode] = searchDic;
            Page<WorkerTypeDictionary> list = new WorkerTypeDictionaryService().Page(PageIndex, PageSize, dic, "ORDER BY insertTime DESC");
            rptList.DataSource = list.Items;
            rptList.DataBind();
            // The box is refilled with the size actually used, so an invalid cookie shows the
            // default here.
            this.txtPageNum.Text = PageSize.ToString();
            string para = Utils.CombUrlTxt("workertype_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(PageSize, PageIndex, list.TotalItems, para, 8);
        }
        #endregion
        #region 获取列表页显示行数=============
        /// <summary>
        /// The cookie value wins only when it parses to a positive int; a missing cookie, "x" or
        /// "-1" gives the default, 10 from BindData.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            object obj = Utils.GetCookie(pageCode, "RENVENIXPage");
            if (int.TryParse(obj != null ? obj.ToString() : null, out _pagesize))
            {
                if (_pagesize > 0)
                    _default_size = _pagesize;
            }
            return _default_size;
        }
        #endregion

        
        /// <summary>
        /// Text such as "30" is saved to the cookie, and "0" or non-numeric text is ignored. The
        /// redirect to the bare URL always follows, so the list reopens at page 1.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("workertype_list.aspx");
        }

        
    }
}
