/*
 * Lists employment orders for an admin, after ChkAdminLevel checks the Show right. On the first
 * request InitSearch binds the coupon list, then either captures the filters from the controls
 * through LoadSearch or restores the session state into the controls. Both paths call BindData,
 * which builds the query for EmployOrderService.Search and fills userRecruitList and the pager.
 * Searching resets to page 1, and changing the page-size box stores a cookie and reloads the page.
 */
using RENVENIX.Common;
using RENVENIX.Common.Log;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;

namespace RENVENIX.Web.admin.other
{
    public class userRecruit_list : ManagePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddlGet;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.DropDownList ddlCategory;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.TextBox txtStar;
        protected System.Web.UI.WebControls.TextBox txtEnd;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;

        /// <summary>
        /// Keys both the session search state and the page-size cookie.
        /// </summary>
        public string pageCode = "userRecruit_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// One page of orders, set by BindData.
        /// </summary>
        public List<EmployOrder> userRecruitList = new List<EmployOrder>();

        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Show.ToString());

            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        private void InitSearch()
        {
            // The coupon list is bound before either branch, so a restored discountId can be
            // matched.
            BindDllCategory();
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                ddlStatus.SelectedValue = searchDic["status"];
                ddlGet.SelectedValue = searchDic["employType"];
                txtKey.Text = searchDic["tel"];
                // A discountId not in the list gives IndexOf -1 and clears the selection.
                ddlCategory.SelectedIndex = ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(searchDic["discountId"]));
                if (searchDic.ContainsKey("star"))
                {
                    txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    txtEnd.Text = searchDic["end"];
                }
                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["employType"] = ddlGet.SelectedValue;
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            // Telephone and coupon id are trimmed before saving; the other values are kept as
            // entered.
            searchDic["tel"] =txtKey.Text.Trim();
            searchDic["discountId"] = ddlCategory.SelectedValue.Trim();
            Session[pageCode] = searchDic;
            BindData();
        }
        /// <summary>
        /// 绑定优惠券下拉
        /// </summary>
        private void BindDllCategory()
        {
            // The placeholder carries the same id that BindData treats as no coupon filter, so
            // choosing it searches across all coupons.
            var collection = new DiscountService().GetList();
            (collection as List<Discount>).Insert(0, new Discount { describe = "优惠券名称", id = Guid.Empty });
            ddlCategory.DataSource = collection;
            ddlCategory.DataTextField = "describe";
            ddlCategory.DataValueField = "id";
            ddlCategory.DataBind();
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            int _page = searchDic["page"].ToInt(1);
            int _size = GetPageSize(10);
            Dictionary<string, string> query = new Dictionary<string, string>();//查询条件
            // Status values 0 to 9 filter by status; 10 adds no status entry but a timeOutDate
            // entry set to the current time; -1 and other values add nothing. Example: "10" adds
            // only timeOutDate.
            if (searchDic["status"].ToInt() > -1 && searchDic["status"].ToInt() < 10)
            {
                query.Add("status", searchDic["status"]);
            }
            if (searchDic["employType"].ToInt() > -1)
            {
                query.Add("employType", searchDic["employType"]);
            }
            if (searchDic["status"].ToInt() == 10)
            {
                query.Add("timeOutDate", DateTime.Now.ToString());
            }
            if (searchDic["discountId"].ToGuid()!=Guid.Empty)
            {
                query.Add("discountId", searchDic["discountId"]);
            }
            // Telephone text that is only whitespace adds no filter.
            if (!string.IsNullOrWhiteSpace(searchDic["tel"]))
            {
                query.Add("tel", searchDic["tel"]);
            }

            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime result;
                DateTime.TryParse(searchDic["star"], out result);
                query.Add("star", result.ToString());
            }
            // End is sent as one day after the parsed value; text that fails to parse starts from
            // DateTime.MinValue.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime result;
                DateTime.TryParse(searchDic["end"], out result);
                query.Add("end", result.AddDays(1).ToString());
            }
                // The page number comes from the saved search state, so a new search shows
                // page 1.
                Page<EmployOrder> orders = new EmployOrderService().Search(_page, _size, query, "order by createTime desc");
                userRecruitList = orders.Items;
                // The box shows the page size in effect.
                txtPageNum.Text = _size.ToString();
                string url = Utils.CombUrlTxt("userRecruit_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(_size, _page, orders.TotalItems, url, 8);
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int NewPageNum;
            // A positive integer becomes the new page-size cookie; the redirect carries no page
            // parameter, so the saved page and filters are shown again.
            if (int.TryParse(txtPageNum.Text.Trim(), out NewPageNum))
            {
                if (NewPageNum > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", NewPageNum.ToString(), 14400);
                }
            }
            Response.Redirect("userRecruit_list.aspx");
        }

        /// <summary>
        /// 取得分页数
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // Returns the cookie value only when it is a positive integer, otherwise the default
            // of 10 that BindData passes.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }
    }
}
