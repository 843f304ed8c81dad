/*
 * Records a driver's sign-in against an invitation from a popup: the driver id and invite id come
 * from the query string, and the submit button adds a DriverSignInRecord built from the form.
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
    public class driverinvitationsigninpopup : ManagePage
    {
        private string id;
        private string inviteId;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;

        protected System.Web.UI.WebControls.TextBox txtSignInTime;
        protected System.Web.UI.WebControls.DropDownList ddlSignInArea;
        protected System.Web.UI.WebControls.Button btnTuresh;
        protected System.Web.UI.WebControls.Button btnFalseh;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both ids are read on every request because the postback click handler parses them as
            // Guids.
            id = Request.QueryString["id"].Trim();
            inviteId = Request.QueryString["inviteId"].Trim();
            if (!IsPostBack)
            {
               
              
            }
        }
   
        protected void btnTuresh_Click(object sender, EventArgs e)
        {

            // Unlike the invitation popup, the sign-in time has no default: the text is converted
            // as entered, so empty or unparsable text throws before the record is added.
            DriverSignInRecord model = new DriverSignInRecord()
            {
                userId = Guid.Parse(id),
                inviteId = Guid.Parse(inviteId),
                signInArea = Convert.ToInt32(ddlSignInArea.SelectedValue),
                signInTime = Convert.ToDateTime(txtSignInTime.Text),
                status = Convert.ToInt32(ddlStatus.SelectedValue),
                signInUser = GetAdminInfo()?.real_name,
                remorks = ""
                
            };

            new DriverSignInRecordService().Add(model);
            // Returns to this popup with both ids, so the same driver and invitation stay
            // selected.
            JscriptMsg("操作成功！", "driverinvitationsigninpopup.aspx?id=" + id + "&inviteId=" + inviteId);
        }
    }
}
