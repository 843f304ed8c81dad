/*
 * Lists virtual-number call log records with filters for status, connection, coupon, phone and
 * date range, plus a pager. Page_Load checks the view permission, and on first load InitSearch
 * binds the coupon drop-down and then builds criteria through LoadSearch or restores them from the
 * session entry under pageCode. Both routes end in BindData, which turns searchDic into service
 * conditions, stores the page's rows in VirtualMobileCallLogList and renders the pager HTML. The
 * page-size box writes a cookie that GetPageSize reads on later loads.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class userRecruitCall_list : ManagePage
    {
        public string pageCode = "userRecruitCall_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Empty until BindData replaces it with the current page's items.
        /// </summary>
        public List<VirtualMobileCallLog> VirtualMobileCallLogList = new List<VirtualMobileCallLog>();
        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                InitSearch();
            }
        }
        /// <summary>
        /// 页面初始搜索
        /// </summary>
        private void InitSearch()
        {
            // Bound first so that the saved coupon id can be selected in the list.
            BindDllCategory();
            //加入session
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // A page value in the query string replaces the saved page, while the other
                // filters are kept.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                var page = DTRequest.GetString("page");
                //默认当前页码
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                //相关绑定 
                ddlStatus.SelectedValue = searchDic["status"];
                ddlGet.SelectedValue = searchDic["employType"];
                txtKey.Text = searchDic["tel"];
                // An id that is no longer listed gives IndexOf -1, which clears the selection.
                ddlCategory.SelectedIndex = ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(searchDic["discountId"])); //卡券类别
                // The star and end keys are guarded, so a saved dictionary without them still
                // restores.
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
            searchDic["status"] = ddlStatus.SelectedValue; //状态
            searchDic["employType"] = ddlGet.SelectedValue;//领取方式
            // A new search always starts at page 1.
            searchDic["page"] = "1"; //首次查询
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["tel"] = txtKey.Text.Trim();
            searchDic["discountId"] = ddlCategory.SelectedValue.Trim();
            Session[pageCode] = searchDic;
            BindData();
        }
        /// <summary>
        /// 优惠券类型绑定
        /// </summary>
        private void BindDllCategory()
        {
            // GetList must return a List<Discount> for the placeholder insert to work. The
            // placeholder uses Guid.Empty, which BindData treats as "no coupon filter".
            var category = new DiscountService().GetList();
            (category as List<Discount>).Insert(0, new Discount { id = Guid.Empty, describe = "优惠券名称" });
            ddlCategory.DataSource = category;
            ddlCategory.DataTextField = "describe";
            ddlCategory.DataValueField = "id";
            ddlCategory.DataBind();
        }
        public void BindData()
        {
            // Page comes only from searchDic, which InitSearch has already updated from the query
            // string.
            int pageIndex = searchDic["page"].ToInt(1);  //第几页
            int pageSize = GetPageSize(10); //每页多少条数据

            //搜索条件
            Dictionary<string, string> cdic = new Dictionary<string, string>();
            // Statuses 0 to 9 filter directly. Status 10 adds no status condition and instead adds
            // timeOutDate set to the current time, so "10" yields only that time condition.
            if (searchDic["status"].ToInt()>-1 && searchDic["status"].ToInt() < 10)
            {
                cdic.Add("status", searchDic["status"]);//状态
            }
            // An employType of -1 means all and is skipped.
            if (searchDic["employType"].ToInt() > -1)
            {
                cdic.Add("employType", searchDic["employType"]);//接通
            }
            if (searchDic["status"].ToInt() == 10)
            {
                cdic.Add("timeOutDate", DateTime.Now.ToString());
            }
            if (searchDic["discountId"].ToGuid() != Guid.Empty)
            {
                cdic.Add("discountId", searchDic["discountId"]);//优惠券
            }
            if (!string.IsNullOrWhiteSpace(searchDic["tel"]))
            {
                cdic.Add("tel", searchDic["tel"]);//关键词
            }

            //获取日期
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                // If parsing fails, the value stays DateTime.MinValue and is still added.
                DateTime.TryParse(searchDic["star"], out star);
                cdic.Add("star", star.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                // One day is added so the whole end day falls inside the range.
                cdic.Add("end", end.AddDays(1).ToString());
            }
            var list = new VirtualMobileALiService().Search(pageIndex, pageSize, cdic, "order by createTime desc");
            VirtualMobileCallLogList = list.Items;
            txtPageNum.Text = pageSize.ToString();
            string orderCombUrlTxt = Utils.CombUrlTxt("userRecruitCall_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, list.TotalItems, orderCombUrlTxt, 8);
        }
        /// <summary>
        /// 查询订单记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        /// <summary>
        /// A positive number is saved as the page-size cookie; other input is ignored. The redirect
        /// reloads as a GET, so the session criteria are restored.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize = 0;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            Response.Redirect("userRecruitCall_list.aspx");
        }
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // Only a positive integer in the cookie overrides the default size.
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
