/*
 * An admin list of prize-draw configurations, newest first, paged with a page size kept in a
 * cookie under pageCode. GetGifContentById labels each configuration by the kind of prize rows it
 * has, checking coupons, then cash, then goods.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.activities
{
    public partial class activitysweepsstakessettings_list : ManagePage
    {
        public string pageCode = "activitysweepsstakessettings_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Binds only on the first GET. A page-size change redirects back here.
        /// </summary>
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
            //页码
            int pageIndex = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量

            //查询条件
            Dictionary<string, string> term = new Dictionary<string, string>();
            // Session receives the still-empty searchDic, and term stays empty, so every
            // configuration is listed.
            Session[pageCode] = searchDic;

            Page<ActivitySweepstakesSettings> pagelist = new ActivitySweepstakesSettingsService().Page(pageIndex, pageSize, term, "ORDER BY createTime DESC");
            //绑定列表
            rptList.DataSource = pagelist.Items;
            rptList.DataBind();

            this.txtPageNum.Text = pageSize.ToString();

            //绑定页码
            string pageUrl = Utils.CombUrlTxt("activitysweepsstakessettings_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, pagelist.TotalItems, pageUrl, 8);
        }

        public string GetGifContentById(object id)
        {
            string context = string.Empty;
            var ManJianSetting = new ActivitySweepstakesManJianSettingService().GetListById(id.ToGuid());
            var DiscuntSetting = new ActivitySweepstakesDiscuntSettingService().GetListById(id.ToGuid());
            var AmountSetting = new ActivitySweepstakesAmountSettingService().GetListById(id.ToGuid());
            var MaterialSetting = new ActivitySweepstakesMaterialSettingService().GetListById(id.ToGuid());

            // The coupon label needs both full-reduction and discount rows. A configuration with
            // only one of them falls through to the cash and goods checks, and then to an empty
            // label.
            if (ManJianSetting.Count != 0 && DiscuntSetting.Count != 0)
            {
                context = "优惠券";

            }
            else if (AmountSetting.Count != 0)
            {

                context = "现金券";
            }
            else if (MaterialSetting.Count != 0)
            {

                context = "实物";
            }
            else
            {
                context = "";
            }
            return context;
        }


        //Cookie记录每页数量
        private int GetPageSize(int _default_size)
        {
            // The cookie is used when it holds a positive integer; otherwise the caller's default
            // of 10 applies.
            string cookie = Utils.GetCookie(pageCode, "RENVENIXPage");
            if (int.TryParse(cookie, out int pagesize))
            {
                if (pagesize > 0)
                {
                    return pagesize;
                }
            }
            return _default_size;
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            // Invalid or non-positive input keeps the old cookie, and the redirect reloads the
            // list either way.
            if (int.TryParse(txtPageNum.Text.Trim(), out int _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            Response.Redirect("activitysweepsstakessettings_list.aspx");
        }

    }
}
