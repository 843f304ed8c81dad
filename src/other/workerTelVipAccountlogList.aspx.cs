/*
 * Serves an admin list page of worker call account log records with filtering and paging. On the
 * first load it binds the car-type drop-down, then either rebuilds the filters from the form or
 * restores them from Session, and BindData pages WorkerTelAccountLogService results into the
 * repeater. The filters live in searchDic and are stored in Session under pageCode, so later
 * requests and pager links reuse them. The page size comes from a cookie written by the page-size
 * box, with a default of 10. The public helpers take loosely typed row values and return display
 * strings such as city, pay type, transaction number, discount and user link.
 */
using Newtonsoft.Json.Linq;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Content.Utils;
using RENVENIX.Repository;
using RENVENIX.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class workerTelVipAccountlogList : ManagePage
    {
        public const string carType = "顺丰车";
        /// <summary>
        /// Also used as the Session key for the filters and as the cookie key for the page size, so
        /// renaming it drops both saved values.
        /// </summary>
        public string pageCode = "workerTelVipAccountlogList";//模块名称
        /// <summary>
        /// BindData reads key, star, end and type without a ContainsKey check, so LoadSearch or the
        /// Session copy must supply them before it runs.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Set only in InitSearch, when the admin user name contains "admin" in any letter case.
        /// </summary>
        public bool isAdminControl = false;

        public decimal totalBrokeage = 0.0M;
        public decimal totalWithdraw = 0.0M;
        public decimal totalAmount = 0.0M;
        public decimal totalDisCountAmount = 0.0M;
        protected void Page_Load(object sender, EventArgs e)
        {
            //控制权限 1查看 ，2配置
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Exist.ToString()))
            {

            }
            // Postbacks skip this block, because btnSearch_Click and txtPageNum_TextChanged handle
            // binding themselves.
            if (!IsPostBack)
            {
                var no = DTRequest.GetString("no");
                if (!string.IsNullOrEmpty(no))
                {
                    // Clearing Session sends InitSearch into LoadSearch, which reads the number
                    // back from txtKey, so a linked number becomes the saved filter on page 1.
                    searchDic["key"] = no;//关键词
                    Session[pageCode] = null;
                    txtKey.Text = no;
                }
                // Must run before InitSearch, because restoring cartype selects an item by its
                // value.
                DropDownListBind();
                InitSearch();

            }
        }
        private void InitSearch()
        {
            if (this.GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                isAdminControl = true;
            }
            //加入session
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                var page = DTRequest.GetString("page");
                //默认当前页码
                if (!string.IsNullOrEmpty(page))
                {
                    // Only the page number is taken from the query string, so a pager link with
                    // page=3 keeps all saved filters.
                    searchDic["page"] = page;
                }
                //相关绑定 
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                ddlType.SelectedValue = searchDic["type"];
                if (searchDic.ContainsKey("cartype"))
                {
                    // FindByValue returns null for an unknown code, so IndexOf gives -1 and the
                    // drop-down ends up with no selection.
                    ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["cartype"]));
                }
                if (searchDic.ContainsKey("city"))
                {
                    txtOpenCity.Text = searchDic["city"];
                }
                BindData();
            }
        }

        /// <summary>
        /// Looks up the order once per call and returns its discount only when type is "1" and the
        /// amount does not print as "0.00". For example, type "1" with a discount of 5.50 gives
        /// "5.50", while any other type or a missing order gives an empty string.
        /// </summary>
        public string GetAccountDiscount(Object no, Object type)
        {
            string valstr = string.Empty;
            var model = new OrderService().FirstOrDefault(" where orderNo=@0", no);
            if (model != null)
            {
                if (type?.ToString() == "1")
                {
                    if (model != null && model.discountAmount.ToString() != "0.00")
                    {
                        valstr = model.discountAmount.ToString();
                    }
                }
            }
            return valstr;
        }
        /// <summary>
        /// 查询记录
        /// </summary>
        private void LoadSearch()
        {
            // Each new search restarts at page 1 and replaces the saved filters in Session.
            searchDic["page"] = "1"; //首次查询
            searchDic["key"] = txtKey.Text;//关键词
            searchDic["star"] = txtStar.Text;//关键词
            searchDic["end"] = txtEnd.Text;//关键词
            searchDic["type"] = ddlType.SelectedValue;//状态
            searchDic["cartype"] = ddlOpenCar.SelectedValue;
            searchDic["city"] = txtOpenCity.Text;
            Session[pageCode] = searchDic;
            BindData();
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        public void BindData()
        {
            // Uses the saved page value when present and passes 1 as the default to ToInt.
            int pageIndex = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);  //第几页
            int pageSize = GetPageSize(10); //每页多少条数据
            //搜索条件  
            Dictionary<string, string> cdic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                cdic.Add("key", searchDic["key"]);//订单编号
            }
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime star;
                // If parsing fails, star keeps DateTime.MinValue, and that value is still sent as
                // the filter.
                DateTime.TryParse(searchDic["star"], out star);
                cdic.Add("star", star.ToString());//开始时间
            }
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["end"], out end);
                // Moves the end forward one day, so records anywhere on the chosen end day are
                // included. An end of day D becomes midnight of D+1.
                cdic.Add("end", end.AddDays(1).ToString());//结束时间
            }
            // The type filter is added only when the value is above -1.
            if (searchDic["type"].ToInt() > -1)
            {
                cdic.Add("type", searchDic["type"]);//状态
            }
            // -1 is the placeholder entry that DropDownListBind inserts at the top of the list.
            if (searchDic.ContainsKey("cartype") && !searchDic["cartype"].Equals("") && !searchDic["cartype"].Equals("-1"))
            {
                cdic.Add("cartype", searchDic["cartype"]);
            }
            if (searchDic.ContainsKey("city"))
            {
                // City is added whenever the key exists, even when it is empty.
                cdic.Add("city", searchDic["city"]);
            }
            var list = new WorkerTelAccountLogService().Page(pageIndex, pageSize, cdic, " order by createtime desc");
            rptList.DataSource = list.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            string orderCombUrlTxt = Utils.CombUrlTxt("workerTelVipAccountlogList.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, list.TotalItems, orderCombUrlTxt, 8);
        }
        /// <summary>
        /// Codes 1, 2 and 3 map to WeChat, Alipay and balance, and any other value falls back to
        /// WeChat.
        /// </summary>
        public string GetTypeName(string type)
        {
            switch (type)
            {
                case "1":
                    return "微信";
                case "2":
                    return "支付宝";
                case "3":
                    return "余额";
                default:
                    return "微信";
            }
        }
        /// <summary>
        /// With an order number, returns the order's areaName; without one, returns the business
        /// user's city. Any exception yields an empty string.
        /// </summary>
        public string GetFinishedOrderLocationCity(object orderNo, object userId)
        {
            try
            {
                string cityName = "";
                if (!string.IsNullOrEmpty(orderNo?.ToString()))
                {
                    cityName = new OrderService().GetOrderByOrderNo(orderNo?.ToString())?.areaName;
                }
                else
                {
                    cityName = new UserBusinessService().GetById(userId?.ToString())?.city;
                }
                return cityName;
            }
            catch (Exception)
            {

            }
            return "";
        }

        public string GetFinishedOrderOrderTransType(object orderNo)
        {
            try
            {
                // A missing order or a null payType is passed to GetPayOrderType as 0.
                int? payType = new OrderService().GetOrderByOrderNo(orderNo?.ToString())?.payType;
                return GetPayOrderType(payType ?? 0);
            }
            catch (Exception)
            {

            }
            return "";
        }

        /// <summary>
        /// Prefers the record's own outTransNo and falls back to the order's transNo, which is null
        /// when no order matches.
        /// </summary>
        public string GetFinishedOrderOrderTransNo(object outTransNo, object orderNo, object type)
        {
            try
            {
                if (!string.IsNullOrEmpty(outTransNo?.ToString()))
                {
                    return outTransNo.ToString();
                }
                else
                {
                    return new OrderService().GetOrderByOrderNo(orderNo?.ToString())?.transNo;
                }
            }
            catch (Exception)
            {

            }
            return "";
        }
        public string GetLinkUrlByType(string userid)
        {
            var linktxt = string.Empty;

            Usertbl user = new UsertblService().GetById(userid);
            if (user == null)
            {
                // An unknown user is shown as the encoded id, with no link.
                return HttpUtility.HtmlEncode(userid);
            }
            string href = "../user/usertbl_edit.aspx?id=" + HttpUtility.UrlEncode(userid) + "&city=" + HttpUtility.UrlEncode(user.city);
            // Each piece is encoded for where it sits: query values are URL-encoded, the href is
            // attribute-encoded and the name is HTML-encoded.
            linktxt = "<a href ='" + HttpUtility.HtmlAttributeEncode(href) + "'>" + HttpUtility.HtmlEncode(user.name) + "</a>";

            return linktxt;
        }


        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize = 0;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    // Non-numeric, zero or negative input leaves the cookie unchanged.
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // Redirecting starts a fresh non-postback request, so InitSearch restores the saved
            // filters and GetPageSize reads the cookie again.
            Response.Redirect("workerTelVipAccountlogList.aspx");
        }
        /// <summary>
        /// 得到每页多少条数据
        /// </summary>
        /// <param name="_default_size">默认数量</param>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A missing, non-numeric or non-positive cookie value falls back to _default_size.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }
        private void DropDownListBind()
        {
            List<CarTypeDictionary> carList = new CarTypeDictionaryService().GetCarListByStatus();
            // The -1 placeholder row lets the list show no car-type filter, and BindData skips it.
            carList.Insert(0, new CarTypeDictionary { code = -1, name = "请选择车型" });
            ddlOpenCar.DataSource = carList;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "code";
            ddlOpenCar.DataBind();
        }

    }

}
