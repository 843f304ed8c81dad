/*
 * Lists NoOpenOrder records page by page, filtered by shipper phone, car type, driver terminal
 * type, an optional city, and a date range on a chosen time column that also sets the sort. Search
 * state is a string dictionary saved in session under pageCode. LoadSearch builds it from the
 * controls, InitSearch restores it and pushes it back into the controls, and BindData turns it
 * into service criteria and fills orderList and the pager. Page_Load runs BindCarDropData before
 * InitSearch so the car dropdown has items to select. The page size comes from a cookie that
 * txtPageNum_TextChanged writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class noopenorder_list : ManagePage
    {
        public string pageCode = "noopenorder_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<NoOpenOrder> orderList = new List<NoOpenOrder>();
        /// <summary>
        /// Column used for both the sort and the date range; it starts as createTime, and BindData
        /// changes it from the saved "OrderByWay" choice.
        /// </summary>
        private string OrderByWay = "createTime";
        public bool isAdminControl = false;

        public int type = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Case-sensitive here: a user name containing only "Admin" does not set the flag.
            if (this.GetAdminInfo().user_name.Contains("admin"))
            {
                this.isAdminControl = true;
            }

            if (!IsPostBack)
            {
                BindCarDropData();
                InitSearch();
            }

        }

        private void InitSearch()
        {
            if (Session[this.pageCode] == null)
            {
                LoadSearch();
            }
            else
            {


                searchDic = Session[this.pageCode] as Dictionary<string, string>;
                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // FindByValue returns null for an unknown value, and IndexOf(null) then gives -1,
                // which clears the selection.
                if (searchDic.ContainsKey("car")){
                    ddlCar.SelectedIndex = ddlCar.Items.IndexOf(ddlCar.Items.FindByValue(searchDic["car"]));
                }
                //司机终端类型
                ddlTerminalType.SelectedValue = searchDic["TerminalType"];


                this.txtKey.Text = searchDic["key"];
                //订单排序方式
                this.dllOrderWay.SelectedValue = searchDic["OrderByWay"];
               

                this.txtStar.Text = searchDic["star"];
                this.txtEnd.Text = searchDic["end"];
                // The saved "check" flag decides where the city goes: when it is set, the checkbox
                // is ticked and the hidden field gets the city; otherwise the select does.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    this.hfCity.Value = searchDic["city"];
                }
                else {
                    this.selCity.Value = searchDic["city"];
                }
                

                BindData();
            }
        }

      

        private void LoadSearch()
        {
            searchDic["car"] = ddlCar.SelectedValue;
            searchDic["key"] = this.txtKey.Text;
            searchDic["page"] = "1";
            searchDic["TerminalType"] = ddlTerminalType.SelectedValue;
            searchDic["OrderByWay"] = dllOrderWay.SelectedValue;

            searchDic["star"] = this.txtStar.Text;
            searchDic["end"] = this.txtEnd.Text;
            // A hidden city value of "0" is replaced by a fixed default code before saving.
            searchDic["city"] = hfCity.Value == "0" ? "101001": hfCity.Value;
            // "check" is written only when the box is ticked.
            if (isCheckArea.Checked)
            {
                searchDic["check"] = "1";
            }
            Session[this.pageCode] = searchDic;

            BindData();
        }

        public void BindData()
        {

            // Reads the page only from the dictionary; InitSearch has already copied any page from
            // the query string into it.
            int page = searchDic["page"].ToInt(1);
            int pageSize = GetPageSize(10);
            Dictionary<string, string> dic = new Dictionary<string, string>();

            if (!String.IsNullOrEmpty(searchDic["key"]))
            {
                dic.Add("shipperTel", searchDic["key"]);
            }

            // The placeholder code -1 from BindCarDropData fails this test, so choosing "用车类型"
            // sends no car filter.
            if (searchDic["car"].ToInt() > -1)
            {
                dic.Add("carType", searchDic["car"]);
            }
           
            //司机终端类型
            if(searchDic["TerminalType"].ToInt() > -1)
            {
                dic.Add("TerminalType", searchDic["TerminalType"]);
            }
            //订单排序方式
            if (searchDic["OrderByWay"].ToInt() > -1)
            {
                // 1 selects createTime, 2 bookTime and 3 finishTime; any other value keeps the
                // current column, createTime.
                if (searchDic["OrderByWay"].ToInt() == 1)
                {
                    OrderByWay = "createTime";
                }
                else if (searchDic["OrderByWay"].ToInt() == 2)
                {
                    OrderByWay = "bookTime";
                }
                else if (searchDic["OrderByWay"].ToInt() == 3)
                {
                    OrderByWay = "finishTime";
                }
            }


            if (!String.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "0")
            {
                // The city filter applies only when the checkbox is ticked; the saved value is
                // read as a city id, and that city's name is sent.
                if (isCheckArea.Checked)
                {
                    var city = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    
                    dic.Add("city",city);
                }
            }
            if (!String.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime date;
                DateTime.TryParse(searchDic["star"], out date);
                // The bound carries the column name: choice 2 sends "bookTime," followed by the
                // parsed start date.
                dic.Add("star", OrderByWay+ "," + date.ToString());
            }
            if (!String.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime date;
                DateTime.TryParse(searchDic["end"], out date);
                // The end date moves one day forward so the whole last day falls inside the range.
                dic.Add("end", OrderByWay+ "," + date.AddDays(1).ToString());
            }
            
                
            

            // Sorts newest first by the same column that the date range uses.
            var pager = new NoOpenOrderService().Page(page, pageSize, dic, " order by " + OrderByWay + " desc");


            this.txtPageNum.Text = pageSize.ToString();
            orderList = pager.Items;

            //绑定页码
            string pageUrl = Utils.CombUrlTxt("noopenorder_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, pager.TotalItems, pageUrl, 8);

        }

        private void BindCarDropData()
        {
            var carList = new CarTypeDictionaryService().GetList().ToList();
            // The placeholder goes first with code -1, which BindData reads as no car filter.
            carList.Insert(0, new CarTypeDictionary
            {
                code = -1,
                name = "用车类型"
            });
            ddlCar.DataSource = carList;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();

        }

        public string GetCarNameByCode(int code)
        {
            return new CarTypeDictionaryService().GetModelByCarCode(code.ToString())?.name;

        }

        public string GetWorkerNameByCode(int code)
        {
            return new WorkerTypeDictionaryService().GetModelByWorkerCode(code.ToString())?.name;

        }

        /// <summary>
        /// 判断当前 是否下单
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string GetStatusMsg(int status, DateTime dt, String tel)
        {

            string msg = "未下单";
            // One service lookup per call by time and phone; a found order gives "已下单", otherwise
            // "未下单".
            Order order = new OrderService().GetHasOrderInfo(dt, tel);
            if (order != null)
            {
                msg = "已下单";
            }
            return msg;
        }




        /// <summary>
        /// 自定义每页条数-跳转页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pageSize;
            // Non-numeric, zero or negative input leaves the cookie unchanged.
            if (int.TryParse(this.txtPageNum.Text.Trim(), out pageSize))
            {
                if (pageSize > 0)
                {
                    Utils.WriteCookie(this.pageCode, "RENVENIXPage", pageSize.ToString(), 14400);
                }
            }
            // The redirect is a fresh GET, so InitSearch reloads the saved search with the new
            // size.
            Response.Redirect("noopenorder_list.aspx");
        }

        private int GetPageSize(int _default_size)
        {
            int pageSizeCache;
            // Reads the size saved under this page's code; a missing, non-numeric, zero or
            // negative value gives the default.
            if (int.TryParse(Utils.GetCookie(this.pageCode, "RENVENIXPage"), out pageSizeCache))
            {
                if (pageSizeCache > 0)//页码合法时
                {
                    return pageSizeCache;
                }
            }
            return _default_size;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Rebuilds the search from the controls and restarts at page 1.
            LoadSearch();
        }
    }
}
