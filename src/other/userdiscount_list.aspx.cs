/*
 * Shows an admin list of users' discount coupons, filtered by status, how each coupon was
 * obtained, coupon type, phone text and a date range, with paging and an Excel export. The filter
 * values are stored as strings in a dictionary kept in Session under pageCode, so returning to the
 * page restores the controls and repeats the search. LoadSearch reads the controls and resets to
 * page 1; InitSearch either calls it or restores the saved values. Both end in BindData, which
 * turns the saved strings into the service's filter dictionary, and the page size comes from a
 * cookie written by txtPageNum_TextChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System.Data.OleDb;


namespace RENVENIX.Web.admin.other
{
    public partial class userdiscount_list : ManagePage
    {
        /// <summary>
        /// Serves as the permission code, the Session key for the saved filters and the cookie name
        /// for the page size.
        /// </summary>
        public String pageCode = "userdiscount_list";
        /// <summary>
        /// Holds raw control values under the keys status, getType, page, star, end, tel and
        /// discountId; BindData expects every key except star and end to be present.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Filled by BindData with the coupons on the current page only.
        /// </summary>
        public List<UserDiscount> userDiscountList = new List<UserDiscount>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including postbacks, before any data is loaded.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                InitSearch();
            }
        }

        /// <summary>
        /// The category list is bound first so that a saved discountId can be matched against its
        /// items when restoring.
        /// </summary>
        private void InitSearch()
        {
            BindDllCategory();
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                // A page number in the query string replaces the saved one, so pager links move
                // through pages while the other filters stay as saved.
                string _page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(_page))
                {
                    searchDic["page"] = _page;
                }
                // SelectedValue is set directly here, so the saved status and getType values must
                // match items in those lists.
                ddlStatus.SelectedValue = searchDic["status"];
                ddlGet.SelectedValue = searchDic["getType"];

                txtKey.Text = searchDic["tel"];
                // If the saved id is not in the list, FindByValue returns null, IndexOf gives -1,
                // and setting SelectedIndex to -1 clears the selection.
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

        /// <summary>
        /// Every new search starts again at page 1, and the dictionary is saved to Session before
        /// binding.
        /// </summary>
        private void LoadSearch() {
            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["getType"] = ddlGet.SelectedValue;
            searchDic["page"] = "1";
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["tel"] = txtKey.Text.Trim();
            searchDic["discountId"] = ddlCategory.SelectedValue.Trim();
            Session[pageCode] = searchDic;
            BindData();
        }

        /// <summary>
        /// A placeholder entry with Guid.Empty is put first; BindData ignores Guid.Empty, so
        /// choosing it means no coupon filter.
        /// </summary>
        private void BindDllCategory(){
            DiscountService service = new DiscountService();

            IEnumerable<Discount> lst = service.GetList();

            (lst as List<Discount>).Insert(0, new Discount()
            {
                describe = "优惠券名称",
                id = Guid.Empty

            });

            ddlCategory.DataSource = lst;
            ddlCategory.DataTextField = "describe";
            ddlCategory.DataValueField = "id";
            ddlCategory.DataBind();
        }


        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // Falls back to the query string only when the dictionary has no page key.
            int _page = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            int _size = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Status values 0 to 9 are passed through as a status filter; 10 instead adds a
            // timeOutDate of the current time; negative values add neither.
            if (searchDic["status"].ToInt() > -1 && searchDic["status"].ToInt() < 10)
            {
                dic.Add("status", searchDic["status"]);
            }
            if (searchDic["getType"].ToInt() > -1) {
                dic.Add("getType", searchDic["getType"]);
            }
            if (searchDic["status"].ToInt() == 10)
            {
                dic.Add("timeOutDate", DateTime.Now.ToString());
            }
            // The Guid.Empty placeholder from BindDllCategory is skipped here.
            if (searchDic["discountId"].ToGuid() != Guid.Empty)
            {
                dic.Add("discountId", searchDic["discountId"]);
            }

            if (!string.IsNullOrWhiteSpace(searchDic["tel"]))
            {
                dic.Add("tel", searchDic["tel"]);
            }
            
            // If the text does not parse, TryParse sets star to DateTime.MinValue, and that value
            // is what gets sent.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star = DateTime.Now;
                DateTime.TryParse(searchDic["star"], out star);
                dic.Add("star", star.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end = DateTime.Now;
                DateTime.TryParse(searchDic["end"], out end);
                // One day is added so the end date itself is included: an end of 2020-03-05 is
                // sent as 2020-03-06 00:00.
                dic.Add("end", end.AddDays(1).ToString());
            }
            UserDiscountService service = new UserDiscountService();

            RENVENIX.Repository.Page<UserDiscount> arrList = service.Search(_page, _size, dic, "order by createTime desc");
            userDiscountList = arrList.Items;
            // Shows the page size in use, so the box reflects the cookie value or the default of
            // 10.
            txtPageNum.Text = _size.ToString();
            // The link template uses the __id__ token for the page number, and OutPageList
            // receives it with the size, current page and total count to render the pager HTML.
            string pageUrl = Utils.CombUrlTxt("userdiscount_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_size, _page, arrList.TotalItems, pageUrl, 8);
        }


  

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }





        protected void btnExport_Click(object sender, EventArgs e) {
            // Reads the controls again instead of using the saved dictionary, so the export
            // follows what is on screen; page and Session are left unchanged.
            searchDic["status"] = ddlStatus.SelectedValue;
            searchDic["getType"] = ddlGet.SelectedValue;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["tel"] = txtKey.Text.Trim();
            searchDic["discountId"] = ddlCategory.SelectedValue.Trim();

            int _page = 1;
            // One page of 100000 rows is used so that the export holds every match up to that
            // limit.
            int _size = 100000;
            Dictionary<string, string> dic = new Dictionary<string, string>();

            if (searchDic["status"].ToInt() > -1 && searchDic["status"].ToInt() < 10)
            {
                dic.Add("status", searchDic["status"]);
            }
            if (searchDic["getType"].ToInt() > -1)
            {
                dic.Add("getType", searchDic["getType"]);
            }
            if (searchDic["status"].ToInt() == 10)
            {
                dic.Add("timeOutDate", DateTime.Now.ToString());
            }
            if (searchDic["discountId"].ToGuid() != Guid.Empty)
            {
                dic.Add("discountId", searchDic["discountId"]);
            }

            if (!string.IsNullOrWhiteSpace(searchDic["tel"]))
            {
                dic.Add("tel", searchDic["tel"]);
            }

            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star = DateTime.Now;
                DateTime.TryParse(searchDic["star"], out star);
                dic.Add("star", star.ToString());
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end = DateTime.Now;
                DateTime.TryParse(searchDic["end"], out end);
                dic.Add("end", end.AddDays(1).ToString());
            }


            // The ten columns are filled by position below, so their order must match the dr
            // indexes.
            DataTable dt = new DataTable();
            dt.Columns.Add("用户昵称");
            dt.Columns.Add("手机号");
            dt.Columns.Add("城市");
            dt.Columns.Add("获取方式");
            dt.Columns.Add("面额");
            dt.Columns.Add("使用金额下线");
            dt.Columns.Add("使用情况");
            dt.Columns.Add("获取时间");
            dt.Columns.Add("使用时间");
            dt.Columns.Add("过期时间");

            UserDiscountService service = new UserDiscountService();

            RENVENIX.Repository.Page<UserDiscount> arrList = service.Search(_page, _size, dic, "order by createTime desc");
            foreach (var d in arrList.Items)
            {
                DataRow dr = dt.NewRow();
                dr[0] = d.User.name;
                dr[1] = d.User.tel;
                dr[2] = d.User.areaName;
                // A getType of 1 gets the first label; any other value gets the second.
                dr[3] = d.getType == 1 ? "广告" : "分享"; ;
                dr[4] = d.amount;
                dr[5] = d.Discount.minAmount;
                // Only status 0 gets the first label; every other status gets the second.
                dr[6] = d.status == 0 ? "未使用" : "已使用";
                dr[7] = d.createTime;
                dr[8] = d.useDate;
                dr[9] = d.timeOutDate;

                dt.Rows.Add(dr);
            }
            ExportExcel(dt, "优惠券");
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int n = 0;
            // Only positive integers are stored; other input is ignored, but the redirect still
            // happens.
            if (int.TryParse(txtPageNum.Text.Trim(), out n))
            {
                if (n > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", n.ToString(), 14400);
                }
            }
            // The redirect makes a fresh GET, so InitSearch runs again and GetPageSize reads the
            // new cookie.
            Response.Redirect("userdiscount_list.aspx");
        }

        /// <summary>
        /// A cookie of 20 gives 20; a missing, non-numeric, zero or negative cookie gives
        /// _default_size.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int cookie_size = 0;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out cookie_size))
            {
                if (cookie_size > 0)
                {
                    return cookie_size;
                }
            }
            return _default_size;
        }
    }
}
