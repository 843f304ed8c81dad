/*
 * Shows and edits one shipper's admin settings: a cancelled-account flag, an optional new
 * password, and a special business and special worker linked by phone number. On first load the id
 * query value is normalized through ToGuid and kept in hfId. The submit handler reloads the
 * shipper from that hidden field, since Shipper is a new empty instance on every postback.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Content.Model;

namespace RENVENIX.Web.admin.user
{
    public partial class shipper_look : ManagePage
    {
        public UserShipper Shipper = new UserShipper();
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Common.StringExt.ToGuid(Common.DTRequest.GetString("id")).ToString();
            if (!IsPostBack)
            {
                hfId.Value = id;
                Shipper = new Content.Service.UserShipperService().GetById(id);
                //设置特殊供应商和司机
                txtSpecialBusiness.Text = new Content.Service.UserBusinessService().GetById(Shipper.SpecialBusinessId.ToString())?.tel;
                txtSpecialWorker.Text = new Content.Service.UserWorkerService().GetById(Shipper.SpecialWorkerId.ToString())?.tel;
                // The cancelled option is preselected when the stored phone contains "z", which
                // matches the "zhuxiao" suffix the submit handler appends.
                rbZhuxiao.SelectedValue = Shipper.tel?.Contains("z") == true ? "1" : "0";
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            //因为页面架构的问题，需要这样再取一次
            string id = hfId.Value;
            Shipper = new Content.Service.UserShipperService().GetById(id);

            //22 将手机改为 1xxxxxxxxxxz
            if (!string.IsNullOrEmpty(Shipper.tel))
            {
                // Cancelling appends "zhuxiao", so an 11-digit number N becomes "Nzhuxiao";
                // choosing active keeps the first 11 characters, which removes that suffix again.
                Shipper.tel = rbZhuxiao.SelectedValue == "1" ? Shipper.tel + "zhuxiao" : Shipper.tel.Substring(0, 11);
                if (rbZhuxiao.SelectedValue == "1") //如果是注销状态则清理相关登录记录
                {
                    //清理注销登录状态，清理所有注销token
                    new Content.Service.LoginTokenService().ClearZxToken(Shipper.id.ToString());
                }
            }
            // The password is rehashed from the text box with the stored salt only when one is typed,
            // so saving the other settings keeps the old password.
            if (!string.IsNullOrEmpty(txtPwd.Text))
                Shipper.pwd = new Content.Service.UserShipperService().CreatePwd(txtPwd.Text, Shipper.salt);
            // A phone that matches a business or a worker links it, while a non-empty phone with
            // no match keeps the old link. The empty-box checks come after the lookups, so an
            // empty box always clears the link to Guid.Empty.
            var business = new Content.Service.UserBusinessService().GetByTel(txtSpecialBusiness.Text);
            if(business != null)
            {
                Shipper.SpecialBusinessId = business.id;
            }
            var worker = new Content.Service.UserWorkerService().GetByTel(txtSpecialWorker.Text);
            if (worker != null)
            {
                Shipper.SpecialWorkerId = worker.id;
            }
            //非特殊货主的清理相关数据
            if (string.IsNullOrEmpty(txtSpecialBusiness.Text))
                Shipper.SpecialBusinessId = Guid.Empty;
            if (string.IsNullOrEmpty(txtSpecialWorker.Text))
                Shipper.SpecialWorkerId = Guid.Empty;

            // One Save stores every change above, then the page reloads for the same id.
            new Content.Service.UserShipperService().Save(Shipper);
            JscriptMsg("修改成功！", "shipper_look.aspx?id=" + Shipper.id.ToString());
        }

        /// <summary>
        /// Returns the WeChat nickname for the id if one exists, else the Alipay nickname, else an
        /// empty string; a null id returns empty.
        /// </summary>
        public string GetThirdPartyName(object id)
        {
            string ret = string.Empty;
            if (id != null)
            {
                //微信
                var wxName = new Content.Service.LoginByThridPartyWxService().GetModel(Guid.Parse(id?.ToString()))?.nickname;
                //支付宝
                var aliName = new Content.Service.LoginByThridPartyAliPayService().GetModel(Guid.Parse(id?.ToString()))?.nick_name;
                if (wxName != null)
                {
                    ret = wxName;
                }
                else if (aliName != null)
                {
                    ret = aliName;
                }
            }
            return ret;
        }
    }
}
