/*
 * Records one invitation outcome for a driver from a popup form: the driver id comes from the
 * query string, and the submit button builds a DriverInviteRecord from the form controls and adds
 * it through DriverInviteRecordService.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Common;

namespace RENVENIX.Web.admin.other.driverInvitation
{
    public class driverinvitationpopup : ManagePage
    {
        private string id;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;

        protected System.Web.UI.WebControls.TextBox txtTrainTime;
        protected System.Web.UI.WebControls.DropDownList ddlTrainArea;
        protected System.Web.UI.WebControls.DropDownList ddlMessageTemp;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtMessageContent;
        protected System.Web.UI.WebControls.DropDownList ddlErrorType;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtFailReason;
        protected System.Web.UI.WebControls.Button btnTuresh;
        protected System.Web.UI.WebControls.Button btnFalseh;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id is read on every request because the click handler runs in a later postback
            // and needs it.
            id = Request.QueryString["id"].Trim();
            if (!IsPostBack)
            {
               
              
            }
        }
   
        protected void btnTuresh_Click(object sender, EventArgs e)
        {
            // An empty training time defaults to the current time; non-empty text that does not
            // parse makes Convert.ToDateTime throw before anything is saved.
            DateTime trainDate = DateTime.Now;
            if (!string.IsNullOrEmpty(txtTrainTime.Text))
            {
                trainDate = Convert.ToDateTime(txtTrainTime.Text);
            }

            // The inviter is stored as the current admin's real name, which the pool list matches
            // when filtering by inviter.
            DriverInviteRecord model = new DriverInviteRecord()
            {
                userId = Guid.Parse(id),
                trainTime= trainDate,
                trainArea= Convert.ToInt32(ddlTrainArea.SelectedValue),
                trainTempMessageType = Convert.ToInt32(ddlMessageTemp.SelectedValue),
                trainTempMessageContent = txtMessageContent.InnerText,
                status = Convert.ToInt32(ddlStatus.SelectedValue),
                errorType = Convert.ToInt32(ddlErrorType.SelectedValue),
                errorMessage = txtFailReason.InnerText,
                createTime = DateTime.Now,
                invateUser = GetAdminInfo()?.real_name,
                remorks = ""
               
            };

            new DriverInviteRecordService().Add(model);
            // Passes the popup's own URL with the same id, so more outcomes can be entered for
            // that driver.
            JscriptMsg("操作成功！", "driverinvitationpopup.aspx?id=" + id);
        }
    }
}
