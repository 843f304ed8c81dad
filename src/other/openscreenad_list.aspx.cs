/*
 * Lists ad settings one page at a time for an admin, after a view-permission check. BindData reads
 * the page number from the query string and the page size from a cookie kept for this page. It
 * fetches that page through AdSettingsService with an empty filter dictionary, binds it to the
 * repeater and renders the pager links. Changing the page-size box saves the new size in the
 * cookie and redirects, so the next GET rebinds with that size.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Content.Model;
using RENVENIX.Repository;
using RENVENIX.Content.Service;
using RENVENIX.Common;

namespace RENVENIX.Web.admin.other
{
    public partial class openscreenad_list : ManagePage
    {
        /// <summary>
        /// Serves both as the key for the permission check and as the cookie name that stores the
        /// page size.
        /// </summary>
        public string pageCode = "openscreenad_list";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, and before any data is bound.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                BindData();
            }
        }
        public void BindData()
        {
            // A missing or non-numeric "page" value uses 1, the fallback passed to ToInt.
            int pageIndex = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10);
            Dictionary<string, string> dic=new Dictionary<string, string>();
            var AdSetting = new AdSettingsService().Page(pageIndex, pageSize, dic, "");
            rptList.DataSource = AdSetting.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            // Builds the pager URL template with page=__id__, which OutPageList turns into the
            // page links.
            string pageUrl = Utils.CombUrlTxt("openscreenad_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, AdSetting.TotalItems, pageUrl, 8);
        }
        /// <summary>
        /// Maps the stored type to a display label: 1 gives the rich-text label, while 2 and every
        /// other value give the H5 page label.
        /// </summary>
        public string GetAdSettingType(object type)
        {
            string actionType = string.Empty;
            switch (StringExt.ToInt(type.ToString()))
            {
                case 1:
                    actionType = "富文本信息";
                    break;
                case 2:
                    actionType = "H5页面";
                    break;
                default:
                    actionType = "H5页面";
                    break;
            }
            return actionType;
        }
        /// <summary>
        /// Input that is non-numeric or not positive leaves the cookie unchanged. The redirect
        /// still happens and drops the page query, so the list restarts at page 1.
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

            Response.Redirect("openscreenad_list.aspx");
        }

        /// <summary>
        /// A cookie that is missing, non-numeric, zero or negative yields _default_size, which
        /// BindData passes as 10.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _cookie_size;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookie_size))
            {
                if (_cookie_size > 0)
                {
                    return _cookie_size;
                }
            }
            return _default_size;
        }
    }
}
