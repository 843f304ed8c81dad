/*
 * Lists account log entries for the admin back office, filtered by key, date range, log type, car
 * type and city, with totals over the filtered set and paging. Page_Load binds the car type list
 * first. InitSearch then either builds the filter set from the form through LoadSearch or restores
 * it from Session under pageCode, and both paths end in BindData. BindData turns the raw searchDic
 * into the service filter dic, computes the totals and the driver amount, and binds one page to
 * rptList. The public Get… helpers are called per row to resolve city, payment type, transaction
 * number, discount and name link from orders and users.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Model;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using RENVENIX.Content;
using static RENVENIX.Common.DTEnums;
using System.Data;

namespace RENVENIX.Web.admin.other
{
    public class liushuifalse_list : ManagePage
    {
        /// <summary>
        /// Car type name that BindData resolves to a code and applies as a fixed filter for
        /// accounts that pass the Export role check.
        /// </summary>
        public const string carType = "顺丰车";

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.TextBox txtStar;
        protected System.Web.UI.WebControls.TextBox txtEnd;
        protected System.Web.UI.WebControls.DropDownList ddlType;
        protected System.Web.UI.WebControls.DropDownList ddlOpenCar;
        protected System.Web.UI.WebControls.CheckBox isCheckArea;
        protected System.Web.UI.HtmlControls.HtmlSelect selProvince;
        protected System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected System.Web.UI.WebControls.HiddenField hfCity;
        protected System.Web.UI.WebControls.HiddenField hfId;
        protected System.Web.UI.WebControls.TextBox txtOpenCity;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnExport;
        protected System.Web.UI.WebControls.Label lbamount;
        protected System.Web.UI.WebControls.Repeater rptList;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
        public string pageCode = "liushuifalse_list";
        /// <summary>
        /// Raw search values keyed page, key, star, end, type, cartype, city and, only when the
        /// area box was ticked, check. The dictionary is stored in Session under pageCode between
        /// requests. A new instance is created on each request, so a postback search starts empty.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// True when the signed-in admin's user name contains "admin" in any letter case; while it
        /// is false, GetLinkUrlByType returns plain names instead of edit links.
        /// </summary>
        public bool isAdminControl = false;
        /// <summary>
        /// These sums cover the whole filtered set, not just the current page, and are set by
        /// BindData on each bind.
        /// </summary>
        public decimal totalBrokeage = 0.0m;
        public decimal totalWithdraw = 0.0m;
        public decimal totalAmount = 0.0m;
        public decimal totalDisCountAmount = 0.0m;

        protected void Page_Load(object sender, EventArgs e)
        {
            // 特定账号添加导出功能权限
            if(ChkUserRole(pageCode, ActionEnum.Export.ToString()))
            {
                // Accounts passing the Export role check are the same ones BindData restricts to
                // the carType car type; for them the export button is hidden.
                this.btnExport.Visible = false;
            }

            if (!IsPostBack)
            {
                
                // A number passed as ?no= replaces any saved search. Clearing the session entry
                // makes InitSearch go through LoadSearch, which reads txtKey, so this value
                // becomes the search key.
                string key = DTRequest.GetString("no");
                if (!string.IsNullOrEmpty(key))
                {
                    searchDic["key"] = key;
                    Session[pageCode] = null;
                    txtKey.Text = key;
                }

                
                //绑定下啦车型
                DropDownListBind();
                // Runs after DropDownListBind so the car type items already exist when InitSearch
                // selects the saved cartype by value.
                InitSearch();
                // Re-applies the area state after InitSearch: a ticked area box restores the
                // hidden city field, otherwise the saved city is selected in selCity.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    this.hfCity.Value = searchDic["city"];
                    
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

        /// <summary>
        /// Sets isAdminControl, then either builds a new search (on first visit or after ?no=) or
        /// restores the saved one into the controls before binding. The restore path reads key,
        /// star, end, type and city directly, which LoadSearch always writes, while cartype and
        /// check are checked for presence first. A ?page= value replaces the saved page, so pager
        /// links keep all the other filters.
        /// </summary>
        private void InitSearch()
        {
            //写死admin  所以将后台的所有账号用户类型值改为（admin）这样权限就没有了
            if(GetAdminInfo().user_name .ToLower().Contains("admin"))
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

               

                if (searchDic.ContainsKey("cartype"))
                {
                    // Selects by value through the item index, so a saved code picks the matching
                    // entry of the list bound in DropDownListBind.
                    ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["cartype"]));
                }
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    this.isCheckArea.Checked = true;
                    this.hfCity.Value = searchDic["city"];

                }
                else
                {
                    selCity.Value = searchDic["city"];

                }

                BindData();
            }
        }

        /// <summary>
        /// 获取司机的优惠金额
        /// </summary>
        /// <param name="no">订单号</param>
        /// <param name="type">流水类型</param>
        /// <returns></returns>
        public string GetAccountDiscount(object no, object type)
        {
            // Returns the order's discount as text only for log type "1" with a non-zero
            // discountAmount. An unknown order number, any other type or a zero discount all yield
            // an empty string, so the cell stays blank.
            string discountAmount = string.Empty;
            OrderService oodrSevice = new OrderService();
            Order model = oodrSevice.FirstOrDefault(" where orderNo=@0", no);
            if (model != null)
            {
                if (type?.ToString() == "1")
                {
                    if (model != null && model.discountAmount != 0)
                    {
                        discountAmount = model.discountAmount.ToString();
                    }
                }
            }
            return discountAmount;
        }

        /// <summary>
        /// Captures the form into searchDic starting at page 1, saves it in Session and binds.
        /// btnSearch_Click calls it, so every new search goes back to the first page. The city is
        /// taken from hfCity in both area modes.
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
            
            
            // check is added only when the box is ticked; because searchDic is new on each
            // request, an unticked box simply leaves the key absent.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            
            Session[pageCode] = searchDic;

            if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
            {
                this.isCheckArea.Checked = true;
                this.hfCity.Value = searchDic["city"];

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

        /// <summary>
        /// Translates searchDic into the filter dictionary dic that every AccountLogService call
        /// here uses, so the four totals, the driver amount and the listed page all cover the same
        /// rows. The totals are taken over all filtered rows, while Page returns only one page of
        /// them.
        /// </summary>
        public void BindData()
        {
            // The saved page wins over the query string, and ToInt is given 1 as its fallback.
            int pageIndex = (searchDic.ContainsKey("page") ? searchDic["page"] : DTRequest.GetString("page")).ToInt(1);
            // Page size comes from the cookie written by txtPageNum_TextChanged, and is 10 when
            // the cookie is missing or not positive.
            int pageSize = GetPageSize(10);

            Dictionary<string, string> dic = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("key", searchDic["key"]);
            }

            if (!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime dt;
                // The parsed date goes into dic as text; the raw input is not passed on.
                DateTime.TryParse(searchDic["star"], out dt);
                dic.Add("star", dt.ToString());
            }

            if (!string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime dt;
                DateTime.TryParse(searchDic["end"], out dt);
                // The end bound is moved one day later so entries made during the chosen end day
                // still fall below it; a date-only end day D becomes the start of D+1.
                dic.Add("end", dt.AddDays(1).ToString());
            }
            // Negative type values, such as -1, add no type filter.
            if (searchDic["type"].ToInt() > -1)
            {
                dic.Add("type", searchDic["type"]);
            }

            if(ChkUserRole(pageCode, ActionEnum.Export.ToString())) //如果是特定账号进来这个页面
            {
                // Accounts passing the Export role check are limited to the car type named by
                // carType. The chained ?. leaves the value null when no car type has that name.
                dic.Add("carType", (new CarTypeDictionaryService()?.GetCarIdByName(carType)?.code)?.ToString());
            }

            // Skips an empty value and the placeholder entry with code -1 that DropDownListBind
            // inserts.
            if (searchDic.ContainsKey("cartype") && (!searchDic["cartype"].Equals("") && !searchDic["cartype"].Equals("-1")))
            {
                dic.Add("cartype", searchDic["cartype"]);
            }
            
            Manager m = ManagerUtils.GetCurrentUser();
            // With the area box ticked, a real city choice (not empty, "0" or the placeholder
            // text) is looked up by id and filtered by name. Admins with an area list get that
            // city only if it is in their list, otherwise mycity is set to "1". Admins without an
            // area list can pick any city. With the box unticked, an admin with an area list is
            // limited to that list through mycity.
            if (isCheckArea.Checked)
            {
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0" && searchDic["city"] != "请选择")
                {
                    // GetModel is given the city id from hfCity; the filter receives the city
                    // name, not the id.
                    string currentCity = (new CityService()).GetModel(searchDic["city"].ToInt()).name;//获取城市
                    
                    if (!string.IsNullOrEmpty(m.areaname))
                    {
                        if (m.areaname.Contains(currentCity))
                        {
                            dic.Add("city", currentCity);
                        }
                        else
                        {
                            dic.Add("mycity", "1");
                        }
                    }
                    else
                    {
                        dic.Add("city", currentCity);
                    }
                }
            }
            else
            {
                if (m.areaname != null)
                {
                    dic.Add("mycity", m.areaname);
                }
            }
            //基本佣金
            totalBrokeage = (new AccountLogService()).GetTotalBrokeage(dic, -1);
            //提现的总金额
            totalWithdraw = (new AccountLogService()).GetTotalWithdraw(dic, -1);
            //收入的总金额
            totalAmount = (new AccountLogService()).GetTotalAmount(dic, -3);
            //优惠券总金额
            totalDisCountAmount =(new AccountLogService()).GetTotalDiscountAmount(dic);

            //调度查询 司机本人的金额
            decimal driverAmount = 0.0m;
            // The driver amount line is filled only when a search key is set; otherwise the label
            // is cleared rather than hidden.
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                driverAmount = (new AccountLogService()).GetDriverAmount(dic);
                lbamount.Visible = true;
                lbamount.Text = "司机金额：" + driverAmount.ToString();
            }
            else
            {
                lbamount.Visible = true;
                lbamount.Text = "";
            }

            // Newest entries come first. The pager links are built from a page={0} template, so
            // each link reloads this page with a new page number, which InitSearch writes into the
            // saved search.
            Page<AccountLog> data = (new AccountLogService()).Page(pageIndex, pageSize, dic, " order by createtime desc");
            rptList.DataSource = data.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            string pageUrl = Utils.CombUrlTxt("liushuifalse_list.aspx", "page={0}", "__id__");
            this.PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, data.TotalItems, pageUrl, 8);
        }
        /// <summary>
        /// 获取流水类型名称
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetTypeName(string type)
        {
            // Maps the log type code to its display label; any code without a case, such as "3",
            // gets the withdrawal label.
            string typeName;
            switch (type)
            {
                case "1":
                typeName = "线上(收入)";
                    break;
                case "2":
                    typeName = "线下(收入)";
                    break;
                case "4":
                    typeName = "代言人线上(收入)";
                    break;
                case "5":
                    typeName = "代言人提现";
                    break;
                case "6":
                    typeName = "平台奖励司机";
                    break;
                case "7":
                    typeName = "车贴奖励";
                    break;
                case "8":
                    typeName = "司机推荐奖励";
                    break;
                case "9":
                    typeName = "系统扣款";
                    break;
                case "10":
                    typeName = "用车信息费";
                    break;
                case "11":
                    typeName = "系统退款";
                    break;
                default:
                    typeName = "提现";
                    break;
            };
            return typeName;
        }

        /// <summary>
        /// 获取订单完成地点
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public string GetFinishedOrderLocationCity(object orderNo,object userId)
        {
            // Uses the order's area name when an order number is given, otherwise the user's city.
            // An unknown order or user gives null, and any exception gives an empty string.
            string cityName;
            try
            {
                //订单号不为null
                if (!string.IsNullOrEmpty(orderNo?.ToString()))
                {
                    Order order = (new OrderService()).GetOrderByOrderNo(orderNo?.ToString());//获取订单信息
                    cityName = order?.areaName;
                }
                else//为空 根据userid查找，目前只有查询代言人信息的时候就调用该方法
                {
                    UserBusiness user = (new UserBusinessService()).GetById(userId?.ToString());
                    cityName = user?.city;
                }
            }
            catch (Exception ex)
            {
                cityName = "";
            }
            return cityName;
        }

        /// <summary>
        /// 获取订单完成地点
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public string GetFinishedOrderLocationCity(object userId)
        {
            // Performs the same user lookup as the userId branch of the two-argument overload,
            // with the same null and exception results.
            string cityName;
            try
            {
               
                    UserBusiness user = (new UserBusinessService()).GetById(userId?.ToString());
                    cityName = user?.city;
                
            }
            catch (Exception ex)
            {
                cityName = "";
            }
            return cityName;
        }

        /// <summary>
        /// 获取订单交易类型
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public string GetFinishedOrderOrderTransType(object orderNo,object fromUser)
        {
            // When an order is found by number, its payType decides. Without one, the payment text
            // in fromUser decides: text containing the first label gives 1, the second gives 2,
            // and anything else gives 0. For example, no order plus a fromUser containing "支付宝"
            // passes 2 to GetPayOrderType. Exceptions give an empty string.
            string orderTransType;
            try
            {
                Order order = (new OrderService()).GetOrderByOrderNo(orderNo?.ToString());//获取订单信息
                int type = 0;
                if(fromUser!=null&&!string.IsNullOrEmpty(fromUser.ToString()))
                {
                    string fromuser = fromUser.ToString();
                    if (fromuser.Contains("微信"))
                    {
                        type = 1;
                    }
                    else if(fromuser.Contains("支付宝"))
                    {
                        type = 2;
                    }
                    
                }
                orderTransType = GetPayOrderType(order?.payType ?? type);
            }
            catch (Exception ex)
            {
                orderTransType = "";
            }
            return orderTransType;
        }


        /// <summary>
        /// 获取订单交易号
        /// </summary>
        /// <param name="outTransNo"></param>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public string GetFinishedOrderOrderTransNo(object outTransNo,object orderNo,object type)
        {
            // A non-empty outTransNo is used as is. Only when it is empty is the order's transNo
            // looked up, which gives null for an unknown order and an empty string on an
            // exception.
            string orderTransNo;
            try
            {
                if(!string.IsNullOrEmpty(outTransNo?.ToString()))
                {
                    orderTransNo = outTransNo.ToString();
                          
                }
                else
                {
                    Order order = (new OrderService()).GetOrderByOrderNo(orderNo?.ToString());//获取订单信息
                    orderTransNo = order?.transNo;
                }
            }
            catch (Exception ex)
            {
                orderTransNo = "";
            }
            return orderTransNo;
        }

        /// <summary>
        /// 超链接
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="type">流水类型</param>
        /// <returns></returns>
        public string GetLinkUrlByType(string userid, string type, object username)
        {
            string url = string.Empty;
            // The user and city lookup runs on every call, before the admin check.
            var user = new UserBusinessService()?.GetById(userid);
            var city = user?.city;

            //先判断账号是否为非管理员账号
            if (!isAdminControl)
            {
                // Non-admin views get only the HTML-encoded name with no link, or an empty string
                // for a null name.
                return HttpUtility.HtmlEncode(username?.ToString()??"");
            }

            // Types "4" and "5" link to the endorser edit page and show the name in angle
            // brackets; every other type links to the driver edit page and passes the user's city
            // along.
            switch (type)
            {
                case "4":
                    url = "<a href ='../other/endorserSettings/endorser_edit.aspx?id=" + userid + "'>&lt;"+HttpUtility.HtmlEncode(username?.ToString())+"&gt;</a>";
                    break;
                case "5":
                    url = "<a href ='../other/endorserSettings/endorser_edit.aspx?id=" + userid + "'>&lt;" + HttpUtility.HtmlEncode(username?.ToString()) + "&gt;</a>";
                    break;
                default:
                    url = "<a href ='../user/driver_edit.aspx?id=" + userid + "&city="+ city +"'>" + HttpUtility.HtmlEncode(username?.ToString()) + "</a>";
                    break;
            }
            return url;
        }

        #region txtPageNum_TextChanged 修改每页显示条数
        /// <summary>
        /// A positive whole number is saved as the page-size cookie under pageCode; anything else
        /// leaves the cookie unchanged. The redirect reloads the page as a GET, so the saved search
        /// is restored and bound again with the new size.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int num;
            if (int.TryParse(txtPageNum.Text.Trim(), out num))
            {
                if (num > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", num.ToString(), 4 * 3600);
                }
            }
            Response.Redirect("liushuifalse_list.aspx");
        }

        /// <summary>
        /// Reads the page-size cookie: "25" gives 25, while a missing cookie, "0" or "abc" gives
        /// _default_size.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int page;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out page))
            {
                if (page > 0)
                {
                    return page;
                }
            }
            return _default_size;
        }
        #endregion

        /// <summary>
        /// 绑定下啦车型
        /// </summary>
        private void DropDownListBind()
        {
            // The placeholder goes in at index 0 with code -1, which BindData treats as no car
            // type filter. The local carType hides the class constant inside this method.
            List<CarTypeDictionary> caryTypeList = new CarTypeDictionaryService().GetCarListByStatus();
            CarTypeDictionary carType = new CarTypeDictionary();
            carType.code = -1;
            carType.name = "请选择车型";
            caryTypeList.Insert(0, carType);
            this.ddlOpenCar.DataSource = caryTypeList;
            this.ddlOpenCar.DataTextField = "name";
            this.ddlOpenCar.DataValueField = "code";
            this.ddlOpenCar.DataBind();
        }
    }
}
