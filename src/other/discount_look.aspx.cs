/*
 * Shows one discount and a paged list of its user discount records. Page_Load runs on every
 * request: it reads the discount id and page number from the query string and the page size from a
 * cookie kept for this page. Changing the page-size box stores the new size in that cookie and
 * redirects back with the same id, so the next load uses it.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class discount_look : ManagePage
    {
        public Discount discount = new Discount();
        public string pageCode = "discount_look";
        public List<UserDiscount> userDiscountList = new List<UserDiscount>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The same id string also filters the user discount records and is carried into every
            // pager link.
            string id = DTRequest.GetString("id");
            discount = new DiscountService().GetModel(id);
            int page = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10);

            Page<UserDiscount> userDiscountPage = new UserDiscountService().DiscoutnList(page, pageSize, StringExt.ToGuid(id));
            userDiscountList = userDiscountPage.Items;
            txtPageNum.Text = pageSize.ToString();
            // The __id__ placeholder fills page={0} and the id fills id={1}, so OutPageList can
            // put each page number in place of __id__.
            string urlReplace = Utils.CombUrlTxt("discount_look.aspx", "page={0}&id={1}", "__id__", id);
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, userDiscountPage.TotalItems, urlReplace, 8);
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int Page = 0;
            // Only a positive integer is saved; text such as 0, -5 or abc leaves the cookie
            // unchanged, but the redirect still happens.
            if (int.TryParse(txtPageNum.Text.Trim(), out Page))
            {
                if (Page > 0)
                    Utils.WriteCookie(pageCode, "RENVENIXPage", Page.ToString(), 14400);
            }
            Response.Redirect(Utils.CombUrlTxt("discount_look.aspx", "id={0}", DTRequest.GetString("id")));
        }

        /// <summary>
        /// Returns the cookie value when it parses as a positive integer, otherwise the given
        /// default; a cookie of 20 gives 20 and a missing cookie gives the 10 passed by Page_Load.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int Page = 0;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out Page))
            {
                if (Page > 0)
                    return Page;
            }
            return _default_size;
        }
    }
}
