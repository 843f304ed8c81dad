/*
 * Admin page for viewing and editing one invoice's title and tax code. On first load it checks
 * view permission, loads the invoice and its orders, fills the text boxes and keeps the invoice id
 * in a hidden field. The public fields and label helpers are read by the page markup. On submit
 * the invoice is fetched again by that hidden id, so the edits go onto the stored record.
 */
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class invoice_edit : ManagePage
    {
        public Invoice invoice = new Invoice();
        public bool isCanLink = false;
        public List<Order> orderList = new List<Order>();

        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel("invoice_list", DTEnums.ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                string id = DTRequest.GetString("id");
                invoice = new InvoiceService().GetModel(id);
                if (invoice == null)
                {
                    // An empty Invoice takes the place of a missing record, so the order lookup
                    // and text boxes below still have an object to read.
                    invoice = new Invoice();
                }
                orderList = new OrderService().GetOrderListByNo(invoice.orderNo);
                txtcode.Text = invoice.taxCode;
                txtname.Text = invoice.title;
                hfId.Value = invoice.id.ToString();

                ValidateCurrentUser();
            }
        }


        private void ValidateCurrentUser()
        {
            // With no current user, isCanLink keeps its false default.
            if (ManagerUtils.GetCurrentUser() != null)
            {
                // Role id 1 gets the link without a permission lookup; other roles need the show
                // action on liushui_list.
                if (ManagerUtils.GetCurrentUser()?.role_id == 1)
                {
                    isCanLink = true;
                }
                else if (AppService.RoleValuesService.Exists(ManagerUtils.GetCurrentUser().role_id, "liushui_list", "show"))
                {
                    isCanLink = true;
                }
                else
                    isCanLink = false;
            }
        }

        public string GetInvoiceStatusName(string status)
        {
            // Only "2" counts as processed; null or any other status reads as unprocessed.
            switch (status)
            {
                case "2":
                    return "已处理";
                default:
                    return "未处理";
            }
        }

        public string GetInvoiceTypeName(string type)
        {
            switch (type)
            {
                case "1":
                    return "公司";
                default:
                    return "个人";
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Page fields are rebuilt on each request, so the record is reloaded from the hidden
            // id instead of taken from the invoice field.
            var invoice = new InvoiceService().GetModel(hfId.Value);
            if(invoice != null)
            {
                invoice.title = txtname.Text;
                invoice.taxCode = txtcode.Text;               
                new InvoiceService().Save(invoice);
            }
           
            JscriptMsg("操作成功！", "invoice_list.aspx");
        }
        public string GetInvoiceCategoryname(string type)
        {
            // Only "1" gets the special invoice label; "2" and any other value share the ordinary
            // electronic invoice label.
            switch (type)
            {
                case "1":
                    return "电子专票";
                case "2":
                    return "电子发票";
                default:
                    return "电子发票";
            }
        }
    }
}
