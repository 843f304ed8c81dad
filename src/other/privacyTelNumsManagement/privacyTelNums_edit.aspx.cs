/*
 * Loads one privacy number pool setting into the edit form and saves the form back through
 * OrderPrivacyPoolSettingService. Page_Load takes the id from the query string, or Guid.Empty when
 * none is given, and on the first request fills the controls from the record it finds.
 * btnSubmit_Click picks the record to update from hfId, then from the phone number, else starts a
 * new one. It then copies every control into that record, saves it and logs the action.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other.privacyTelNumsManagement
{
    public partial class privacyTelNums_edit : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = DTRequest.GetString("id");
            if (string.IsNullOrEmpty(id))
            {
                // Stored in hfId on every request without an id, so btnSubmit_Click sees
                // Guid.Empty and falls through to the phone number lookup.
                id = Guid.Empty.ToString();
                hfId.Value = id;
            }
            // The pool key box gets its placeholder on the first request only, so a postback
            // keeps what the user typed.
            if (!IsPostBack)
            {
                txtPoolKey.Text = "YOUR_POOL_KEY";
                OrderPrivacyPoolSetting Model = new OrderPrivacyPoolSettingService().GetModelById(Guid.Parse(id));
                if (Model != null)
                {
                    txtTelNum.Text = Model.telNum;
                    txtPoolKey.Text = Model.poolKey.ToString();
                    ddlType.Text = Model.telType.ToString();
                    // Decoded for the text box because btnSubmit_Click stores the remarks
                    // HTML-encoded.
                    txtRemorks.Text = Server.HtmlDecode(Model.remorks);
                    hfCity.Value = Model.area.Trim();
                    rblIsStatus.Text = Model.status.ToString();
                    // Written in the current culture's date format, which Convert.ToDateTime in
                    // btnSubmit_Click reads back.
                    txtPayTime.Text = Model.payTime.ToString();
                    hfId.Value = Model.id.ToString();
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Records are matched by hfId first, then by phone number for a new entry.
            OrderPrivacyPoolSetting item = null;
            Guid editId;
            if (Guid.TryParse(hfId.Value, out editId) && editId != Guid.Empty)
            {
                item = new OrderPrivacyPoolSettingService().GetModelById(editId);
            }
            if (item == null)
            {
                // When a record already has this number, that record is the one modified and
                // saved, rather than a new object.
                item = new OrderPrivacyPoolSettingService().GetModelListByTelNum(txtTelNum.Text.Trim());
            }
            if (item == null)
            {
                item = new OrderPrivacyPoolSetting();
            }

            item.telType = StringExt.ToInt(ddlType.SelectedValue);
            item.poolKey = txtPoolKey.Text;
            item.status = rblIsStatus.SelectedValue;
            item.telNum = txtTelNum.Text;
            item.remorks = Server.HtmlEncode(txtRemorks.Text);
            item.area = hfCity.Value.Trim();
            
            // Convert.ToDateTime throws a FormatException on text that isn't a date, so nothing
            // below runs and nothing is saved.
            item.payTime = Convert.ToDateTime(txtPayTime.Text);
            new OrderPrivacyPoolSettingService().Save(item);
            JscriptMsg("提交成功！", "privacyTelNums_list.aspx");

            #region 记录管理员日志
            // The Edit action is logged for new and existing records alike.
            AddAdminLog(RENVENIX.Common.DTEnums.ActionEnum.Edit.ToString(), "修改订单隐私号码");
            #endregion
        }
    }
}
