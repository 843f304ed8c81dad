/*
 * Counts orders that match the chosen filters (time span, order status, booking type, car type,
 * city) and exposes the result as sumCount. The filters live in Session under pageCode. The first
 * visit and each submit write the control values there through LoadSearch, while later first loads
 * restore them into the controls through InitSearch. BindData then turns the saved values into the
 * filter dictionary passed to OrderService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other
{
    public partial class orderdistinctdata_list : ManagePage
    {
        public string pageCode = "orderdistinctdata_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Number of orders found by the last BindData; 0 until BindData runs.
        /// </summary>
        public int sumCount = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Drop-downs are filled before InitSearch so that restored values have items to
                // select.
                BindCarDropData();
                InitSearch();
            }
        }

        /// <summary>
        /// 搜索条件初始化
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                ddlTime.SelectedValue = searchDic["time"];
                txtTimeSpan.Text = searchDic["timespan"];
                questionStatus.SelectedValue = searchDic["orderstatus"];
                ddlOrderType.SelectedValue = searchDic["ordertype"];

                if (searchDic.ContainsKey("car"))
                {

                    // For a value no longer listed, FindByValue yields null, IndexOf then gives -1
                    // and the selection is cleared.
                    ddlCar.SelectedIndex = ddlCar.Items.IndexOf(ddlCar.Items.FindByValue(searchDic["car"]));
                }

                if (searchDic.ContainsKey("city"))
                {

                    ddlCity.SelectedIndex = ddlCity.Items.IndexOf(ddlCity.Items.FindByValue(searchDic["city"]));
                }

                BindData();
            }
        }
        /// <summary>
        /// 添加搜索条件
        /// </summary>
        private void LoadSearch()
        {
            searchDic["time"] = ddlTime.SelectedValue;
            searchDic["timespan"] = txtTimeSpan.Text;
            searchDic["orderstatus"] = questionStatus.SelectedValue;
            searchDic["ordertype"] = ddlOrderType.SelectedValue;
            searchDic["car"] = ddlCar.SelectedValue;
            searchDic["city"] = ddlCity.SelectedValue;

            Session[pageCode] = searchDic;

            BindData();
        }

        public void BindData()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // -1 is the value of the placeholder entries, so only real choices add a filter.
            if (searchDic["car"].ToInt() > -1)
            {
                dic.Add("cartype", searchDic["car"]);
            }
            List<RENVENIX.Content.Model.Order> list;

            // Time mode 0 passes the text as a year, 1 reduces it to year-month, and 2 passes it
            // as a day. In mode 1, text that does not parse leaves t at DateTime.MinValue, which
            // gives "0001-01".
            if (searchDic["time"].ToInt() > -1)
            {
                if (searchDic["time"].ToInt() == 0)
                {
                    dic.Add("year", searchDic["timespan"]);
                }
                else if (searchDic["time"].ToInt() == 1)
                {
                    DateTime.TryParse(searchDic["timespan"], out var t);
                    dic.Add("month", t.ToString("yyyy-MM"));
                }
                else if (searchDic["time"].ToInt() == 2)
                {
                    dic.Add("day", searchDic["timespan"]);
                }
            }

            if (searchDic["ordertype"].ToInt() > -1)
            {
                dic.Add("bookType", searchDic["ordertype"]);
            }

            if (searchDic["orderstatus"].ToInt() > -1)
            {
                // Each status code maps to its own key, with the code itself as the value: 0
                // hungorder, 1 finishedorder, 2 cancelorder.
                if (searchDic["orderstatus"].ToInt() == 0)
                {
                    dic.Add("hungorder", searchDic["orderstatus"]);
                }
                else if (searchDic["orderstatus"].ToInt() == 1)
                {
                    dic.Add("finishedorder", searchDic["orderstatus"]);
                }
                else if (searchDic["orderstatus"].ToInt() == 2)
                {
                    dic.Add("cancelorder", searchDic["orderstatus"]);
                }
            }

            // "请选择" is both the text and the value of the placeholder city added in
            // BindCarDropData.
            if (searchDic["city"]!= "请选择")
            {
                dic.Add("areaname", searchDic["city"]);
            }

            list = new OrderService().OrderDiscountDataPage(dic, "");

            // Only the count of the returned list is kept; the orders themselves are not stored.
            sumCount = list.Count;
            
        }

        private void BindCarDropData()
        {
            List<CarTypeDictionary> carlist = (new CarTypeDictionaryService()).GetList().ToList();
            #region 车型数据
            carlist.Insert(
                   0,
                   new CarTypeDictionary()
                   {
                       code = -1,
                       name = "车类型"
                   });
            ddlCar.DataSource = carlist;
            ddlCar.DataTextField = "name";
            ddlCar.DataValueField = "code";
            ddlCar.DataBind();
            #endregion

            #region 城市数据
            // Cities use their name as both text and value, so the city filter works by name.
            var cityList = (new AreaService()).GetAreaListByStatus();
            cityList.Insert(
                   0,
                   new Area()
                   {
                       name = "请选择"
                   });

            ddlCity.DataSource = cityList;
            ddlCity.DataTextField = "name";
            ddlCity.DataValueField = "name";
            ddlCity.DataBind();
            #endregion
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Submit re-reads all controls, replaces the saved search and binds again.
            LoadSearch();
        }
    }


}
