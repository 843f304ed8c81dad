/*
 * Shows one partner's details. On the first GET the partner is loaded by the "id" query value, and
 * an exception is thrown if none exists. The page also loads the partner's paged orders, child
 * partners, and orders the partner placed, using the same page and size of 10. Only the first
 * order list drives the pager. GetChildOrderCount and GetThirdPartyName are called by the markup
 * per row. Button1 deletes SMS records for the partner's phone and reloads the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using RENVENIX.Common;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.user
{
    public partial class partner_edit : ManagePage
    {
        public UserPartner Shipper = new UserPartner();
        public List<PartnerOrder> OrderList = new List<PartnerOrder>();
        public List<UserPartner> childList = new List<UserPartner>();
        public List<PartnerOrder> MyOrderList = new List<PartnerOrder>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id passes through StringExt.ToGuid and back to a string, and that one string is
            // used for the lookup, the child list and the pager link.
            var id = StringExt.ToGuid(DTRequest.GetString("id")).ToString();
            if (!IsPostBack)
            {
                Shipper = new UserPartnerService().GetById(id); ;
                if (Shipper == null)
                {
                    throw new BybExecptionExt("用户不存在");
                }
                // The id is kept in a hidden field so the Button1 postback can reload the partner
                // without the query string.
                hidValue.Value = Shipper.id.ToString();
                int pageSize = 10;
                int page = StringExt.ToInt(DTRequest.GetString("page"), 1);
                Page<PartnerOrder> orderPage = new PartnerOrderService().GetPartnerOrderList(Shipper.id.ToString(), page, pageSize);
                OrderList = orderPage.Items;

                //子集合伙人
                childList = new UserPartnerService().GetChildPartnerList(id);
                //自己下的单子
                MyOrderList = new PartnerOrderService().GetMyPartnerOrderList(Shipper.id.ToString(), page, pageSize).Items;

                string orderBy = Utils.CombUrlTxt("partner_edit.aspx", "id={1}&page={0}", "__id__", id);
                // The page count comes from orderPage.TotalItems only, so MyOrderList is paged by
                // the same number without its own pager.
                PageContent.InnerHtml = Utils.OutPageList(pageSize, page, orderPage.TotalItems, orderBy, 8);
            }
        }
        /// <summary>
        /// 获取添加自己为合伙人的所有司机单量
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetChildOrderCount(object id)
        {
            return new UserPartnerService().GetTotalChildOrderCount(id.ToString());
        }

        /// <summary>
        /// Both lookups always run; the WeChat nickname wins over the Alipay one, and an empty
        /// string is returned for a null id or when neither lookup returns a name. Guid.Parse
        /// throws if id is not a GUID.
        /// </summary>
        public string GetThirdPartyName(object id)
        {
            string nickName = string.Empty;
            if (id != null)
            {
                var thirdModel = new LoginByThridPartyWxService().GetModel(Guid.Parse(id?.ToString()))?.nickname;
                var aliPayModel = new LoginByThridPartyAliPayService().GetModel(Guid.Parse(id?.ToString()))?.nick_name;
                if (thirdModel != null)
                {
                    nickName = thirdModel;
                }
                else if (aliPayModel != null)
                {
                    nickName = aliPayModel;
                }
            }
            return nickName;
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // If the hidden id no longer matches a partner, an empty UserPartner is used, and its
            // tel is passed to the delete.
            Shipper = new UserPartnerService().GetById(hidValue.Value) ?? new UserPartner();
            // 删除短信验证记录
            string sql = "delete from sms where tel=@0";
            // The phone number is bound to parameter @0 rather than concatenated into the SQL.
            DbHelper.CurrentDb.Execute(sql, Shipper.tel);
            JscriptMsg("清除成功！", "partner_edit.aspx?id=" + Shipper.id.ToString());
        }
    }
}
