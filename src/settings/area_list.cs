/*
 * Admin list page for areas with keyword search, paging and batch delete. Page_Load checks view
 * permission and binds only on the first request; the search button rebinds on postback. BindData
 * takes the page index from the query string, the page size from a cookie and the keyword from the
 * textbox or the query string. It queries one page of areas, fills the repeater and renders pager
 * links that carry the keyword. Changing the page-size textbox saves a cookie that later
 * GetPageSize calls read back.
 */
using RENVENIX.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using static RENVENIX.Common.DTEnums;
using System.Runtime.Caching;
using static RENVENIX.Common.DTEnum;
using Newtonsoft.Json;
using RENVENIX.Content.Model.Transfer;
using RENVENIX.Repository;
using static RENVENIX.Content.Service.AppService;

namespace RENVENIX.Web.admin.settings
{
    public partial class area_list : ManagePage
    {
        /// <summary>
        /// Used as the permission key, the Session key for the search state and the name of the
        /// page-size cookie.
        /// </summary>
        public string pageCode = "area_list";
        /// <summary>
        /// Holds the current search keyword under "key" and is saved to Session on every bind.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>() { };

        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, ActionEnum.View.ToString());
            // Postbacks rebuild the repeater from view state, so rebinding here would replace rows
            // the delete handler reads.
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // Falls back to page 1 when "page" is missing or not a number.
            int pageIndex = RENVENIX.Common.StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量
            Dictionary<string, string> dic = new Dictionary<string, string>() { };
            // On a postback the textbox supplies the keyword; on a GET from a pager link the query
            // string does, and it is copied back into the textbox below.
            searchDic["key"] = Page.IsPostBack ? txtKey.Text : DTRequest.GetString("key");
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                txtKey.Text = searchDic["key"];
                // Only a non-empty keyword adds the "name" filter; an empty dictionary pages over
                // every area.
                dic.Add("name", searchDic["key"]);
            }
            Session[pageCode] = searchDic;
            Page<RENVENIX.Content.Model.Area> result = RENVENIX.Content.Service.AppService.AreaService.Page(pageIndex, pageSize, dic, "");
            rptList.DataSource = result.Items;
            rptList.DataBind();

            //绑定页码
            txtPageNum.Text = pageSize.ToString();
            // "__id__" is the placeholder for the page number in each link; the keyword is
            // URL-encoded so paging keeps the filter.
            string pageUrl = Utils.CombUrlTxt("area_list.aspx", "key={0}&page={1}", Server.UrlEncode(searchDic["key"]), "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, result.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// Only values whose string form is "1" get the first label; "0" or any other value gets
        /// the second. The argument must be non-null because ToString is called on it.
        /// </summary>
        public string GetAreaStatusName(object type)
        {
            switch (type.ToString())
            {
                case "1":
                    return "启用";
                default:
                    return "禁用";
            }
        }

        //批量删除
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, ActionEnum.Delete.ToString());
            // Each repeater item must contain the hidId hidden field and the chkId checkbox, or
            // the casts fail.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    // Settings are deleted by the area's cityId before the area itself is removed,
                    // while the record can still be looked up. If no area matches, null is passed
                    // on.
                    new AreaSettingsService().DeleteAreaSetttingsByAreaId(new RENVENIX.Content.Service.AreaService().GetModel(id.ToGuid())?.cityId.ToString());
                    RENVENIX.Content.Service.AppService.AreaService.Remove(id);
                    //写入日志
                    AddAdminLog(ActionEnum.Delete.ToString(), "删除地区"); //记录日志
                }
            }
            // Shown after the loop even when no row was checked.
            JscriptMsg("删除数据成功！", "area_list.aspx");
        }

        //设置分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            // Non-numeric, zero or negative input leaves the cookie unchanged.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect drops the query string, so the list reloads at page 1 with no keyword.
            Response.Redirect("area_list.aspx");
        }

        //获取每页数量
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A missing, non-numeric or non-positive cookie value falls back to the default; for
            // example, "0" gives 10.
            if (int.TryParse(Utils.GetCookie(this.pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindData();
        }
    }
}
