/*
 * Tops up an enterprise's balance. The first GET shows the enterprise's name and current balance.
 * The submit stores a recharge record and then passes recharge plus gift to UpdateBalance. The
 * setting is loaded on every request, postbacks included.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;

namespace RENVENIX.Web.admin.other.enterprise
{
    public partial class enterpriserecharge_edit : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = DTRequest.GetQueryString("id");

            var setting = new EnterpriseSettingService().GetModel(StringExt.ToGuid(id));
            if (!IsPostBack)
            {
                txtName.Text = setting.name;
                txtBalance.Text = setting.balance.ToString();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string id = DTRequest.GetQueryString("id");
            string balance = DTRequest.GetQueryString("balance");

            // An empty recharge box does nothing; non-numeric text throws in Convert.ToDecimal
            // before any record is added.
            if (!string.IsNullOrEmpty(txtRecharge.Text))
            {
                EnterpriseRechargeRecord model = new EnterpriseRechargeRecord();
                model.amount = Convert.ToDecimal(txtRecharge.Text);
                model.enterpriseId = StringExt.ToGuid(id);
                model.createTime = DateTime.Now;
                model.status = 1;
                // An empty gift box is no gift (Convert.ToDecimal threw on it).
                if (txtGive.Text.Trim() == "") txtGive.Text = "0";
                model.giveAmount = Convert.ToDecimal(txtGive.Text);
                // Null when no admin info is available.
                model.operatorUser = GetAdminInfo()?.user_name;
                new EnterpriseRechargeRecordService().Add(model);

                // A recharge of 100 with a gift of 20 passes 120; an empty gift box was set to 0
                // above, so it passes 100.
                decimal sum = Convert.ToDecimal(txtRecharge.Text) + Convert.ToDecimal(txtGive.Text);
                new EnterpriseSettingService().UpdateBalance(StringExt.ToGuid(id), sum);
            }


             
        }
    }
}
