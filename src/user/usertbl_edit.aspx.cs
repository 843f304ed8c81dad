/*
 * Edits one Usertbl record chosen by the id query value. The first GET loads the record, copies
 * its fields into the form and keeps the id in hfId. The submit button later reads the id back
 * from hfId, reloads the record, copies the form values onto it and saves it through
 * UserShipperService. The two image fields hold HTML built from the stored image values and are
 * filled only on the first GET.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using static RENVENIX.Common.DTEnum;
using RENVENIX.Content.Service;
using RENVENIX.Common.Log;
namespace RENVENIX.Web.admin.user
{
    public partial class usertbl_edit : ManagePage
    {
        public Usertbl Shipper = new Usertbl();
        public string imgIdCard = string.Empty;
        public string imgCompanyCard = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            Guid id = DTRequest.GetString("id").ToGuid();
            if (!Page.IsPostBack)
            {
                // The id is kept in a hidden field, so the submit postback edits the same record
                // even without reading the query string again.
                hfId.Value = id.ToString();
                Shipper = new UsertblService().GetById(id.ToString());
                if (Shipper !=null)
                {
                    txtSpecialBusiness.Text = Shipper?.companyName;
                    txtSpecialWorker.Text = Shipper.serviceContent;
                    // A locked record shows "1" in rbZhuxiao and an unlocked one shows "0";
                    // btnSubmit_Click reverses this mapping.
                    rbZhuxiao.SelectedValue = Shipper.isLock ? "1" : "0";
                    // txtPwd is bound to companyNo, not to a password.
                    txtPwd.Text = Shipper.companyNo;
                    // Built only on the first GET, so after a postback imgIdCard and
                    // imgCompanyCard stay empty.
                    imgIdCard = GetWorkerPictureHtml(Shipper.imgIdCard1);
                    imgCompanyCard= GetWorkerPictureHtml(Shipper.imgbg);
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string id = hfId.Value;
            // Reloading the stored record keeps every column the form does not show at its saved
            // value.
            Shipper = new UsertblService().GetById(id);
            // Any selected value other than "0", including an empty one, locks the record.
            Shipper.isLock = rbZhuxiao.SelectedValue=="0" ? false : true;
            Shipper.companyNo = txtPwd.Text;
            Shipper.companyName= txtSpecialBusiness.Text;
            Shipper.serviceContent = txtSpecialWorker.Text;
            new UserShipperService().Save(Shipper);
            // After the message, the page reloads on the same record's id so the saved values are
            // shown.
            JscriptMsg("修改成功！", "usertbl_edit.aspx?id=" + Shipper.id.ToString());
        }

        /// <summary>
        /// Returns the WeChat nickname if found, else the Alipay one, else an empty string. Both
        /// services are queried on every call, and a non-GUID id throws FormatException.
        /// </summary>
        public string GetThirdPartyName(object id)
        {
            string nickName = string.Empty;
            if (id != null)
            {
                var nickNameWx = new LoginByThridPartyWxService().GetModel(Guid.Parse(id != null ? id.ToString() : null))?.nickname;
                var nickNameAli = new LoginByThridPartyAliPayService().GetModel(Guid.Parse(id != null ? id.ToString() : null))?.nick_name;
                if (nickNameWx != null)
                {
                    nickName = nickNameWx;
                }
                else if (nickNameAli != null)
                {
                    nickName = nickNameAli;
                }
            }
            return nickName;
        }
    }
}
