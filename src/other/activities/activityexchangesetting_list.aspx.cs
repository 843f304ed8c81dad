/*
 * Lists exchange settings one page at a time, newest created first, with the page size kept in a
 * cookie. BindData reads the page number, passes a filter dictionary to the service, fills the
 * repeater and writes the pager links. txtPageNum_TextChanged saves a new size and reloads the
 * page. GetGifContentById labels a setting by the kinds of reward rows it has.
 */
using System;
using System.Collections.Generic;
using System.Web;
using RENVENIX.Common;
using RENVENIX.Repository;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;

namespace RENVENIX.Web.admin.other.activities
{
    public partial class activityexchangesetting_list : ManagePage
    {
        /// <summary>
        /// 查询条件
        /// </summary>
        public string pageCode = "activityexchangesetting_list";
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
            // ToInt is given 1 as its fallback, so a missing or bad page value shows the first
            // page.
            int page = DTRequest.GetString("page").ToInt(1);
            int pageSize = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            Session[pageCode] = searchDic;

            // The filter dictionary passed here is always empty, so the list shows every setting.
            var result = new ActivityExchangeSettingService().Page(page, pageSize, dic, "ORDER BY createTime DESC");
            rptList.DataSource = result.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();

            string url = Utils.CombUrlTxt("activityexchangesetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, result.TotalItems, url, 8);
        }

        /// <summary>
        /// The checks run in a fixed order. Full-reduction or discount rows, either or both, make a
        /// coupon; otherwise cash is checked, then goods, and an empty string means none were found.
        /// </summary>
        public string GetGifContentById(object id)
        {
            string str= string.Empty;

            // All four lookups run before any test, so each labelled row costs four queries. The
            // id must be Guid text, because new Guid throws on anything else.
            var manjianModel = new ActivityExchangeManJianSettingService().GetListById(new Guid(id.ToString()));
            var discountModel = new ActivityExchangeDiscuntSettingService().GetListById(new Guid(id.ToString()));
            var amoutModel= new ActivityExchangeAmountSettingService().GetListById(new Guid(id.ToString()));
            var goodsModel= new ActivityExchangeMaterialSettingService().GetListById(new Guid(id.ToString()));
            // A setting with only material rows reaches the third branch, but one full-reduction
            // row anywhere makes the whole setting a coupon.
            if (manjianModel.Count !=0 ||  discountModel.Count!=0)
            {
                str = "优惠券";
            }
            else if (amoutModel.Count!=0)
            {
                str = "现金券";
            }
            else if (goodsModel.Count!=0)
            {
                str = "实物";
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
            // Non-positive or unparsable cookie values return the default size.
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
            // The redirect has no page value, so the list starts again at page 1.
            Response.Redirect("activityexchangesetting_list.aspx");
        }
    }
}
