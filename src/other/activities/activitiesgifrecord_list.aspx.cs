/*
 * Lists all gift package settings, newest createTime first, one page at a time, with the page size
 * read from a cookie under this page's code. BindData passes an empty search dictionary, so no
 * condition is sent to the service. For each row, GetCollAborateName looks up a name through
 * ActivityCollaborateSettingService and GetCountById a count from the use record log.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other.activities
{
    /// <summary>
    /// activitiesgifrecord_list 的摘要说明
    /// </summary>
    public partial class activitiesgifrecord_list : ManagePage
    {
        public string pageCode = "activitiesgifrecord_list"; // 每页分页标记
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();// 查询条件

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs on the first load only; a change in the page size box redirects instead
            // of binding during the postback.
            if (!IsPostBack)
            {
                if (!IsPostBack)
                {
                    BindData();
                }
            }
        }

        /// <summary>
        /// 加载优惠活动信息列表
        /// </summary>
        public void BindData()
        {
            int page =  StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量
            // Left empty, so the service receives no search conditions.
            Dictionary<string, string> searchKeyValue = new Dictionary<string, string>();
            Session[pageCode] = searchDic;
        
            var result = new ActivityGiftPackageSettingService().Page(page, pageSize, searchKeyValue, "ORDER BY createTime DESC");
            rptList.DataSource = result.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            string pageUrl = Utils.CombUrlTxt("activitiesgifrecord_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, result.TotalItems, pageUrl, 8);
        }
        /// <summary>
        /// 根据ID获取合作平台名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetCollAborateName(object id)
        {
            // The id is parsed with Guid.Parse, so a value that is not a Guid throws
            // FormatException; a setting that is not found gives null.
            return new ActivityCollaborateSettingService().GetNameById(System.Guid.Parse(id?.ToString()))?.name;
        }
        /// <summary>
        /// 根据ID获取用户使用次数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetCountById(object id)
        {
            // A null id throws NullReferenceException here, and a string that is not a Guid throws
            // FormatException.
            return new ActivityGiftPackageRecordLogService().GetCountById(System.Guid.Parse(id.ToString()));
        }
        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            // Cookie values that are missing, non-numeric or not above zero fall back to
            // _default_size.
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
            if (int.TryParse(txtPageNum.Text.Trim(), out pagesize))
            {
                if (pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                }
            }
            // The redirect turns the change into a fresh request, so Page_Load binds again with
            // the new size and no page parameter.
            Response.Redirect("activitiesgifrecord_list.aspx");
        }
    }
}
