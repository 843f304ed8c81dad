/*
 * Lists the use records of one gift package, whose id comes from the "id" query string, newest
 * createTime first, with the page size read from a cookie. Page_Load sets query before binding,
 * and binding runs on the first load only. Two lookup methods turn a row's user id into a name and
 * a phone number.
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
    /// activitiesgifrecord_edit 的摘要说明
    /// </summary>
    public partial class activitiesgifrecord_edit : ManagePage
    {
        public string pageCode = "activitiesgifrecord_edit"; // 每页分页标记
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();// 查询条件
        public Guid query;

        protected void Page_Load(object sender, EventArgs e)
        {
            query = StringExt.ToGuid(DTRequest.GetQueryString("id"));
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
            int page = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量
            Session[pageCode] = searchDic;
            // query is passed to the service as the filter, so the paged records are limited by
            // that package id.
            var result = new ActivityGiftPackageRecordLogService().Page(page, pageSize, query, "ORDER BY createTime DESC");
            rptList.DataSource = result.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            // The pager link keeps the package id, so moving between pages stays on the same
            // package.
            string pageUrl = Utils.CombUrlTxt("activitiesgifrecord_edit.aspx?id=" + query, "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, result.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// 根据用户ID获取用户名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetUserNameById(object id)
        {
            // Each call does its own user lookup, so a row showing both name and phone fetches the
            // user twice; a user that is not found gives null.
            return new UserBusinessService().GetById(id?.ToString())?.name;
        }
        /// <summary>
        /// 根据用户ID获取用户电话
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetUserTelById(object id)
        {
            return new UserBusinessService().GetById(id?.ToString())?.tel;
        }

        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            // A missing, non-numeric or non-positive cookie value falls back to _default_size,
            // which BindData passes as 10.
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
            // Only a positive whole number is written to the cookie; either way the page then
            // reloads with the id and no page parameter.
            if (int.TryParse(txtPageNum.Text.Trim(), out pagesize))
            {
                if (pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("activitiesgifrecord_edit.aspx?id=" + query);
        }
    }
}
