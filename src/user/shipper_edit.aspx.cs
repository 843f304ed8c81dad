/*
 * Shows the details of one shipper. On first load it looks the shipper up by the id query value
 * and throws when none exists. It keeps the id in a hidden field, fetches a 10-row page of the
 * shipper's orders and the messages of type "4", and builds pager links that carry the id. Button1
 * reloads the shipper from the hidden field and deletes every sms row for its phone number.
 * GetThirdPartyName prefers the WeChat nickname over the Alipay one.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Web.service.admin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public partial class shipper_edit : ManagePage
    {
        public UserShipper Shipper = new UserShipper();
        public List<Order> OrderList = new List<Order>();
        public List<RENVENIX.Content.Model.Message> messageList = new List<RENVENIX.Content.Model.Message>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Passed through ToGuid so that every lookup gets the id in Guid string form.
            string id = DTRequest.GetString("id").ToGuid().ToString();

            if (!IsPostBack)
            {
                Shipper = new UserShipperService().GetById(id);

                if (Shipper == null)
                {
                    throw new BybExecptionExt("用户不存在");
                }
                // Kept because a postback builds a new page object, and Button1 needs this to find
                // the shipper again.
                this.hidValue.Value = Shipper.id.ToString();

                //订单数量
                int pageSize = 10; //每页的行数
                int pageIndex = DTRequest.GetString("page").ToInt(1);
                var orderPage = new OrderService().GetShipperTotalOrderList(Shipper.id.ToString(), pageIndex, pageSize);
                OrderList = orderPage.Items;

                //推送消息
                messageList = new MessageService().getMessagebyType("4", id);

                // {1} takes the id and {0} the __id__ placeholder, giving
                // shipper_edit.aspx?id=<id>&page=__id__.
                string pageurl = Utils.CombUrlTxt("shipper_edit.aspx", "id={1}&page={0}", "__id__", id);
                this.PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, orderPage.TotalItems, pageurl, 8);
            }
        }

        public string GetThirdPartyName(object id)
        {
            string loginType = string.Empty;
            if (id != null)
            {
                // Both services are always queried. The WeChat nickname wins when present, then
                // the Alipay one, else an empty string. Guid.Parse throws on a non-Guid id.
                string openId = new LoginByThridPartyWxService().GetModel(Guid.Parse(id?.ToString()))?.nickname;
                string uid = new LoginByThridPartyAliPayService().GetModel(Guid.Parse(id?.ToString()))?.nick_name;
                if (openId != null)
                {
                    loginType = openId;
                }
                else if (uid != null)
                {
                    loginType = uid;
                }
            }
            return loginType;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // When the hidden id finds no shipper, this falls back to the field's newly created
            // UserShipper.
            Shipper = new UserShipperService().GetById(hidValue.Value) ?? Shipper;
            string strSql = "delete from sms where tel=@0";
            // The phone number is bound to @0, so every sms row for that number is deleted.
            DbHelper.CurrentDb.Execute(strSql, Shipper.tel);
            JscriptMsg("清除成功！", "shipper_edit.aspx?id=" + Shipper.id.ToString());
        }
    }
}
