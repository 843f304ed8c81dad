/*
 * An admin list of prize-draw records, newest first, paged with a page size kept in a cookie under
 * pageCode. The page number comes straight from the query string, so there is no filter to
 * restore. Its public helpers turn a record's ids and flags into display text: prize wording, user
 * name, handled status and a CSS class.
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
    public partial class activitysweepsstakesrecord_list : ManagePage
    {
        public string pageCode = "activitysweepsstakesrecord_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// Binds only on the first GET. A page-size change redirects back here as a new GET.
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

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            //页码
            int pageIndex = StringExt.ToInt(DTRequest.GetString("page"), 1);
            int pageSize = GetPageSize(10); //每页数量

            //查询条件
            Dictionary<string, string> term = new Dictionary<string, string>();
            // Session receives the still-empty searchDic. The term dictionary built above is not
            // passed to the service.
            Session[pageCode] = searchDic;

            // No filter is passed, so every record is paged, newest first.
            Page<ActivitySweepstakesRecordLog> pagelist = new ActivitySweepstakesRecordLogService().Page(pageIndex, pageSize, "ORDER BY createTime DESC");

            //绑定列表
            rptList.DataSource = pagelist.Items;
            rptList.DataBind();

            this.txtPageNum.Text = pageSize.ToString();

            //绑定页码
            string pageUrl = Utils.CombUrlTxt("activitysweepsstakesrecord_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, pagelist.TotalItems, pageUrl, 8);
        }

        /// <summary>
        /// Describes the prize of one record (id: the won item's own id, so it is found in one list only):
        /// a full-reduction or discount coupon, else cash, else goods.
        /// </summary>
        public string GetContentById(object id)
        {
            // All four prize lists are fetched even though only one branch is used.
            string context = string.Empty;
            //获取满减信息
            var list = new ActivitySweepstakesManJianSettingService().GetListByMyId(id.ToGuid());

            //获取折扣券信息
            var listdiscunt = new ActivitySweepstakesDiscuntSettingService().GetListByMyId(id.ToGuid());

            //获取金额信息
            var listamount = new ActivitySweepstakesAmountSettingService().GetListByMyId(id.ToGuid());
            var listmaterial = new ActivitySweepstakesMaterialSettingService().GetListByMyId(id.ToGuid());
            // Coupons take precedence over cash and goods. Each entry ends with a comma:
            // totalAmount 100 and discountAmount 20 give "满100减20优惠券,", and discount 8.5 gives
            // "8.5折优惠券,".
            if (list.Count != 0 || listdiscunt.Count != 0)
            {
                foreach (var item in list)
                {

                    context += "满" + item.totalAmount.ToString() + "减" + item.discountAmount.ToString() + "优惠券,";

                }

                foreach (var item in listdiscunt)
                {

                    context += item.discount.ToString() + "折优惠券,";

                }
            }

            else if (listamount.Count != 0)
            {
                foreach (var item in listamount)
                {

                    context += item.amount.ToString() + "元红包,";

                }
            }
            else if (listmaterial.Count != 0)
            {
                foreach (var item in listmaterial)
                {

                    context += item.name + ",";

                }
            }
            else
            {
                // No matching prize in any list yields an empty string.
                context = "";
            }
            return context;
        }

        public string GetUserNameById(object id)
        {
            // A null id passes null to GetById. When no user is found, null is returned.
            var model = new UserBusinessService().GetById(id?.ToString());

            return model?.name;
        }

        public string GetDealStatus(object id)
        {
            string value = string.Empty;
            // Only the text "False" means unhandled; "True" or any other value counts as handled.
            // A null id throws here.
            if (id.ToString() == "False")
            {
                value = "0";
            }
            else
            {
                value = "1";
            }
            string name = string.Empty;

            switch (value)
            {
                case "0":
                    name = "未处理";
                    break;
                case "1":
                    name = "已处理";
                    break;
            }

            return name;
        }
        /// <summary>
        /// 设置处理状态的样式
        /// </summary>
        public string GetClassName(object id)
        {
            string value = string.Empty;
            // Same mapping as GetDealStatus: handled rows get "disable" and unhandled rows get
            // "success".
            if (id.ToString() == "False")
            {
                value = "0";
            }
            else
            {
                value = "1";
            }
            switch (value)
            {
                case "1":
                    return "disable";
                default:
                    return "success";
            }
        }


        //Cookie记录每页数量
        private int GetPageSize(int _default_size)
        {
            // The cookie is used when it holds a positive integer; otherwise the caller's default
            // applies.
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
            // Invalid or non-positive input keeps the old cookie; the page still reloads.
            if (int.TryParse(txtPageNum.Text.Trim(), out int _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            Response.Redirect("activitysweepsstakesrecord_list.aspx");
        }

    }
}
