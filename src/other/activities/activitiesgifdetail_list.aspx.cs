/*
 * Shows two paged lists for the gift package whose id arrives in the query string: its
 * ActivityManJianSetting rows in rptList and its ActivityDiscuntSetting rows in rptList1, newest
 * updateTime first in each. Page_Load sets query on every request but binds only on the first
 * load, so BindData always sees the id. Each list takes its page number from its own query
 * parameter, "page" or "page1", and both share one page size read from a cookie. Either page size
 * box writes that cookie and redirects back with the id, and then both lists rebind.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.activities
{
    /// <summary>
    /// activitiesgifdetail_list 的摘要说明
    /// </summary>
    public partial class activitiesgifdetail_list : ManagePage
    {
        public string pageCode = "activitiesgifdetail_list"; // 每页分页标记
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();// 查询条件

        /// <summary>
        /// Package id from the "id" query parameter; it filters both lists and is carried in every
        /// pager and redirect URL.
        /// </summary>
        public Guid query;
        protected void Page_Load(object sender, EventArgs e)
        {
            query =StringExt.ToGuid(DTRequest.GetQueryString("id"));
            if (!IsPostBack)
            {
                if (!IsPostBack)
                {
                    BindData();
                }
            }
        }

        /// <summary>
        /// 加载优惠活动列表
        /// </summary>
        public void BindData()
        {
            int page =  StringExt.ToInt(DTRequest.GetString("page"), 1);
            // The second list pages on "page1", separately from "page", so the two lists can show
            // different page numbers.
            int page1 = StringExt.ToInt(DTRequest.GetString("page1"), 1);
            int pageSize = GetPageSize(10); //每页数量
            Session[pageCode] = searchDic;



            RENVENIX.Repository.Page<ActivityManJianSetting> manlist = new ActivityManJianSettingService().Page(page,pageSize,query,"ORDER BY updateTime DESC");
            rptList.DataSource = manlist.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            // The pager link carries the "id" and its own list's page only, so moving through either
            // list loses the other list's page.
            string pageUrl = Utils.CombUrlTxt("activitiesgifdetail_list.aspx?id=" + query, "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, manlist.TotalItems, pageUrl, 8);

            // Uses the same pageSize as the first list, so TextBox1 always shows the same number
            // as txtPageNum.
            RENVENIX.Repository.Page<ActivityDiscuntSetting> discountlist = new ActivityDiscuntSettingService().Page(page1,pageSize,query,"ORDER BY updateTime DESC");
            rptList1.DataSource = discountlist.Items;
            rptList1.DataBind();
            TextBox1.Text = pageSize.ToString();
            string pageUrl1 = Utils.CombUrlTxt("activitiesgifdetail_list.aspx?id=" + query, "page1={0}", "__id__");
            PageContent1.InnerHtml = Utils.OutPageList(pageSize, page1, discountlist.TotalItems, pageUrl1, 8);
        }
        /// <summary>
        /// 根据车型ID获取车型名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetCarNameById(object id)
        {
            // Turns a car type id bound from a row into its name; a row with no matching car type
            // gives null, and a null or non-Guid id makes Guid.Parse throw.
            return new CarTypeDictionaryService().GetModelById(System.Guid.Parse(id?.ToString()))?.name;
        }

        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            // The cookie is read with this page's code; a missing, non-numeric or non-positive
            // value falls back to _default_size, so with 10 passed in "abc" or "0" gives 10 and
            // "25" gives 25.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
            {
                if (pagesize > 0)
                {
                    return pagesize;
                }
            }
            return _default_size;
        }
        /// <summary>
        /// 修改文本框Text事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pagesize;
            // Only a positive whole number is written; anything else leaves the cookie as it was.
            if (int.TryParse(txtPageNum.Text.Trim(), out pagesize))
            {
                if (pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                }
            }
            // The redirect URL carries only the id, so neither page parameter survives the reload.
            Response.Redirect("activitiesgifdetail_list.aspx?id=" + query);
        }
        /// <summary>
        /// Page size box of the discount list; it writes the same cookie as txtPageNum, so changing
        /// either one resizes both lists.
        /// </summary>
        protected void TextBox1_TextChanged(object sender, EventArgs e)
        {
            int pagesize;
            if (int.TryParse(TextBox1.Text.Trim(), out pagesize))
            {
                if (pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("activitiesgifdetail_list.aspx?id=" + query);
        }
    }
}
