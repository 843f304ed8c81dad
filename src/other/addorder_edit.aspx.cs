/*
 * An admin page that places a group order for several cars from one form. Page_Load fills the area
 * name list and parses the start and end addresses from hidden JSON fields. The submit handler
 * then runs a fixed chain that passes data through instance fields: InitControl and GetAddressInfo
 * fill the raw fields, ValidateOrderInfo turns them into ordergroup, ParserOrderInfo builds
 * addOrderInput from ordergroup, and ConfirmOrderInfo saves the group and one order per car. Any
 * exception in the chain is logged and shown to the user through JscriptMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Enums;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;
using RENVENIX.Content.Dto;
using static RENVENIX.Common.DTEnum;
using WxPayAPI;

namespace RENVENIX.Web.admin.other
{
    public partial class addorder_edit : ManagePage
    {
        public Discount model = new Discount();
        /// <summary>
        /// Filled by LoadAddCase on every request with the names of areas whose status is 1, in
        /// cityId order.
        /// </summary>
        public List<string> areaList = new List<string>();
        string city = string.Empty;
        int carType = 1;
        /// <summary>
        /// Only a placeholder; InitControl overwrites it from txtStar before it is used.
        /// </summary>
        DateTime OrderTime = DateTime.Now.AddDays(-1);
        string startAddress = string.Empty;
        string startTitle = string.Empty;
        Decimal startlat = 0;
        Decimal startlng = 0;

        /// <summary>
        /// Nothing on this page assigns the stop fields, so the OrderGroup gets empty text and zero
        /// coordinates for the stop.
        /// </summary>
        string stopAddress = string.Empty;
        string stopTitle = string.Empty;
        Decimal stoplat = 0;
        Decimal stoplng = 0;

        string endAddress = string.Empty;
        string endTitle = string.Empty;
        Decimal endlat = 0;
        Decimal endlng = 0;

        int carCount = 0;
        /// <summary>
        /// This is the amount for one car; ValidateOrderInfo multiplies it by carCount to get the
        /// group total.
        /// </summary>
        Decimal totalAmount = 0.0M;
        string orderTitle = string.Empty;
        string remorks = string.Empty;
        /// <summary>
        /// Keyed by car number, from 1 to carCount, holding the result of each AddGroupOrder call.
        /// </summary>
        SortedDictionary<int, object> orderList = new SortedDictionary<int, object>();
        string userId = string.Empty;
        string groupId = string.Empty;
        private OrderGroup ordergroup;
        private AddOrderInput addOrderInput;
        private Guid packageid;


        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, so the address fields are already parsed before
            // btnSubmit_Click parses them again.
            LoadAddCase();
        }

        private void InitControl()
        {
            // An empty start time defaults to now, in a format that DateTime.Parse below can read
            // back.
            if (string.IsNullOrEmpty(txtStar.Text.ToString()))
            {
                txtStar.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            }
            // Convert.ToInt32 and Convert.ToDecimal throw on text that is not a number, and
            // btnSubmit_Click catches the exception.
            carType = Convert.ToInt32(rbCarType.SelectedItem.Value);
            carCount = Convert.ToInt32(txtCarCount.Text);
            OrderTime = DateTime.Parse(txtStar.Text.ToString());
            totalAmount = Convert.ToDecimal(txtOrderAmounts.Text.ToString());

            remorks = txtRemorks.Text;
            orderTitle = txtTitle.Text;
            // If a phone is given but no shipper matches it, userId stays empty and
            // ValidateOrderInfo rejects the order.
            if (!string.IsNullOrEmpty(txtClientUser.Text))
            {
                UserShipper classModel = new UserShipperService().GetByTel(txtClientUser.Text);
                if (classModel != null)
                {
                    userId = classModel.id.ToString();
                }
            }
            else
            {
                // A fixed id is used as the client when the phone box is empty.
                userId = "216E91E5-AD6A-4E4D-8121-81567B881D5C";
            }
        }

        private void LoadAddCase()
        {
            var areas = new AreaService().GetList().Where(m => m.status == 1).OrderBy(m => m.cityId);
            foreach (var area in areas)
            {
                areaList.Add(area.name);
            }
            GetAddressInfo();
        }

        private void GetAddressInfo()
        {
            city = hfArea.Value;
            string startJson = txtStartAdressJson.Value.ToString();
            string endJson = txtEndAdressJson.Value.ToString();
            // Index 0 fills the start fields and index 1 fills the end fields.
            ParserAddressJson(startJson, 0);
            ParserAddressJson(endJson,1);
        }
        /// <summary>
        /// Expects an object with "name", "address" and "location" keys, where location is
        /// "lng,lat". For example, "120.1,30.2" gives lng 120.1 and lat 30.2. A missing key throws
        /// when ToString is called on the null result.
        /// </summary>
        private void ParserAddressJson(string json, int type)
        {
            if (!string.IsNullOrEmpty(json))
            {
                Newtonsoft.Json.Linq.JObject address = Newtonsoft.Json.Linq.JObject.Parse(json);
                string title =address.GetValue("name").ToString();
                string name = address.GetValue("address").ToString();
                string[] loc = address.GetValue("location").ToString().Split(',');
                Decimal lon = Convert.ToDecimal(loc[0]);
                Decimal lat = Convert.ToDecimal(loc[1]);

                // If the title or the name is empty, the fields keep their earlier values, so
                // ValidateOrderInfo can still see empty addresses.
                if (!string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(name))
                {
                    switch (type)
                    {
                        case 0:
                            startAddress = name;
                            startTitle = title;
                            startlat = lat;
                            startlng = lon;
                            break;
                        case 1:
                            endAddress = name;
                            endTitle = title;
                            endlat = lat;
                            endlng = lon;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 验证下单数据
        /// </summary>
        /// <param name="result"></param>
        private void ValidateOrderInfo(out string result)
        {
            // An empty result means success, and in that case ordergroup has been built. Any other
            // result is a message, and ordergroup is left unchanged.
            try
            {
                if(string.IsNullOrEmpty(userId))
                {
                    result = "客户经理不存在,请验证";
                    return;
                }
                if(string.IsNullOrEmpty(city))
                {
                    result = "城市为空";
                    return;
                }
                if(string.IsNullOrEmpty(startAddress) || string.IsNullOrEmpty(startTitle)||string.IsNullOrEmpty(endAddress) ||string.IsNullOrEmpty(endTitle))
                {
                    result = "下单地址为空";
                    return;
                }

                // Commas in the city become spaces, so "A,B" is stored as "A B". That string is
                // also used for the package lookup and the order city. The total is per car: 500
                // with 3 cars gives 1500.
                ordergroup = new OrderGroup()
                {
                    areaName = city.Replace(',', ' '),
                    carCount = carCount,
                    status = 0,
                    createTime = OrderTime,
                    startAddress = startAddress,
                    startTitle = startTitle,
                    startlat = startlat,
                    startlng = startlng,

                    stopAddress = stopAddress,
                    stopTitle = stopTitle,
                    stoplat = stoplat,
                    stoplng = stoplng,

                    endAddress = endAddress,
                    endTitle = endTitle,
                    endlat = endlat,
                    endlng = endlng,

                    carType = carType,
                    totalAmount = totalAmount * carCount,

                    remark = remorks,
                    title = orderTitle
                };

                result = "";
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
        }

        /// <summary>
        /// 解析下单数据
        /// </summary>
        /// <returns></returns>
        private AddOrderInput ParserOrderInfo()
        {
            // A book time at least two hours ahead makes this a ManyBook order. With the time now
            // at 10:00, a booking at 12:30 is ManyBook and a booking at 11:00 stays Book.
            BookType booktype =  BookType.Book;
            if (ordergroup.createTime >= DateTime.Now.AddHours(2))
            {
                booktype = BookType.ManyBook;
            }
            // A non-empty list gives the id of its first package, and a null result gives a fresh
            // Guid. An empty list leaves packageid at its default value.
            var packages = new PackageService().GetCityPackage(ordergroup.areaName, 0);
            if (packages != null)
            {
                if (packages.Any())
                {
                    packageid = packages[0].id;
                }
            }
            else {
                packageid = Guid.NewGuid();
            }
            
            addOrderInput = new AddOrderInput()
            {
                Addresses = new List<OrderAddress>() {
                    new OrderAddress() { Type = OrderAddressType.LoadAddress, Name = ordergroup.startAddress, Title =ordergroup.startTitle, Lat = ordergroup.startlat, Lng = ordergroup.startlng },
                    new OrderAddress() { Type = OrderAddressType.UnloadAddress, Name = ordergroup.endAddress, Title =ordergroup.endTitle, Lat = ordergroup.endlat, Lng = ordergroup.endlng }
                },
                CarType = (CarType)(ordergroup.carType),
                City = ordergroup.areaName,
                TerminalType = 0,
                Packages = new List<OrderPackageInput>() {
                    new OrderPackageInput(){
                        Count=0,
                        Id=packageid
                    }
                },
                BookType = booktype,
                BookTime = ordergroup.createTime,
                NeedManual = 0,
                Remarks = ordergroup.remark
            };
            return addOrderInput;
        }

        /// <summary>
        /// 确认下单
        /// </summary>
        /// <returns></returns>
        private Boolean ConfirmOrderInfo()
        {
            // The id of the inserted group becomes the group key for every order and the groupId
            // used in the success redirect.
            var o = new OrderGroupService().Insert(ordergroup).ToString();
            groupId = o;
            // Runs carCount times. For 3 cars it adds orders under keys 1, 2 and 3. A count of
            // zero or less adds none.
            for (var i = 1; i < ordergroup.carCount + 1; i++)
            {
                if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(o))
                {
                    // The price label is the amount text, a slash, and the chosen unit text, for
                    // example "500/" followed by the unit text.
                    String price = txtOrderAmounts.Text.ToString() + "/" + ddlAmountDesc.SelectedItem.Text.ToString();
                    // Every order gets the same addOrderInput and the per-car totalAmount.
                    orderList.Add(i, new OrderService().AddGroupOrder(userId, addOrderInput, totalAmount, price, o));
                }
            }
            if (orderList.Count() > 0)
            {
                return true;
            }
            else
            {
                // The group is deleted when no order was created, so an empty group is not kept.
                new OrderGroupService().Remove(o);
                return false;
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // The order of calls matters, because each step reads the fields set by the step
                // before it.
                InitControl();
                GetAddressInfo();
                string result = "";
                ValidateOrderInfo(out result);
                if (string.IsNullOrEmpty(result))
                {
                    addOrderInput = ParserOrderInfo();
                    if (addOrderInput != null)
                    {
                        if (ConfirmOrderInfo())
                        {
                            JscriptMsg("下单成功！", "cargrouporder_list.aspx?groupId="+ groupId);
                        }
                    }
                }
                else {
                    // On a failed check the page reloads with the check message added after the
                    // general prompt.
                    JscriptMsg("请检查下单信息！" +result, "addorder_edit.aspx");
                }
             }
            catch (Exception ex)
            {
                // The full stack trace goes to the log, and the user sees only the exception
                // message.
                Log.Error(this.GetType().ToString(), "车队订单下单失败:" + ex.Message + "error:" + ex.StackTrace);
                JscriptMsg("下单失败！\r\n error:" + ex.Message, "cargrouporder_list.aspx");
            }

        }

      

        protected void linkButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 客户经理号码检测绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtClientUser_TextChanged(object sender, EventArgs e)
        {
            if (e.ToString().Length > 15)//避免无效的手机分配
            {
                // When a shipper is found, userId is set only for this request. InitControl does
                // the same lookup again on submit.
                var classModel = new UserShipperService().GetByTel(txtClientUser.Text);
                if (classModel == null)
                {
                    JscriptMsg("请先注册");
                }
                else
                    userId = classModel.id.ToString();
            }
        }

    }
}
