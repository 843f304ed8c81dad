/*
 * Shows a paged list of gift-package settings, newest created first, and lets the admin change how
 * many rows a page holds. On the first request Page_Load calls BindData. BindData takes the page
 * number from the request and the page size from a cookie, fills the repeater and writes the pager
 * links. GetCollAborateName and GetGifContentById each take an id and run their own service
 * lookups to return display text. txtPageNum_TextChanged saves a new page size in the cookie and
 * redirects, and the next plain request binds with that size.
 */
using System;
using System.Collections.Generic;
using System.Web;
using RENVENIX.Common;

namespace RENVENIX.Web.admin.other.activities
{
    public partial class activitiesgifsetting_list : ManagePage
    {
        public string pageCode = "activitiesgifsetting_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!IsPostBack)
                {
                    BindData();
                }
            }
        }

        public void BindData()
        {
            // ToInt is given 1 as its fallback, so a missing or non-numeric page value opens the
            // first page.
            int page = DTRequest.GetString("page").ToInt(1);
            int pageSize = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            Session[pageCode] = searchDic;

            var result = new RENVENIX.Content.Service.ActivityGiftPackageSettingService().Page(page, pageSize, dic, "ORDER BY createTime DESC");
            rptList.DataSource = result.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();

            // The page slot of the link is filled with the "__id__" token, giving a link template
            // that OutPageList receives along with the total item count.
            string url = Utils.CombUrlTxt("activitiesgifsetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, result.TotalItems, url, 8);
        }

        public string GetCollAborateName(object id)
        {
            // The id must be Guid text, because Guid.Parse throws on null or malformed input;
            // model.name is read without a null check, so the lookup must find a row.
            var model = new RENVENIX.Content.Service.ActivityCollaborateSettingService().GetNameById(Guid.Parse(id?.ToString()));

            return model.name;
        }

        public string GetGifContentById(object id)
        {
            string str = string.Empty;

            var manjianModel = new RENVENIX.Content.Service.ActivityManJianSettingService().GetModelByAcitvitiesGifPackageId(new Guid(id.ToString()));
            var discountModel = new RENVENIX.Content.Service.ActivityDiscuntSettingService().GetModelByAcitvitiesGifPackageId(new Guid(id.ToString()));

            // The two lookups give four cases: discount only, full-reduction only, both joined
            // with a comma, or neither, which returns an empty string.
            if (manjianModel == null && discountModel != null)
            {
                str = "打折券";
            }
            else if (manjianModel != null && discountModel == null)
            {
                str = "满减券";
            }
            else if (manjianModel != null && discountModel != null)
            {
                str = "满减券，打折券";
            }
            else
            {
                str = "";
            }
            return str;
        }

        private int GetPageSize(int _default_size)
        {
            int pagesize;
            // A missing cookie, non-numeric text, or a value of zero or below all fall through to
            // the default, so a cookie of "0" gives BindData a size of 10.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
            {
                if (pagesize > 0)
                    return pagesize;
            }
            return _default_size;
        }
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
            // The redirect goes to the bare page without a page value, so the list reopens on page
            // 1 with the new size.
            Response.Redirect("activitiesgifsetting_list.aspx");
        }
    }
}
