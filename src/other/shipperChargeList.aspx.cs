/*
 * Shows shipper top-up records for an admin, with totals over the whole filtered set and one page
 * of rows in a repeater. Page_Load can seed the key filter from a "no" query parameter and drop
 * any saved search, then binds the car-type list and calls InitSearch. InitSearch either builds
 * the search state from the controls through LoadSearch or restores it from session, and both end
 * in BindData. BindData turns the state into one query dictionary used for three totals and for
 * the paged list. The public helpers are called per record to look up discounts, cities, payment
 * types, trade numbers, shipper links and top-up counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RENVENIX.Common;
using RENVENIX.Common.Log;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;


namespace RENVENIX.Web.admin.other
{
    public class shipperChargeList : ManagePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.TextBox txtStar;
        protected System.Web.UI.WebControls.TextBox txtEnd;
        protected System.Web.UI.WebControls.DropDownList ddlType;
        protected System.Web.UI.WebControls.DropDownList ddlOpenCar;
        protected System.Web.UI.WebControls.TextBox txtOpenCity;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Repeater rptList;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;

        /// <summary>
        /// Keys both the session search state and the page-size cookie.
        /// </summary>
        public string pageCode = "shipperChargeList";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// 控制错误信息导出同城
        /// </summary>
        public bool isAdminControl = false;
        /// <summary>
        /// totalWithdraw, totalAmount and totalDisCountAmount are filled by BindData from the full
        /// filtered query, not just the shown page.
        /// </summary>
        public decimal totalBrokeage = 0.0m , totalWithdraw = 0.0m, totalAmount = 0.0m, totalDisCountAmount = 0.0m;
        public const String carType = "顺丰车";

        protected void Page_Load(object sender, EventArgs e)
        {
            ChkUserRole(pageCode, DTEnums.ActionEnum.SFCar.ToString());

            if (!IsPostBack)
            {
                // An order number in "no" clears the saved search so InitSearch takes the
                // LoadSearch path; LoadSearch then reads the number back from txtKey and starts at
                // page 1.
                string orderno = DTRequest.GetString("no");
                if (!string.IsNullOrEmpty(orderno))
                {
                    searchDic["key"] = orderno;
                    Session[pageCode] = null;
                    txtKey.Text = orderno;

                }
                // The car list is bound first so that a restored cartype can be found.
                DropDownListBind();
                InitSearch();
            }
        }

        private void InitSearch()
        {
            // The user name is lower-cased first, so "admin" in any letter case sets the flag.
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                isAdminControl = true;
            }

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
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                ddlType.SelectedValue = searchDic["type"];
                // cartype and city are restored only when present; a cartype not in the list
                // clears the selection through IndexOf -1.
                if (searchDic.ContainsKey("cartype"))
                {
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
        /// Returns the discount as text only for type "1" records whose order exists with a
        /// non-zero discountAmount; every other case returns an empty string. Each call runs one
        /// order query.
        /// </summary>
        public string GetAccountDiscount(object no, object type)
        { 
            string result = string.Empty;
            var order = new OrderService().FirstOrDefault(" where orderNo=@0", no);
            if ( order !=null)
            {
                if (type?.ToString() == "1")
                {
                    if (order != null && order.discountAmount != 0)
                        result = order.discountAmount.ToString();
                }
            }
            return result;
        }

        private void LoadSearch()
        {
            // A new search always starts at page 1, and every key that BindData reads without
            // checking is written here.
            searchDic["page"] = "1";
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["type"] = ddlType.SelectedValue;
            searchDic["cartype"] = ddlOpenCar.SelectedValue;
            searchDic["city"] = txtOpenCity.Text;
            Session[pageCode] = searchDic;
            BindData();

        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // The page number comes from searchDic["page"], so a new search shows page 1.
            int _page = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            // The page size comes from the cookie when it is positive, else 10.
            int _size = GetPageSize(10);

            Dictionary<string, string> query = new Dictionary<string, string>();//查询条件
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                query.Add("key", searchDic["key"]);
            }
            // Text that fails to parse sends DateTime.MinValue.
            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime result;
                DateTime.TryParse(searchDic["star"], out result);
                query.Add("star", result.ToString());

            }
            // The end bound is sent as one day after the parsed value; a date typed without a time
            // becomes midnight at the start of the following day.
            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime result;
                DateTime.TryParse(searchDic["end"], out result);
                query.Add("end", result.AddDays(1).ToString());
            }
            // Values of -1 and below add no type filter.
            if (searchDic["type"].ToInt() > -1)
            {
                query.Add("type", searchDic["type"]);
            }
            // SFCar holders get a "carType" entry; the dropdown's own choice goes under the
            // lower-case "cartype" key, which the case-sensitive dictionary keeps as a separate
            // entry.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.SFCar.ToString()))
            {
                var carId = new CarTypeDictionaryService().GetCarIdByName(carType)?.code;
                query.Add("carType", carId?.ToString());
            }
            // An empty value and the -1 placeholder from DropDownListBind both mean no car filter.
            if (searchDic.ContainsKey("cartype") && !searchDic["cartype"].Equals("") && !searchDic["cartype"].Equals("-1"))
            {
                query.Add("cartype", searchDic["cartype"]);
            }
            //统计总收入
            totalWithdraw = new UserShipperChargeLogService().GetUserUseAmount(query);

            //统计充值
            totalAmount = new UserShipperChargeLogService().GetUserTotalAmount(query);
            // The three totals use the same query as the list, so they cover all matching records
            // while the list shows one page.
            totalDisCountAmount = new UserShipperChargeLogService().GetUserChareAmount(query);
            //搜索数据
            Page<UserShipperChargeLog> list = new UserShipperChargeLogService().Page(_page, _size, query, " order by createtime desc");

            rptList.DataSource = list.Items;
            rptList.DataBind();
            // txtPageNum shows the page size in effect, and txtPageNum_TextChanged saves a new
            // size from it.
            txtPageNum.Text = _size.ToString();
            string url = Utils.CombUrlTxt("shipperChargeList.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_size, _page, list.TotalItems, url, 8);
        }
        //获取支付方式
        public string GetTypeName(string type)
        {
            // Unknown or null codes fall back to the same label as "1".
            switch (type)
            {
                case "1":
                    return "微信";
                case "2":
                    return "支付宝";
                case "3":
                    return "余额"; ;
                default :
                    return "微信";
            }
        }

        /// <summary>
        /// 获取订单终点
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public string GetFinishedOrderLocationCity(object orderNo, object userId)
        {
            try
            {

                // With an order number the city is the order's areaName; without one it is the
                // city of the user's business record. A missing record yields null, and any
                // exception yields an empty string.
                return !string.IsNullOrEmpty(orderNo?.ToString()) ? new OrderService().GetOrderByOrderNo(orderNo?.ToString())?.areaName : new UserBusinessService().GetById(userId?.ToString())?.city;

            }
            catch (Exception)
            {

            }

            return "";
        }

        /// <summary>
        /// 支付的订单的支付方式
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public string GetFinishedOrderOrderTransType(object orderNo)
        {
            try
            {
                // A missing order or a null payType is passed to GetPayOrderType as 0; an
                // exception gives an empty string.
                var payType = new OrderService().GetOrderByOrderNo(orderNo?.ToString())?.payType;
                return GetPayOrderType(payType ?? 0);
            }
            catch (Exception)
            {

            }

            return "";
        }

        /// <summary>
        /// 获取支付的订单交易流水
        /// </summary>
        /// <param name="outTransNo"></param>
        /// <param name="orderNo"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetFinishedOrderOrderTransNo(object outTransNo, object orderNo, object type)
        {
            try
            {
                // The record's own outTransNo wins when it is non-empty; otherwise the order's
                // transNo is looked up, and an exception gives an empty string.
                return !string.IsNullOrEmpty(outTransNo?.ToString()) ? outTransNo?.ToString() : new OrderService().GetOrderByOrderNo(orderNo?.ToString())?.transNo;
            }
            catch (Exception)
            {

            }

            return "";
        }

        /// <summary>
        /// 转换超链接 货主名称
        /// </summary>
        /// <param name="userid">货主ID</param>
        /// <returns></returns>
        public string GetLinkUrlByType(string userid)
        {
            string result = string.Empty;
            var supper = new UserShipperService().GetById(userid);
            if (supper == null)
            {
                return result;
            }
            // Both values are URL-encoded for the query string and the whole link is
            // attribute-encoded; a missing shipper yields an empty string above.
            string href = "../user/shipper_edit.aspx?id=" + System.Web.HttpUtility.UrlEncode(userid) + "&city=" + System.Web.HttpUtility.UrlEncode(supper.city);
            result = "<a href ='" + System.Web.HttpUtility.HtmlAttributeEncode(href) + "'>" + System.Web.HttpUtility.HtmlEncode(supper.name) + "</a>";
            return result;
        }
        /// <summary>
        /// 获取货主充值次数
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public int GetBuyCount(string userid)
        {
            // Runs one count query for each call.
            var count = new UserShipperChargeLogService().GetUserTotalCount(userid);
            return count;
        }


        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int NewPageNum;
            // The box holds a page size: a positive integer is saved in the cookie read by
            // GetPageSize, and anything else leaves the cookie unchanged. The redirect carries no
            // page parameter, so InitSearch shows the saved page and filters with the new size.
            if (int.TryParse(txtPageNum.Text.Trim(), out NewPageNum))
            {
                if (NewPageNum > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", NewPageNum.ToString(), 14400);
                }
            }
            Response.Redirect("shipperChargeList.aspx");
        }

        /// <summary>
        /// 取得分页数
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // Example: a cookie of "20" gives 20, while "0", "-5" or non-numeric text gives the
            // default.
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
            // The -1 placeholder is the value BindData treats as no car filter.
            List<CarTypeDictionary> carlist = new CarTypeDictionaryService().GetCarListByStatus();
            carlist.Insert(0, new CarTypeDictionary { code = -1, name = "请选择车型" });

            ddlOpenCar.DataSource = carlist;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "code";
            ddlOpenCar.DataBind();
        }
    }
}
