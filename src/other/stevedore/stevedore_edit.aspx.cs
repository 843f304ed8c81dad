/*
 * Backs an admin page for reviewing and editing one stevedore record. On every request, Page_Load
 * loads the record named by the "id" query value and throws if it is absent. It fills the form
 * only on the first request. It always rebuilds the package list and two separately paged lists of
 * orders and withdrawals. On submit, btnSubmit_Click reloads the record by the hidden id and
 * copies the form onto it. It changes bond status only for admin-named users, toggles white or
 * black list membership, saves, logs the change and returns to the list. A second button deletes
 * the first bound Alipay entry and can notify the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using static RENVENIX.Common.DTEnum;
using static RENVENIX.Common.DTEnums;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.other.stevedore
{
    /// <summary>
    /// 搬运工编辑
    /// </summary>
    public class stevedore_edit : ManagePage
    {
        /// <summary>
        /// Loaded on every request by Page_Load. SetDriverWhiteList and btnRemoveAccount_Click read
        /// its id, so they depend on Page_Load having run earlier in the same request.
        /// </summary>
        public Stevedore Stevedore = new Stevedore();
        public string strPackage = "";
        public List<Order> OrderList = new List<Order>();
        public List<V_Withdraw> WithdrawList = new List<V_Withdraw>();
        /// <summary>
        /// These HTML strings are built only on the first request for the markup to render. On
        /// postbacks they stay empty.
        /// </summary>
        public string Logo = string.Empty;
        public string imgIdCardInHand = string.Empty;
        public string imgHealthCard = string.Empty;
        public string imgIdCard = string.Empty;
        /// <summary>
        /// Set only on the first request or inside btnRemoveAccount_Click. It is not carried across
        /// postbacks.
        /// </summary>
        List<UserBank> alipayList;
        protected HtmlForm form1;
        protected TextBox txtPictureId;
        protected TextBox txtDriverName;
        protected TextBox txtimgIdCard;
        protected TextBox txtImgIdCardInHand;
        protected TextBox txtImgHealthCard;
        protected HiddenField hfId;
        protected TextBox txtPwd;
        protected RadioButtonList rbLock;
        protected RadioButtonList rbStatus;
        protected TextBox txtStatus;
        protected RadioButtonList rbBaseInfoStatus;
        protected TextBox txtBaseInfoStatus;
        protected ListBox ListBoxBaseInfoStatus;
        protected RadioButtonList rbBondStatus;
        protected CheckBox cbxUpdateBondStatus;
        protected TextBox txtBondStatus;
        protected TextBox BondAccount;
        protected Button btnRemoveAccount;
        protected TextBox txtRemoveAccount;
        protected RadioButtonList rbTrainStatus;
        protected TextBox txtTrainStatus;
        protected RadioButtonList rbAddWhiteList;
        protected RadioButtonList rbAddBlackList;
        protected Button btnSubmit;
        protected HtmlGenericControl PageContent;
        protected HtmlGenericControl page2;
        /// <summary>
        /// Current membership is recomputed in SetDriverWhiteList. 1 means the user is already on
        /// the list and 2 means not, matching the radio values.
        /// </summary>
        int blackValue = 0;
        int whiteValue = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The query value is normalized through ToGuid before the lookup. A null result stops
            // the page with an exception before any control is touched.
            var id = DTRequest.GetString("id").ToGuid().ToString();
            Stevedore = new StevedoreService().GetById(id);
            if (Stevedore == null)
            {
                throw new BybExecptionExt("搬运工不存在");
            }
            // Client-side confirm prompts. Answering no returns false and cancels the postback.
            btnRemoveAccount.Attributes["onClick"] = "javascript:return confirm('确认要解除绑定帐号信息吗？');";
            btnSubmit.Attributes["onClick"] = "javascript:return confirm('确认修改当前搬运工的信息吗？');";
            if (!IsPostBack)
            {
                txtDriverName.Text = Stevedore.name;
                txtPictureId.Text = Stevedore.avatar;
                Logo = GetPictureHtml(Stevedore.avatar, 0);
                imgHealthCard = GetDriverPictureHtml(Stevedore.ImgHealthCard);
                imgIdCard = GetDriverPictureHtml(Stevedore.ImgIdCard);
                imgIdCardInHand = GetDriverPictureHtml(Stevedore.ImgIdCardInHand);
                rbStatus.SelectedValue = Stevedore.status.ToString();
                rbLock.SelectedValue = Stevedore.isLock ? "1" : "0";
                // Type 2 is the blacklist lookup and type 1 the whitelist lookup, as in
                // SetDriverWhiteList. An existing entry selects "1" and no entry selects "2".
                rbAddBlackList.SelectedValue = new SpecialUserService().GetByUserid(Stevedore.id.ToString(), 2) == null ? "2" : "1";
                rbAddWhiteList.SelectedValue = new SpecialUserService().GetByUserid(Stevedore.id.ToString(), 1) == null ? "2" : "1";
                txtStatus.Text = Stevedore.statusMsg;
                rbBaseInfoStatus.SelectedValue = Stevedore.baseInfoStatus.ToString();
                txtBaseInfoStatus.Text = Stevedore.baseInfoStatusMsg;
                // The stored reason is selected in the list box only when it equals one of the
                // preset items. Otherwise only the text box shows it.
                if (ListBoxBaseInfoStatus.Items.FindByValue(Stevedore.baseInfoStatusMsg) != null)
                {
                    ListBoxBaseInfoStatus.Text = Stevedore.baseInfoStatusMsg;
                }
                rbBondStatus.SelectedValue = Stevedore.bondStatus.ToString();
                txtBondStatus.Text = Stevedore.bondStatusMsg;
                rbTrainStatus.SelectedValue = Stevedore.trainStatus.ToString();
                txtTrainStatus.Text = Stevedore.trainStatusMsg;
                // Only a user name containing "admin" can edit bond status. The match here is
                // case-sensitive, while btnSubmit_Click lowercases the name first.
                if (!GetAdminInfo().user_name.Contains("admin"))
                {
                    rbBondStatus.Enabled = false;
                    txtBondStatus.Enabled = false;
                    cbxUpdateBondStatus.Visible = false;
                }
                hfId.Value = Stevedore.id.ToString();
                // Only the first Alipay entry is shown. If its bankNo is 2088 followed by 12
                // digits and a nickname exists, the nickname is shown; otherwise the raw bankNo
                // is. With no entry or an empty bankNo, the remove button is disabled and greyed.
                // A null list leaves the button unchanged.
                alipayList = new UserBankService().GetAliPayList(id, 2);
                if (alipayList != null)
                {
                    if (alipayList.Any() && !string.IsNullOrEmpty(alipayList[0].bankNo))
                    {
                        if (Regex.IsMatch(alipayList[0].bankNo, "^2088(\\d){12}$") &&
                            !string.IsNullOrEmpty(alipayList[0].nickName))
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
                        btnRemoveAccount.BackColor = System.Drawing.Color.Gray;
                    }
                }
            }
            // Unlike the form fields, the packages and both lists below are rebuilt on every
            // request, postbacks included.
            List<Package> packageList = new PackageService().GetDriverPackage(id);
            strPackage = string.Join("、", packageList.Select(m => m.name));

            #region 加载订单
            // Passed to both queries and to OutPageList as the page size of both lists.
            int type = 10;
            //下单记录
            int pageIndex = DTRequest.GetString("p1").ToInt(1);
            Page<Order> PageOrderList = new OrderService().GetDriverOrderList(Stevedore.id.ToString(), pageIndex, type);

            //提款记录
            int WithdrawpageIndex = DTRequest.GetString("p2").ToInt(1);//从URL上获取
            Page<V_Withdraw> page = new WithdrawService().GetDriverWithdraw(WithdrawpageIndex, type, id);

            OrderList = PageOrderList.Items;
            WithdrawList = page.Items;
            // With args "1" and id, {0} becomes "1" and {1} the id. p1 carries the __id__ page
            // placeholder, so paging orders resets the withdrawal list to page 1.
            string _urlOrder = Utils.CombUrlTxt("stevedore_edit.aspx", "id={1}&p1=__id__&p2={0}", "1", id);
            string strPageHtmlOrder = Utils.OutPageList(type, pageIndex, PageOrderList.TotalItems, _urlOrder, 8);
            PageContent.InnerHtml = strPageHtmlOrder;

            // Here {1} is the id and {2} is "1". p2 takes the placeholder, so paging withdrawals
            // resets the order list to page 1.
            string _urlWithdraw = Utils.CombUrlTxt("stevedore_edit.aspx", "id={1}&p1={2}&p2=__id__", "1", id, "1");
            string strPageHtmlWithdraw = Utils.OutPageList(type, WithdrawpageIndex, page.TotalItems, _urlWithdraw, 8);
            page2.InnerHtml = strPageHtmlWithdraw;
            #endregion
        }

        #region 状态名称
        /// <summary>
        /// 获取申请状态名称
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetApplyName(string type)
        {
            // "3" maps to refused and "2" to agreed. Any other value, null included, falls to
            // pending review.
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
        /// 获取处理状态
        /// </summary>
        public string GetDealName(string type)
        {
            // Only "2" maps to transferred. "1" and every other value map to not transferred.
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
        #endregion

        /// <summary>
        /// 提交信息
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Reloaded by the posted hidden id rather than taken from the Stevedore field, so
            // values are applied to a fresh copy.
            Stevedore driver = new StevedoreService().GetById(hfId.Value);
            driver.isLock = rbLock.SelectedValue.ToInt() > 0;
            driver.status = rbStatus.SelectedValue.ToInt();
            driver.statusMsg = txtStatus.Text;
            driver.baseInfoStatus = rbBaseInfoStatus.SelectedValue.ToInt();
            // A blank text box (after trimming) takes the selected preset from the list box.
            // Otherwise the text is stored untrimmed.
            driver.baseInfoStatusMsg = string.IsNullOrEmpty(txtBaseInfoStatus.Text.Trim()) ? ListBoxBaseInfoStatus.SelectedValue : txtBaseInfoStatus.Text;
            
            // For admin-named users (case-insensitive), bond status is checked against the
            // business record. If that record's bond status differs from the loaded one or from
            // the selection, the change is applied only when the confirm box is ticked. Otherwise
            // the admin is sent back to reload the page and nothing is saved. When all three
            // agree, the same values are written back. With no business record found, bond status
            // is left as loaded.
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                var driverBusiness = new UserBusinessService().GetById(driver.id.ToString());
                if (driverBusiness != null)
                {
                    if (!driverBusiness.bondStatus.Equals(driver.bondStatus) || !driverBusiness.bondStatus.Equals(rbBondStatus.SelectedValue.ToInt()))
                    {
                        if (cbxUpdateBondStatus.Checked)
                        {
                            driver.bondStatus = rbBondStatus.SelectedValue.ToInt();
                            driver.bondStatusMsg = txtBondStatus.Text;
                        }
                        else
                        {
                            JscriptMsg("正在更新司机信息,请重新编辑保证金状态！", "stevedore_edit.aspx?id=" + driver.id.ToString());
                            return;
                        }
                    }
                    else
                    {
                        driver.bondStatus = rbBondStatus.SelectedValue.ToInt();
                        driver.bondStatusMsg = txtBondStatus.Text;
                    }
                }

            }
            // The name is always overwritten. Each image field changes only when a non-empty value
            // was posted, so an untouched field keeps the stored image.
            driver.name = txtDriverName.Text.Trim();

            if (!string.IsNullOrEmpty(txtPictureId.Text)) { driver.avatar = txtPictureId.Text; }
            if (!string.IsNullOrEmpty(txtImgHealthCard.Text)) { driver.ImgHealthCard = txtImgHealthCard.Text; }
            if (!string.IsNullOrEmpty(txtimgIdCard.Text)) { driver.ImgIdCard = txtimgIdCard.Text; }
            if (!string.IsNullOrEmpty(txtImgIdCardInHand.Text)) { driver.ImgIdCardInHand = txtImgIdCardInHand.Text; }
            // Writes list membership directly through SpecialUserService, before and apart from
            // the Save below.
            SetDriverWhiteList(driver);
            driver.trainStatus = rbTrainStatus.SelectedValue.ToInt();
            driver.trainStatusMsg = txtTrainStatus.Text;
            driver.updateTime = DateTime.Now;
            new UserBusinessService().Save(driver);
            StringBuilder sb = new StringBuilder();
            // The admin branch also logs bond status, matching the branch above that lets only
            // admins change it.
            sb.AppendFormat("用户:{0} 将搬运工 {1} 的基本信息：\r\n", GetAdminInfo().user_name,
                driver.name + "_" + driver.tel);
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                sb.AppendFormat("认证状态改为:{0} ,保证金状态修改为: {1} ,基本信息审核改为:{2}", GetUserPassName(driver.status),
                 GetBondStatus(driver.bondStatus), GetBaseInfoStatus(driver.baseInfoStatus));
            }
            else
            {
                sb.AppendFormat("认证状态改为:{0} ,基本信息审核改为:{1}", GetUserPassName(driver.status), GetBaseInfoStatus(driver.baseInfoStatus));
            }
            AddAdminLog(ActionEnum.Update.ToString(), sb.ToString(), null, 0);
            // Shows the message and navigates back to the list page.
            JscriptMsg("修改信息成功！", "stevedore_list.aspx");
        }
        /// <summary>
        /// 设置司机的白名单或黑名单
        /// </summary>
        /// <param name="driver"></param>
        private void SetDriverWhiteList(Stevedore driver)
        {
            // Nothing happens unless at least one radio has a positive selection. A list is
            // touched only when its selection differs from current membership. For example,
            // whitelist currently 2 (absent) with 1 selected calls ValidateWhiteList(driver, 1,
            // 1), which adds the entry.
            if (rbAddWhiteList.SelectedValue.ToInt() > 0 || rbAddBlackList.SelectedValue.ToInt() > 0)
            {
                int white = rbAddWhiteList.SelectedValue.ToInt();
                int black = rbAddBlackList.SelectedValue.ToInt();
                whiteValue = Convert.ToInt32(new SpecialUserService().GetByUserid(Stevedore.id.ToString(), 1) == null ? "2" : "1");
                blackValue = Convert.ToInt32(new SpecialUserService().GetByUserid(Stevedore.id.ToString(), 2) == null ? "2" : "1");
                if (white > 0 && white != whiteValue)
                {
                    ValidateWhiteList(driver, 1, white);
                }
                if (black > 0 && black != blackValue)
                {
                    ValidateWhiteList(driver, 2, black);
                }
            }
        }
        /// <summary>
        /// 验证白名单
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="type"></param>
        /// <param name="data"></param>
        private void ValidateWhiteList(Stevedore driver, int type, int data)
        {
            // Type 1 is the whitelist and 2 the blacklist. For both data values a missing entry is
            // created and an existing one removed, so each call toggles membership. Because the
            // caller only calls when the selection differs from current state, the toggle ends on
            // the selected state.
            SpecialUser special = new SpecialUserService().GetByUserid(driver.id.ToString(), type);
            if (data == 2)
            {
                if (special == null)
                {
                    special = new SpecialUser()
                    {
                        isLock = false,
                        userId = driver.id,
                        status = 0,
                        username = driver.name,
                        createTime = DateTime.Now,
                        type = type,
                        remorks = "后台司机端编辑加入"
                    };
                    new SpecialUserService().Save(special);
                }
                else
                {
                    new SpecialUserService().Remove(special.id.ToString());
                }
            }
            else if (data == 1)
            {
                if (special == null)
                {
                    special = new SpecialUser()
                    {
                        isLock = false,
                        userId = driver.id,
                        status = 0,
                        username = driver.name,
                        createTime = DateTime.Now,
                        type = type,
                        remorks = "后台司机端编辑加入"
                    };
                    new SpecialUserService().Save(special);
                }
                else
                {
                    new SpecialUserService().Remove(special.id.ToString());
                }
            }
        }

        /// <summary>
        /// Picking a blacklist value clears the whitelist choice, so the form never posts both.
        /// </summary>
        protected void rbAddBlackList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(rbAddBlackList.SelectedValue.ToString()))
            {
                rbAddWhiteList.ClearSelection();
            }
        }

        /// <summary>
        /// Mirror of the blacklist handler: a whitelist choice clears the blacklist selection.
        /// </summary>
        protected void rbAddWhiteList_SelectedIndexChanged1(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(rbAddWhiteList.SelectedValue.ToString()))
            {
                rbAddBlackList.ClearSelection();
            }
        }

        protected void btnRemoveAccount_Click(object sender, EventArgs e)
        {
            // The entries are reloaded here because alipayList is not kept between requests. Only
            // the first entry is deleted and dropped from the local list. The message and success
            // redirect happen only when a reason was typed and no entries remain afterwards.
            alipayList = new UserBankService().GetAliPayList(Stevedore.id.ToString(), 2);
            if (alipayList != null)
            {
                if (alipayList.Any())
                {
                    new UserBankService().Delete(alipayList[0]);
                    alipayList.RemoveAt(0);
                    if (!string.IsNullOrEmpty(txtRemoveAccount.Text.Trim()))
                    {
                        if (!alipayList.Any())
                        {
                            new RENVENIX.Content.Service.MessageService().AddMsg(new AddMsgInput
                            {
                                Content = txtRemoveAccount.Text.Trim(),
                                Title = "您的账户解除绑定",
                                MessageType = MessageType.Msg,
                                UserId = Stevedore.id,
                                MsgGetType = MsgGetType.Manage,
                                SendType = MsgSendType.system,
                                OrderNo = "1"
                            }, "");
                            JscriptMsg("解除绑定成功！", "stevedore_edit.aspx?id=" + Stevedore.id.ToString());
                        }
                    }
                }
            }
        }
    }
}
