/*
 * Shows and edits one endorser's admin page. The query id loads the endorser, its profession
 * label, its first bound payout account and its package names, then three separately paged tables:
 * related users, finished orders and withdrawals. Form fields are filled only on the first
 * request, so btnSubmit_Click sees the admin's edits; it reloads the record by the hidden id and
 * saves the name, plus the total amount when the flag is "1". btnRemoveAccount_Click depends on
 * Page_Load having loaded Endorser earlier in the same postback, and then deletes the first bound
 * account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
using RENVENIX.Content.Dto.Ext.Request;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Drawing;
using static RENVENIX.Common.DTEnum;

namespace RENVENIX.Web.admin.other.endorserSettings
{
    public partial class endorser_edit : ManagePage
    {
        public Content.Model.Endorser Endorser = new Content.Model.Endorser();
        public Content.Model.Ext.EndorserDictionary EndorserDictionary = new Content.Model.Ext.EndorserDictionary();
        public string strPackage = "";
        public List<Content.Model.Order> OrderList = new List<Content.Model.Order>();

        public List<V_EndorserWithdraw> WithdrawList = new List<V_EndorserWithdraw>();
        public List<UserCorrelationByEndrserId> userListByEndorserList = new List<UserCorrelationByEndrserId>();
        public int endorserByUserCount = 0;
        public int endorserByUserFinishOrderCount = 0;
        /// <summary>
        /// Both Page_Load and btnRemoveAccount_Click reload this list, and each request gets a new
        /// page instance, so the field carries nothing from one request to the next.
        /// </summary>
        private List<UserBank> alipayList;
        public string Endorsers;


        protected void Page_Load(object sender, EventArgs e)
        {
            // The raw query value goes through ToGuid and back to text, and this normalised id is
            // what the account, package and withdraw lookups below receive.
            string id = DTRequest.GetString("id").ToGuid().ToString();
            Endorser = new EndorserService().GetModel(id.ToGuid());

            // A missing endorser raises BybExecptionExt, so nothing after this line runs for an
            // unknown id, the postback click handlers included.
            if (Endorser == null)
                throw new BybExecptionExt("代言用户不存在");
            // The profession lookup is skipped when professionId renders as empty text, and
            // EndorserDictionary then keeps its default instance for the check below.
            if (Endorser.professionId.ToString() != "")
                 EndorserDictionary = new Content.Service.Ext.EndorserDictionaryService().GetEndorserDictionarySelectedById(Endorser.professionId);
            // Either a null result from the service or a record without a value shows the
            // placeholder 无; otherwise the stored value is shown.
            if (EndorserDictionary == null || EndorserDictionary.value == null)

            {
                Endorsers = "无";
            }
            else
            {
                Endorsers = EndorserDictionary.value;
            }
            // Both confirm prompts are attached on every request, and cancelling one returns false
            // in the browser, so no postback reaches the click handler.
            btnRemoveAccount.Attributes["onClick"] = "javascript:return confirm('确认要解除绑定帐号信息吗？');";
            btnSubmit.Attributes["onClick"] = "javascript:return confirm('确认修改当前代言人的信息吗？');";
            // On a postback Page_Load runs before btnSubmit_Click, so refilling the boxes here
            // would overwrite the typed name and amount with the stored ones.
            if (!IsPostBack)
            {
                // The amount box is locked unless the flag is "1", which matches btnSubmit_Click
                // saving totalAmount only for that flag; a null flag also locks it.
                if(Endorser.flag?.ToString() != "1")
                {
                    txtEndorserTotalAmount.Enabled = false;
                }
                txtEndorserName.Text = Endorser.name;
                txtEndorserTotalAmount.Text = Endorser.totalAmount.ToString();
                // hfId carries the id into the postback, where btnSubmit_Click reloads the record
                // from it.
                hfId.Value = Endorser.id.ToString();
                alipayList = new UserBankService().GetAliPayList(id,1);
                if (alipayList != null)
                {
                    // With no accounts, or an empty bankNo, the unbind button is disabled and
                    // greyed; a null list leaves the button as it is.
                    if (alipayList.Any()&& !string.IsNullOrEmpty(alipayList[0].bankNo))
                    {
                        // A bankNo made of "2088" and exactly twelve more digits is shown as its
                        // nickname when one exists; any other bankNo, or a missing nickname, shows
                        // the bankNo itself.
                        if (Regex.IsMatch(alipayList[0].bankNo, "^2088(\\d){12}$") && !string.IsNullOrEmpty(alipayList[0].nickName))
                        {
                                BondAccount.Text = alipayList[0].nickName;
                        }
                        else
                        {
                                BondAccount.Text = alipayList[0].bankNo;
                        }

                    }
                    else
                    {
                        btnRemoveAccount.Enabled = false;
                        btnRemoveAccount.BackColor = Color.Gray;
                    }
                }
            }


            // 分页
            int pageSize = 10;
            int recordCount = 0;
            // pageIndex drives the related-user table, p1 the finished orders and p2 the
            // withdrawals, each read with ToInt(1) so that 1 is the default.
            int pageIndex = DTRequest.GetString("pageIndex").ToInt(1);
            // This full count also serves as the total for the user pager below, while the list
            // call fetches only the current page of 10.
            endorserByUserCount = new EndorserCorrelationService().GetUserByEndorserId(Endorser.id.ToString()).Count;
            endorserByUserFinishOrderCount = new EndorserOrderCorrelationService().GetUserFinishedCountByEndorserId(Endorser.id.ToString());
            userListByEndorserList = new EndorserCorrelationService().getUserListByEndorserInProc(Endorser.id, pageSize, pageIndex, ref recordCount);
            var packages = new PackageService().GetDriverPackage(id);
            // A null result becomes an empty list, so the page always has a list to enumerate.
            if (userListByEndorserList == null)
            {
                userListByEndorserList = new List<UserCorrelationByEndrserId>();
            }

            // Package names are joined with "、": packages named A and B give "A、B", and no
            // packages give an empty string.
            strPackage= string.Join("、", packages.Select(m => m.name));

            int p1 = DTRequest.GetString("p1").ToInt(1);
            int p2 = DTRequest.GetString("p2").ToInt(1);
            // Orders take the endorser id, then the page and the size; withdrawals take the page,
            // the size and then the id.
            var endOrderData = new EndorserOrderCorrelationService().GetUserFinishedOrderListByEndorserId(Endorser.id.ToString(), p1, pageSize);
            var withDrawData = new EndorserWithdrawService().GetDriverWithdraw(p2, pageSize, id);

            OrderList = endOrderData.Items;
            WithdrawList = withDrawData.Items;
            // {0} receives "__id__", {1} the id and {2} the fixed "1", so an order-page link
            // carries p2=1 and no pageIndex, which returns the other two tables to their first
            // page.
            string pageOrderUrl = Utils.CombUrlTxt("endorser_edit.aspx", "id={1}&p1={0}&p2={2}", "__id__", id, "1");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, p1, endOrderData.TotalItems, pageOrderUrl, 8);

            string pageWithdrawUrl = Utils.CombUrlTxt("endorser_edit.aspx", "id={1}&p1={2}&p2={0}", "__id__", id, "1");
            page2.InnerHtml = Utils.OutPageList(pageSize, p2, withDrawData.TotalItems, pageWithdrawUrl, 8);

            // For the user pager p1 is fixed to 1 and p2 is left out, so both other tables show
            // page 1 again.
            string owuUrl = Utils.CombUrlTxt("endorser_edit.aspx", "id={1}&p1={2}&pageIndex={0}", "__id__", id, "1");
            PageContent1.InnerHtml = Utils.OutPageList(pageSize, pageIndex, endorserByUserCount, owuUrl, 8);

        }

        /// <summary>
        /// 审核状态
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetApplyName(string type)
        {
            // "3" gives the refusal label and "2" the approval label; every other value, null
            // included, gives pending.
            switch (type)
            {
                case "3":
                    return "拒绝";

                case "2":
                    return "同意";

                default:
                    return "待审核";
            }
        }

        /// <summary>
        /// 转账状态
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetDealName(string type)
        {
            // Only "2" maps to the transferred label; "1", null and any other code give the
            // not-transferred label.
            switch (type)
            {
                case "1":
                    return "未转账";

                case "2":
                    return "已转账";

                default:
                    return "未转账";
            }
        }

        /// <summary>
        /// 查看用户认证
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string GetUserAuth(object value)
        {
            // Returns the virtual-endorser label only when the value's text is "1"; null and every
            // other value give null.
            if (value == null)
                return null;
            switch (value.ToString())
            {
                case "1":
                    return "虚拟代言人";

                default:
                    break;
            }
            return null;
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // The record is reloaded by the id kept in hfId rather than taken from Endorser, and
            // only the fields set below change before it is saved and the admin is sent to the
            // list.
            var endorserModel = new EndorserService().GetModel(hfId.Value.ToGuid());
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {

            }
            endorserModel.name = txtEndorserName.Text.Trim();
            if (endorserModel.flag == "1")
            {
                // Empty or non-numeric text stops the save and shows a message.
                decimal totalAmount;
                // Parsing follows the current culture; where "." is the decimal point, " 12.50 "
                // trims to "12.50" and saves 12.50.
                if (!decimal.TryParse(txtEndorserTotalAmount.Text.Trim(), out totalAmount))
                {
                    JscriptMsg("总金额格式不正确！", "endorser_edit.aspx?id=" + endorserModel.id);
                    return;
                }
                endorserModel.totalAmount = totalAmount;
            }
            new UserBusinessService().Save(endorserModel);
            JscriptMsg("修改信息成功！", "endorser_list.aspx");

        }

        protected void btnRemoveAccount_Click(object sender, EventArgs e)
        {
            // Endorser was set by Page_Load earlier in this same postback, so an unknown id has
            // already thrown before this point.
            alipayList = new UserBankService().GetAliPayList(Endorser.id.ToString(), 1);
            if (alipayList != null)
            {
                if (alipayList.Any())
                {
                    // Only the first bound account is deleted, and removing it from the local list
                    // as well lets the check below tell whether any account is still bound.
                    new UserBankService().Delete(alipayList[0]);
                    alipayList.RemoveAt(0);
                    // The message is sent and the success prompt shown only when a reason was
                    // typed and no bound account remains; otherwise the handler ends after the
                    // deletion.
                    if (!string.IsNullOrEmpty(txtRemoveAccount.Text.Trim()))
                    {
                        if (!alipayList.Any())
                        {
                            // The typed reason becomes the message body, addressed to the
                            // endorser's user id for delivery through the app.
                            new MessageService().AddMsg(new Content.Dto.AddMsgInput()
                            {
                                Content = txtRemoveAccount.Text.Trim(),
                                Title = "您的账户解除绑定",
                                MessageType = MessageType.Driver,
                                UserId = Endorser.id,
                                MsgGetType = MsgGetType.USER,
                                SendType = MsgSendType.APP,
                                OrderNo = "1"
                            }, "");
                            JscriptMsg("解除绑定成功！", "endorser_edit.aspx?id=" + Endorser.id);

                        }
                    }


                }
            }

        }
    }
}
