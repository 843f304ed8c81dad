/*
 * Creates a new employment order from an admin form. The first GET fills the city dropdown from
 * CityService.getNameList. On submit, the shipper is the user found by a fixed phone number, and
 * the order is built from the form fields with zero counters, zero coordinates and terminalType 8.
 * The order is then inserted and the page moves to usertblOrder_edit for the new order number. Any
 * failure is rethrown as a single exception whose message starts with "下单失败:".
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public partial class usertblAddOrder_edit : ManagePage
    {
        public EmployOrder employOrderModel = new EmployOrder();
        public List<EmployApply> OrderList = new List<EmployApply>();
        protected void Page_Load(object sender, EventArgs e)
        {
            var orderNo = DTRequest.GetString("orderNo");
            if (!IsPostBack)
            {
                // The hidden field keeps the query's order number across postbacks; the submit
                // handler does not read it.
                hidValue.Value = orderNo;
                List<City> CityList = new CityService().getNameList("北京市");
                foreach (var item in CityList)
                {
                    this.ddlCity.Items.Add(new ListItem() { Value = item.name, Text = item.name });
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                //假定的司机userId
                var model = new UsertblService().GetByTel("13000000000");
                // If no user has that phone number, this exception is caught below and rewrapped
                // like any other failure.
                if (model == null)
                {
                    throw new Exception("用户未登录");
                }
                EmployOrder order = new EmployOrder();
                order.orderNo = Utils.GetOrderNumber();
                order.city = this.ddlCity.SelectedValue;
                order.workerType = StringExt.ToInt(ddlWorkerType.SelectedValue);
                var type = new ZWorkerTypeDictionaryService().GetModelByWorkerCode(ddlWorkerType.SelectedValue);
                order.shipperId = model.id;
                order.shipperName = model.name;
                order.shipperTel = model.tel;
                // When no dictionary entry matches the worker code, workerTypeId keeps its default
                // and the name falls back to "搬运工".
                if (type != null) order.workerTypeId = type.id;
                order.workerTypeName = type == null ? "搬运工" : type.name;
                order.unitName = ddlUnit.SelectedValue;
                // decimal.Parse and the DateTime.Parse below throw on empty or malformed input, so
                // nothing is inserted and the catch block reports the error.
                order.salary = decimal.Parse(txtPrice.Text);
                order.employType = StringExt.ToInt(ddlYgType.SelectedValue);
                order.recruitTime = txtRecruitTime.Text;
                order.labels = txtLables.Text;
                order.title = txtTitle.Text;
                order.recruitType = ddlZgType.SelectedValue;
                order.browseCount = 0;
                order.applyCount = 0;
                order.addressTitle = txtAddressTitle.Text;
                order.detailAddress = txtAddressDetail.Text;
                order.lng = 0;
                order.lat = 0;
                order.createTime = DateTime.Now;
                order.endTime = DateTime.Parse(txtEnd.Text);
                order.finishTime = DateTime.Now;
                order.terminalType = 8;   //客户端类型
                order.remark = txtSpecialWorker.Text;
                // The radio value is stored as the status number and converted by StringExt.ToInt.
                order.status = StringExt.ToInt(rbZhuxiao.SelectedValue); //0随时下架 1 长期有效
                new EmployOrderService().Insert(order);
                JscriptMsg("下单成功！", "usertblOrder_edit.aspx?orderNo=" + order.orderNo);
            }
            catch (Exception ex)
            {
                // The original message and stack trace are folded into the new message, so the
                // error page shows both.
                throw new Exception("下单失败:" + ex.Message + ex.StackTrace);
            }


        }
    }
}
