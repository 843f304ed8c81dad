/*
 * Shows account log entries (income, withdrawals, rewards, deductions) with four totals, filtered
 * by keyword, dates, entry type, car type and city. As on the invoice list, LoadSearch saves
 * searchDic to Session under pageCode and InitSearch restores it. Both paths end in BindData,
 * which converts searchDic into one where dictionary used for every total and for a page of rows.
 * The current manager's area name also narrows results. When ChkUserRole reports true for
 * ExportEntity, the export button is hidden and rows are limited to one car type. The public Get
 * helpers take object arguments for per-row use and query orders or users on each call.
 */
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.AppService;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    using UserBusinessService = RENVENIX.Content.Service.UserBusinessService;
    public partial class liushui_list : ManagePage
    {
        /// <summary>
        /// Permission code for ChkUserRole, Session key for saved filters and cookie name for the
        /// page size.
        /// </summary>
        public string pageCode = "liushui_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Set only in InitSearch, which runs on first load; GetLinkUrlByType builds edit links
        /// only while it is true.
        /// </summary>
        public bool isAdminControl = false;
        /// <summary>
        /// These four totals are filled by BindData from AccountLogService with the same filters as
        /// the list.
        /// </summary>
        public decimal totalBrokeage = 0.0M;
        public decimal totalWithdraw = 0.0M;
        public decimal totalAmount = 0.0M;
        public decimal totalDisCountAmount = 0.0M;
        /// <summary>
        /// Car type name looked up in BindData for users limited to one car type.
        /// </summary>
        public const string carType = "顺丰车";

        protected void Page_Load(object sender, EventArgs e)
        {
            // BindData repeats this check to add the car-type limit.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.ExportEntity.ToString()))
            {
                btnExport.Visible = false;
            }
            if (!IsPostBack)
            {
                // An order number in the query string (no) becomes the keyword and discards saved
                // filters. With the Session entry null, InitSearch rebuilds from the form, where
                // txtKey already holds it.
                string no = DTRequest.GetString("no");
                if (!string.IsNullOrEmpty(no))
                {
                    searchDic["key"] = no;
                    Session[pageCode] = null;
                    txtKey.Text = no;
                }
                // The car-type list must be bound before InitSearch restores its selection by
                // value.
                DropDownListBind();
                InitSearch();
                // Restores the checkbox and city controls after either InitSearch path.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    if (searchDic.ContainsKey("city"))
                    {
                        selCity.Value = searchDic["city"];
                    }
                }
            }
        }

        private void InitSearch()
        {
            // Case-insensitive substring test, so a user name such as SuperAdmin also qualifies.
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
                // Read without ContainsKey because LoadSearch writes key, star, end, type and city
                // on every save.
                txtKey.Text = searchDic["key"];
                txtStar.Text = searchDic["star"];
                txtEnd.Text = searchDic["end"];
                ddlType.SelectedValue = searchDic["type"];
                if (searchDic.ContainsKey("cartype"))
                {
                    // FindByValue gives null when the saved car type is no longer listed, IndexOf
                    // then gives -1 and the selection is cleared.
                    ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["cartype"]));
                }
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    hfCity.Value = searchDic["city"];
                }
                else
                {
                    selCity.Value = searchDic["city"];
                }
                BindData();
            }
        }

        /// <summary>
        /// Returns the order's discount as text only for type 1 entries whose order exists and has
        /// a nonzero discount, else an empty string. A stored discount of 5.00 on a type 1 row
        /// gives "5.00".
        /// </summary>
        public string GetAccountDiscount(object no, object type)
        {
            string discount = string.Empty;
            var order = new OrderService().FirstOrDefault(" where orderNo=@0", no);         
            if (order != null)
            {
                if (type?.ToString() == "1")
                {
                    if(order?.discountAmount != 0.00M)
                    {
                        discount = order.discountAmount.ToString();//优惠金额
                    }
                }
            }
            return discount;
        }


        /// <summary>
        /// Unlike the invoice page, the hidden city value is saved as is, with no default.
        /// </summary>
        private void LoadSearch()
        {
            searchDic["page"] = "1";
            searchDic["key"] = txtKey.Text;
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            searchDic["type"] = ddlType.SelectedValue;
            searchDic["cartype"] = ddlOpenCar.SelectedValue;
            searchDic["city"] = hfCity.Value;
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            Session[pageCode] = searchDic;
            // Syncs the checkbox and city controls with the values just saved, since this also
            // runs on a search postback.
            if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
            {
                isCheckArea.Checked = true;
                hfCity.Value = searchDic["city"];
            }
            else
            {
                if (searchDic.ContainsKey("city"))
                {
                    selCity.Value = searchDic["city"];
                }
            }
            BindData();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        public void BindData()
        {

            // The saved page wins over the query string.
            int pageIndex = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            int pageSize = GetPageSize(10);
            var where = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                where.Add("key", searchDic["key"]);
            }

            // Only a start date that parses adds a filter; unparsable text adds none.
            if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime s;
                if (!DateTime.TryParse(searchDic["star"], out s))
                {
                    s = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out s);
                    where.Add("star", s.ToString());
                }
            }
            // One day is added, so an end of day 5 becomes midnight of day 6 and all of day 5
            // falls before the bound.
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime e;
                if (DateTime.TryParse(searchDic["end"], out e))
                {
                    DateTime.TryParse(searchDic["end"], out e);
                    where.Add("end", e.AddDays(1).ToString());
                }
            }
            // Values above -1 filter by entry type; -1 or lower adds no type filter.
            if (searchDic["type"].ToInt() > -1)
            {
                where.Add("type", searchDic["type"]);
            }
            // Limits to the code of the car type named in carType; when no match is found the
            // null-conditional adds a null value.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.ExportEntity.ToString()))
            {
                where.Add("carType", new CarTypeDictionaryService().GetCarIdByName(carType)?.code.ToString());
            }
            // -1 is the prompt item from DropDownListBind, so it and an empty value add no
            // car-type filter.
            if (searchDic.ContainsKey("cartype") && !searchDic["cartype"].Equals("") && !searchDic["cartype"].Equals("-1"))
            {
                where.Add("cartype", searchDic["cartype"]);
            }
          
            // With area checking on, a chosen city is applied by name when the manager has no area
            // name or the area name contains it; otherwise mycity is set to "1". If areaname lists
            // cities A and B, picking A filters by A, while picking C sends mycity=1. With it off,
            // a non-null area name goes through mycity.
            var manager = ManagerUtils.GetCurrentUser();
            if (isCheckArea.Checked)
            {
                // Empty, 0 and the 请选择 prompt mean no city was picked.
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0" && searchDic["city"] != "请选择")
                {
                    //当前城市下的订单
                    string name= new CityService().GetModel(searchDic["city"].ToInt()).name;
                    //判断当前管理员的城市，是否被选择中
                    if (!string.IsNullOrEmpty(manager.areaname))
                    {                       
                        if (manager.areaname.Contains(name))
                        {
                            where.Add("city", name);
                        }
                        else
                        {
                            where.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        where.Add("city", name);
                    }
                }
            }
            else
            {
                if (manager.areaname != null)
                {
                    where.Add("mycity", manager.areaname);
                }
            }

            //记录收入总和
            totalBrokeage = new AccountLogService().GetTotalBrokeage(where, -1);
            //记录提现总和
            totalWithdraw = new AccountLogService().GetTotalWithdraw(where, -1);
            //实际收入总和
            totalAmount = new AccountLogService().GetTotalAmount(where, -3);
            // The -1 and -3 arguments are passed to the service as given; all four totals share
            // the page's where.
            totalDisCountAmount = new AccountLogService().GetTotalDiscountAmount(where);
            decimal driverAmount = 0.0M;
            // The driver amount is computed only when a keyword is given; otherwise the label
            // stays visible but empty.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                driverAmount=new AccountLogService().GetDriverAmount(where);
                lbamount.Visible = true;
                lbamount.Text = "司机金额：" + driverAmount.ToString();
            }
            else
            {
                lbamount.Visible = true;
                lbamount.Text = "";
            }

            // Newest entries first, one page at a time.
            var result = new AccountLogService().Page(pageIndex, pageSize, where, " order by createtime desc");
            rptList.DataSource = result.Items;
            rptList.DataBind();

            //绑定页码
            txtPageNum.Text = pageSize.ToString();
            string pageUrl = Utils.CombUrlTxt("liushui_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, result.TotalItems, pageUrl, 8);
        }



        /// <summary>
        /// Maps entry type codes to labels; 3 and any unlisted code fall to withdrawal (提现).
        /// </summary>
        public string GetTypeName(string type)
        {
            switch (type)
            {
                case "1":
                    return "线上(收入)";
                case "2":
                    return "线下(收入)";
                case "4":
                    return "代言人线上(收入)";
                case "5":
                    return "代言人提现";
                case "6":
                    return "平台奖励司机";
                case "7":
                    return "车贴奖励";
                case "8":
                    return "司机推荐奖励";
                case "9":
                    return "系统扣款";
                case "10":
                    return "用车信息费";
                case "11":
                    return "系统退款";
                default:
                    return "提现";
            }
        }

        /// <summary>
        /// 已完成订单，订单所属城市
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public string GetFinishedOrderLocationCity(object orderNo,object userId)
        {
            try
            {
                // With an order number, the order's area name is used; otherwise the city of the
                // user with this id. A missing order or user gives null, and any exception gives
                // an empty string.
                return !string.IsNullOrEmpty(orderNo?.ToString()) ? new OrderService().GetOrderByOrderNo(orderNo?.ToString())?.areaName : new UserBusinessService().GetById(userId?.ToString())?.city;
            }
            catch (Exception)
            {

            }
            return "";
        }

        public string GetFinishedOrderLocationCity(object userId)
        {
            try
            {
                // Same lookup without an order: the user's city, null when no user is found, empty
                // on an exception.
                return new UserBusinessService().GetById(userId?.ToString())?.city;
            }
            catch (Exception)
            {

            }
            return "";
        }

        /// <summary>
        /// 已完成订单，订单支付类型
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="fromUser">标题</param>
        /// <returns></returns>
        public string GetFinishedOrderOrderTransType(object orderNo,object fromUser)
        {
            try
            {
                // The order's stored pay type wins. Without one, fromUser text containing 微信
                // selects WeChat and 支付宝 selects Alipay, else 0, and the code goes to
                // GetPayOrderType.
                var payType = new OrderService().GetOrderByOrderNo(orderNo?.ToString())?.payType;

                var state = 0;
                if (fromUser != null&&fromUser.ToString().Contains("微信")) {
                    state = (int)eOrderPayType.微信支付;
                }
                else if (fromUser != null && fromUser.ToString().Contains("支付宝")) {
                    state = (int)eOrderPayType.支付宝支付;
                }
                return GetPayOrderType(payType.HasValue?payType.Value:state);
            }
            catch (Exception)
            {

            }
            return "";
        }

        /// <summary>
        /// 已完成订单，订单支付订单号
        /// </summary>
        /// <param name="outTransNo"></param>
        /// <param name="orderNo"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetFinishedOrderOrderTransNo(object outTransNo, object orderNo, object type)
        {
            try
            {
                // A non-empty external transaction number on the entry is used as is; only
                // otherwise is the order's transNo fetched.
                var payNo = !string.IsNullOrEmpty(outTransNo?.ToString()) ? outTransNo?.ToString() :
                    new OrderService().GetOrderByOrderNo(orderNo?.ToString())?.transNo;
                return payNo;
            }
            catch (Exception)
            {

            }
            return "";
        }

        /// <summary>
        /// The user lookup for city runs on every call, even when no link is built.
        /// </summary>
        public string GetLinkUrlByType(string userid,string type,object username)
        {
            string url = string.Empty;
            var city = new UserBusinessService().GetById(userid)?.city;
            // Types 4 and 5 link to the endorser edit page with the name in angle brackets. Other
            // types link to the driver edit page with the user's city appended. The name is
            // HTML-encoded, while userid and city are inserted as given.
            if (isAdminControl)
            {
                switch (type)
                {
                    case "4"://代言人
                        url = "<a href ='../other/endorserSettings/endorser_edit.aspx?id=" + userid + "'>&lt;" + (username == null ? null : HttpUtility.HtmlEncode(username.ToString()))+ "&gt;</a>";
                        break;
                    case "5"://代言人提现
                        url = "<a href ='../other/endorserSettings/endorser_edit.aspx?id=" + userid + "'>&lt;" + (username == null ? null : HttpUtility.HtmlEncode(username.ToString()))+ "&gt;</a>";
                        break;
                    default:
                        url = "<a href ='../user/driver_edit.aspx?id=" + userid + "&city="+ city + "'>" + (username == null ? null : HttpUtility.HtmlEncode(username.ToString())) + "</a>";
                        break;
                }
                return url;
            }
            else
            {
                // Without admin control only the encoded name is returned, or an empty string for
                // null.
                return username == null?"":HttpUtility.HtmlEncode(username.ToString());
            }
        }

        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _PageSize;
            // Only a positive integer is stored; the redirect reloads the list with the filters
            // saved in Session.
            if (int.TryParse(txtPageNum.Text.Trim(), out _PageSize))
            {
                if (_PageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _PageSize.ToString(), 14400);
                }
            }
            Response.Redirect("liushui_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            int _cookie_size;
            // A missing, non-numeric, zero or negative cookie falls back to the default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookie_size))
            {
                if (_cookie_size > 0)
                    return _cookie_size;
            }
            return _default_size;
        }

        private void DropDownListBind()
        {
            var list = new CarTypeDictionaryService().GetCarListByStatus();
            // Prepends a -1 prompt item, which BindData treats as no car-type filter.
            list.Insert(0,new CarTypeDictionary() { code = -1, name = "请选择车型" });
            ddlOpenCar.DataSource = list;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "code";
            ddlOpenCar.DataBind();
        }
    }
}
