/*
 * Edits an existing employment order. The first GET loads the order by "orderNo", shows its status
 * and remark, and lists its applications. On submit, the order is re-read by the number kept in
 * the hidden field, only the remark and status are overwritten and saved, and the page reloads the
 * same order.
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
    public partial class usertblOrder_edit : ManagePage
    {
        public EmployOrder employOrderModel = new EmployOrder();
        public List<EmployApply> OrderList = new List<EmployApply>();
        protected void Page_Load(object sender, EventArgs e)
        {
            var orderNo = DTRequest.GetString("orderNo");
            if (!IsPostBack)
            {
                hidValue.Value = orderNo;
                employOrderModel = new EmployOrderService().GetByNo(orderNo);
                // The order's status must match one of the rbZhuxiao item values, or ASP.NET
                // throws when setting SelectedValue.
                rbZhuxiao.SelectedValue = employOrderModel.status.ToString();
                txtSpecialWorker.Text = employOrderModel.remark;
                OrderList = new EmployApplyService().GetEmployApplyListByNo(employOrderModel.orderNo.ToString());
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // The number comes from the hidden field set on the first GET, not from the query
            // string.
            var orderNo = hidValue.Value;
            employOrderModel = new EmployOrderService().GetByNo(orderNo);
            employOrderModel.remark = txtSpecialWorker.Text;
            // int.Parse throws when no radio item is selected, because SelectedValue is then
            // empty.
            employOrderModel.status = int.Parse(rbZhuxiao.SelectedValue);
            new EmployOrderService().Save(employOrderModel);
            JscriptMsg("修改成功！", "usertblOrder_edit.aspx?orderNo=" + orderNo);



        }
    }
}
