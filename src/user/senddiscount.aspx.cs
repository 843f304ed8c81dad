/*
 * Lets an admin queue a discount for a user. On first load the dropdown is filled from
 * GetSendDiscountList, with id as the value and describe as the text. The submit button stores a
 * pending-send record holding the chosen discount, the user id from the query string, the reason,
 * the admin's name and status 未审核. senddiscount_list later pages through these records.
 */
using RENVENIX.Common;
using RENVENIX.Common.Extension;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Web.service.admin;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public partial class senddiscount : ManagePage
    {
        /// <summary>
        /// Filled only on the first request; on postbacks it stays an empty list.
        /// </summary>
        public List<Discount> discountList = new List<Discount>();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DropBindData();
            }
        }
        private void DropBindData()
        {
            discountList = new DiscountService().GetSendDiscountList();
            this.sendDiscountSelect.DataSource = discountList;
            sendDiscountSelect.DataValueField = "id";
            sendDiscountSelect.DataTextField = "describe";
            sendDiscountSelect.DataBind();
        }

        private void AddUserDiscountRecord()
        {
            PreSendDiscountRecord preSendDiscountRecord = new PreSendDiscountRecord();
            // The null-conditional leaves operatorUser null when no admin info is available.
            preSendDiscountRecord.operatorUser = GetAdminInfo()?.user_name;
            preSendDiscountRecord.insertTime = DateTime.Now;
            preSendDiscountRecord.updateTime = null;
            // With an empty dropdown, SelectedValue is "" and Guid.Parse throws, so nothing is
            // added.
            preSendDiscountRecord.discountId = Guid.Parse(sendDiscountSelect.SelectedValue);
            // Guid.Parse throws on a missing or malformed id before Add runs.
            preSendDiscountRecord.userId = Guid.Parse(Request.QueryString["id"]);
            preSendDiscountRecord.reason = txtResult.InnerText;
            // Every new record starts as 未审核, with a null updateTime and an empty remorks.
            preSendDiscountRecord.status = (int)DiscountRecordStatus.未审核;
            preSendDiscountRecord.remorks = "";
            new PreSendDiscountRecordService().Add(preSendDiscountRecord);
        }
        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            AddUserDiscountRecord();
        }
    }
}
