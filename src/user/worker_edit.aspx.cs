/*
 * Loads one worker's record for an admin edit page, fills the form controls and paged history
 * lists, and applies the admin's changes when the form is posted back. Page_Load runs on every
 * request and sets the Worker field from the id query value; the click handlers run after it in
 * the same request, and several of them read that field. btnSubmit_Click reloads the record by the
 * hidden id and copies the form back onto it. It also updates the special-user list records, saves
 * the worker, writes an admin log entry, sends the worker a message and updates the job-check
 * rows. Other buttons unbind payout accounts, deduct from the bond or the balance with a log and a
 * notice, or clear stored SMS codes for the worker's phone.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using RENVENIX.Common;
using RENVENIX.Components;
using RENVENIX.Content.Model;
using RENVENIX.Content.Model.Ext;
using System.Collections.Generic;
using RENVENIX.Content.Service;
using RENVENIX.Content.Service.Ext;
using RENVENIX.Repository;
using static System.Net.WebRequestMethods;
using System.Net.Http;
using Newtonsoft.Json;
using System.Web.Http;
using ThoughtWorks.QRCode.Codec;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text;
using RENVENIX.Content.Dto;
using System.Reflection.Emit;
using System.Data.Sql;
using System.Data;
using System.Text.RegularExpressions;
using System.Linq.Expressions;

namespace RENVENIX.Web.admin.user
{
    public partial class worker_edit : ManagePage
    {
        /// <summary>
        /// Replaced on every request by Page_Load with the record for the id query value. The
        /// account-removal and SMS-clearing handlers read it, so they depend on Page_Load having
        /// run first in the same request.
        /// </summary>
        public UserWorker Worker = new UserWorker();
        public string strPackage = "";
        public List<Order> OrderList = new List<Order>();
        public List<UserWorkerJobCheck> jobCheckList = new List<UserWorkerJobCheck>();
        public List<V_Withdraw> WithdrawList = new List<V_Withdraw>();
        /// <summary>
        /// Collected by WorkerTypeBind from the area settings and used as the data source of the
        /// worker-type drop-down.
        /// </summary>
        public List<WorkerTypeDictionary> carDataInfo = new List<WorkerTypeDictionary>();
        public List<WorkerBlockRecord> UserBlockList = new List<WorkerBlockRecord>();
        public int HistoryRecord = 0;
        public List<Message> messageList = new List<Message>();

        /// <summary>
        /// Picture HTML and text fields for the markup. In this page only Logo, imgCardInHand,
        /// imgHealth, imgBaoxian and imgIdCard are set, and only on the first, non-postback load.
        /// </summary>
        public string validateSamplePictureId = string.Empty;
        public string validatePictureId = string.Empty;
        public string WorkerInviteName = string.Empty;
        public string lastOperateUser = string.Empty;
        public string lastOperateTime = string.Empty;
        public string Logo = string.Empty;
        public string imgCardInHand = string.Empty;
        public string imgHealth = string.Empty;
        public string imgcarNo = string.Empty;
        public string imgBaoxian = string.Empty;
        public string imgIdCard = string.Empty;
        public string imgMonthPic = string.Empty;
        public string imgUpload = string.Empty;
        public string imgShowMonth = string.Empty;
        public string imgShowUpload = string.Empty;
        public string imgRoadTransport = string.Empty;
        public string imgDegreeAngle = string.Empty;

        /// <summary>
        /// Current list membership computed in SetWorkerWhiteList: 1 means a special-user record of
        /// that type exists, 2 means none does.
        /// </summary>
        private int blackValue = 0;
        private int whiteValue = 0;
        public string WorkerId;
        public string WorkerLevel;

        public DateTime? showHtml;

        /// <summary>
        /// Payout account lists, loaded on first display to fill the bound-account labels and
        /// loaded again by each removal handler before it deletes.
        /// </summary>
        private List<UserBank> alipayList;
        private List<UserBank> wxList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Converts the id query value to a Guid and back to text, so the id is passed on as a
            // normalized Guid string.
            var id = DTRequest.GetString("id").ToGuid().ToString();
            var act = DTRequest.GetString("action").ToLower();
            // In show mode the submit button and the totals panel are hidden, so the page is
            // read-only for saving worker data.
            if (act == "show") {
                btnSubmit.Visible = false;
                plWorkerTotalAmountInfo.Visible = false;
            }
            Session["userid"] = id;
            // Session.Timeout is in minutes, so the session stays alive for 45 idle minutes.
            Session.Timeout = 45;
            this.WorkerId = id;
            Worker = new UserWorkerService().GetById(id);

            // The city lookup, the level name and the last manager-log entry are read before the
            // null check on Worker. Each of them uses null-conditional access or the id string, so
            // a missing worker still reaches the exception below.
            var cnId = new AreaService().GetAreaByName(Worker?.city)?.cityId;

            WorkerLevel = new WorkerLeavelService().getLevelModelByUserId(id)?.leavelName;


            // Reads the most recent admin log entry for this id. With no entry both fields stay
            // empty strings.
            var model = new ManagerLogService().GetLastModel(id);
            lastOperateUser = model == null ? "" : model.user_name;
            lastOperateTime = model == null ? "" : model.add_time.ToString();

            if (Worker == null)
            {
                throw new RENVENIX.Common.BybExecptionExt("工人不存在");
            }
            WorkerInviteName = "自己注册";

            // Client-side confirm dialogs: returning false from the onClick script cancels the
            // postback, so the server handlers run only after the admin confirms.
            btnRemoveAccount.Attributes["onClick"] = "javascript:return confirm('确认要解除绑定支付宝帐号信息吗？');";
            btnRemoveAccount2.Attributes["onClick"] = "javascript:return confirm('确认要解除绑定微信帐号信息吗？');";

            btnSubmit.Attributes["onClick"] = "javascript:return confirm('确认修改当前工人的信息吗？');";


            // Controls are filled only on the first GET. On postback ViewState keeps the admin's
            // edits, so refilling them here would overwrite the submitted values before the click
            // handler reads them.
            if (!IsPostBack)
            {
                WorkerTypeBind();
                txtWorkerName.Text = Worker.name;
                txtWorkerIdCard.Text = Worker.idCard;
                // The box holds the number without a cancellation suffix; btnSubmit_Click adds it again.
                tbtel.Text = Worker.tel.Split('z')[0];

                txtPictureId.Text = Worker.avatar;
                Logo = GetPictureHtml(Worker.avatar, 0);
                txtimgCardInHand.Text = Worker.ImgIdCardInHand;
                txtimgHealth.Text = Worker.ImgHealthCard;
                imgCardInHand = GetWorkerPictureHtml(Worker.ImgIdCardInHand);
                imgHealth = GetWorkerPictureHtml(Worker.ImgHealthCard);
                imgBaoxian = GetWorkerPictureHtml(Worker.imgBaoxian);
                imgIdCard = GetWorkerPictureHtml(Worker.imgIdCard1);

                // The stored fields are written into the radio lists as their string forms. The
                // worker status therefore has to match one of the list item values.
                rbStatus.SelectedValue = Worker.status.ToString();
                rbLock.SelectedValue = Worker.isBlock ? "1" : "0";
                // The cancellation state is not stored separately. It is read from whether the
                // stored phone text contains a "z", which btnSubmit_Click adds when the account is
                // cancelled.
                rbZhuxiao.SelectedValue = Worker.tel.Contains("z") ? "1" : "0";
                rbCanWithDraw.SelectedValue = Worker.isCanWithdraw.ToString();
                rbCanSnap.SelectedValue = Worker.canSnap.ToString();
                rbSafe.SelectedValue = Worker.isSafe.ToString();
                rbFirstOrder.SelectedValue = Worker.firstSnap.ToString();
                // Special-user type 2 drives the black-list radios and type 1 the white-list
                // radios. "1" means a record exists and "2" means none does, which is the same
                // encoding SetWorkerWhiteList compares against.
                rbAddBlackList.SelectedValue = new SpecialUserService().GetByUserid(Worker.id.ToString(), 2) == null ? "2" : "1";
                rbAddWhiteList.SelectedValue = new SpecialUserService().GetByUserid(Worker.id.ToString(), 1) == null ? "2" : "1";
                txtStatus.Text = Worker.statusMsg;
                rbBaseInfoStatus.SelectedValue = Worker.baseInfoStatus.ToString();
                txtBaseInfoStatus.Text = Worker.baseInfoStatusMsg;
                ListBoxBaseInfoStatus.Text = Worker.baseInfoStatusMsg;
                rbBondStatus.SelectedValue = Worker.bondStatus.ToString();
                txtBondStatus.Text = Worker.bondStatusMsg;

                rbTrainStatus.SelectedValue = Worker.trainStatus.ToString();
                txtTrainStatus.Text = Worker.trainStatusMsg;

                txtCityName.Text = Worker.city;

                settleCount.Value = Worker.SettledPayType.ToString();
                txtSuggest.Value = Worker.SuggestCount.ToString();
                txtViolation.Value = Worker.ViolationCount.ToString();
                txtTousu.Value = Worker.TsCount.ToString();
                txtFreeSnap.Text = Worker.FreeSnapCount.ToString();
                // Only user names containing "admin" (a case-sensitive test here) can edit the
                // bond status. For other users the radios and text box are disabled and the
                // confirmation checkbox is hidden.
                if (!GetAdminInfo().user_name.Contains("admin"))
                {
                    rbBondStatus.Enabled = false;
                    txtBondStatus.Enabled = false;
                    cbxUpdateBondStatus.Visible = false;
                }
                hfId.Value = Worker.id.ToString();

                #region 加载工人的支付宝信息
                // 支付宝解绑
                alipayList = new UserBankService().GetAliPayList(id, 3);
                if (alipayList != null)
                {
                    // Only the first account in the list is shown. An empty list, or a first entry
                    // with no bankNo, disables the removal button and grays it; a null list leaves
                    // the button as it is.
                    if (alipayList.Any() && !string.IsNullOrEmpty(alipayList[0].bankNo))
                    {
                        // The pattern matches exactly 16 digits that begin with 2088. Such an id
                        // is shown by its nickname when one is stored; any other value is shown as
                        // the raw bankNo.
                        if (Regex.IsMatch(alipayList[0].bankNo, @"^2088(\d){12}$") && !string.IsNullOrEmpty(alipayList[0].nickName))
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
                // 微信解绑
                wxList = new UserBankService().GetWxList(id, 3);
                if (wxList != null)
                {
                    if (wxList.Any() && !string.IsNullOrEmpty(wxList[0].bankNo))
                    {
                        if (Regex.IsMatch(wxList[0].bankNo, @"^2088(\d){12}$") && !string.IsNullOrEmpty(wxList[0].nickName))
                        {
                            BondAccount2.Text = wxList[0].nickName;
                        }
                        else
                        {
                            BondAccount2.Text = wxList[0].bankNo;
                        }
                    }
                    else
                    {
                        btnRemoveAccount2.Enabled = false;
                        btnRemoveAccount2.BackColor = Color.Gray;
                    }
                }
                #endregion
            }

            // Each history list has its own page number in the query string (p1, p2, p4), and each
            // defaults to 1. All lists use 20 rows per page.
            var pageSize = 20;
            var pageIndex = DTRequest.GetString("p1").ToInt(1);
            var pageIndex2 = DTRequest.GetString("p2").ToInt(1);
            var pageIndex3 = DTRequest.GetString("p3").ToInt(1);
            var pageIndex4 = DTRequest.GetString("p4").ToInt(1);
            var pageIndex5 = DTRequest.GetString("p5").ToInt(1);

            var pageIndex6 = DTRequest.GetString("p6").ToInt(1);
            var paramData = new Dictionary<string, string>
            {
                { "userid",id }
            };
            var order = new OrderService().GetWorkerOrderList(Worker.id.ToString(), pageIndex, pageSize);
            var withdraw = new WorkerWithdrawService().GetWorkerWithdraw(pageIndex2, pageSize, id);
            // The job-check list is fetched with pageIndex, the p1 value that also pages the
            // orders.
            var jobCheck = new UserWorkerJobCheckService().GetWorkerJobCheckList(Worker.id.ToString(), pageIndex, pageSize);
            var blockRecord = new WorkerBlockRecordService().getWorkerBlockRecord(pageIndex4, pageSize, id);
            OrderList = order.Items;
            jobCheckList = jobCheck.Items;
            WithdrawList = withdraw.Items;
            UserBlockList = blockRecord.Items;
            messageList = new MessageService().getMessagebyType("4", id);

            // For each pager link template, the p-parameter slot gets the literal __id__ token,
            // the worker slot gets id and p gets 1. The result goes to OutPageList together with
            // the total row count and a value of 8.
            var pageListHtml = Utils.CombUrlTxt("worker_edit.aspx", "id={1}&p1={0}&p={2}", new string[] { "__id__", id, "1" });
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, order.TotalItems, pageListHtml, 8);
            var pageListHtml2 = Utils.CombUrlTxt("worker_edit.aspx", "id={1}&p2={0}&p={2}", new string[] { "__id__", id, "1" });
            page2.InnerHtml = Utils.OutPageList(pageSize, pageIndex2, withdraw.TotalItems, pageListHtml2, 8);

            var pageListHtml3 = Utils.CombUrlTxt("worker_edit.aspx", "id={1}&p3={0}&p={2}", new string[] { "__id__", id, "1" });
            var pageListHtml5 = Utils.CombUrlTxt("worker_edit.aspx", "id={1}&p5={0}&p={2}", new string[] { "__id__", id, "1" });

            var pageListHtml4s = Utils.CombUrlTxt("worker_edit.aspx", "id={1}&p4={0}&p={2}", new string[] { "__id__", id, "1" });
            page4.InnerHtml = Utils.OutPageList(pageSize, pageIndex4, blockRecord.TotalItems, pageListHtml4s, 8);

            var pageListHtml6 = Utils.CombUrlTxt("worker_edit.aspx", "id={1}&p6={0}&p={2}", new string[] { "__id__", id, "1" });


        }

        /// <summary>
        /// Maps an apply status code to its label: "3" rejected, "2" approved, and any other value,
        /// including null, pending review.
        /// </summary>
        public string GetApplyName(string type)
        {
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
        /// Maps a transfer code to its label. "2" is transferred; "1" and every other value show
        /// not transferred.
        /// </summary>
        public string GetDealName(string type)
        {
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
        /// Maps a verification code to its label: "1" pending, "2" passed, "3" failed, anything
        /// else a default label.
        /// </summary>
        public string GetWorkerValidate(string type)
        {
            switch (type)
            {
                case "1":
                    return "待验证";

                case "2":
                    return "验证通过";

                case "3":
                    return "验证不通过";
                default:
                    return "默认";
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Reloads the worker by the hidden id rather than using the Worker field, so the form
            // values are applied to a fresh copy of the stored record. The original tel and
            // FreeSnapCount are kept for the change log below.
            var model = new UserWorkerService().GetById(hfId.Value);
            var tel = model.tel;
            var FreeSnapCount = model.FreeSnapCount;//是否编辑抢单次数
            model.isBlock = rbLock.SelectedValue.ToInt() > 0;
            model.status = rbStatus.SelectedValue.ToInt();
            // Sets a first value from the stored phone. If cancelled, it appends "zhuxiao" plus
            // the unpadded month and day. If not cancelled, it keeps the first 11 characters,
            // which strips an earlier suffix from an 11-character number such as
            // "13800000000zhuxiao37". The phone box below replaces this value whenever it is not
            // blank.
            model.tel = rbZhuxiao.SelectedValue == "1" ? (model.tel + "zhuxiao" + DateTime.Now.Month + DateTime.Now.Day) : model.tel.Substring(0, 11);
            // int.Parse throws on text that is not a whole number. This handler has no catch, so a
            // bad value stops the save before anything is written.
            model.isCanWithdraw = int.Parse(rbCanWithDraw.SelectedValue);
            model.canSnap = int.Parse(rbCanSnap.SelectedValue);
            model.isSafe = int.Parse(rbSafe.SelectedValue);

            // 操作修改工人手机号，这里验证工人手机号，在工人修改自己绑定的手机号时候进行验证
            if (!string.IsNullOrEmpty(tbtel.Text.Trim()))
            {
                // Refuses a number already held by a different worker record. Finding the same
                // worker, or no worker, lets the new number through.
                var workerTelModel = new UserWorkerService().GetByTel(tbtel.Text.Trim());
                if (workerTelModel != null && workerTelModel?.id != model.id)
                {
                    JscriptMsg("手机号已注册，请先注销原绑定手机号！", "worker_edit.aspx?id=" + model.id.ToString() + "&city=" + model.city);
                    return;
                }
                else
                    model.tel = rbZhuxiao.SelectedValue == "1" ? (tbtel.Text.Trim() + "zhuxiao" + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute) : tbtel.Text.Trim();
            }

            if (rbZhuxiao.SelectedValue == "1")
            {
                // Cancelling the account also clears the worker's tokens through ClearZxToken.
                new LoginTokenService().ClearZxToken(model.id.ToString());
            }

            model.idCard = txtWorkerIdCard.Text.Trim();
            model.ImgIdCardInHand = txtimgCardInHand.Text.Trim();
            // A blank password box leaves the hash unchanged. Otherwise the new hash is built from
            // the entered text and the existing salt.
            if (!string.IsNullOrEmpty(txtPwd.Text))
            {
                model.pwd = new UserWorkerService().CreatePwd(txtPwd.Text, model.salt);
            }
            model.statusMsg = txtStatus.Text;
            model.baseInfoStatus = rbBaseInfoStatus.SelectedValue.ToInt();
            model.SettledPayType = int.Parse(settleCount.Value);
            model.FreeSnapCount = int.Parse(txtFreeSnap.Text);
            model.SuggestCount = int.Parse(txtSuggest.Value);
            model.ViolationCount = int.Parse(txtViolation.Value);
            model.TsCount = int.Parse(txtTousu.Value);

            // Status "2" requires a failure type. With "-1" still selected, the handler shows a
            // message and returns before any save.
            if (rbBaseInfoStatus.SelectedValue == "2")
            {
                if (ddlFaildType.SelectedValue != "-1")
                {
                    model.auditFaildType = ddlFaildType.SelectedValue.ToInt();
                }
                else
                {
                    JscriptMsg("请选择不通过类型！", "");
                    return;
                }
            }
            if (rbBaseInfoStatus.SelectedValue == "1")
            {
                model.auditFaildType = 4; // 通过没有审核类型
            }
            // The free-text reason wins when it is not blank. Otherwise the reason chosen in the
            // list box is stored.
            model.baseInfoStatusMsg = string.IsNullOrEmpty(txtBaseInfoStatus.Text.Trim()) ? ListBoxBaseInfoStatus.SelectedValue : txtBaseInfoStatus.Text;
            // Admin check is case-insensitive here. oldModel is read again from storage, so a
            // mismatch means the stored bond status differs from the reloaded copy or from the
            // selected radio. A change is applied only when cbxUpdateBondStatus is ticked; without
            // it the handler returns before saving anything.
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                var oldModel = new UserWorkerService().GetById(model.id.ToString());
                if (oldModel != null)
                {
                    if (!oldModel.bondStatus.Equals(model.bondStatus) || !oldModel.bondStatus.Equals(rbBondStatus.SelectedValue.ToInt()))
                    {
                        if (cbxUpdateBondStatus.Checked)
                        {
                            model.bondStatus = rbBondStatus.SelectedValue.ToInt();
                            model.bondStatusMsg = txtBondStatus.Text;
                        }
                        else
                        {
                            JscriptMsg("正在更新工人信息,请重新编辑保证金状态！", "worker_edit.aspx?id=" + model.id.ToString());
                            return;
                        }
                    }
                    else
                    {
                        model.bondStatus = rbBondStatus.SelectedValue.ToInt();
                        model.bondStatusMsg = txtBondStatus.Text;
                    }
                }
            }

            model.name = txtWorkerName.Text.Trim();

            // Picture fields are overwritten only when their box is non-empty, so clearing a box
            // never removes a stored picture.
            if (!string.IsNullOrEmpty(txtPictureId.Text))
            {
                model.avatar = this.txtPictureId.Text;
            }
            if (!string.IsNullOrEmpty(txtimgCardInHand.Text))
            {
                model.ImgIdCardInHand = this.txtimgCardInHand.Text;
            }
            if (!string.IsNullOrEmpty(txtimgBaoxian.Text))
            {
                model.imgBaoxian = this.txtimgBaoxian.Text;
            }
            if (!string.IsNullOrEmpty(txtimgHealth.Text))
            {
                model.ImgHealthCard = this.txtimgHealth.Text;
            }
            if (!string.IsNullOrEmpty(workerTypebin.SelectedValue))
            {
                model.workerType = Convert.ToInt32(workerTypebin.SelectedValue);
            }


            // Runs before Save, so list records are added or removed even if a later step stops
            // the handler.
            SetWorkerWhiteList(model);

            model.trainStatus = rbTrainStatus.SelectedValue.ToInt();
            model.trainStatusMsg = txtTrainStatus.Text;
            // A worker with no stored city gets a message pointing to the list page, and the code
            // then carries on and stores the city box value.
            if (string.IsNullOrEmpty(model.city))
            {
                JscriptMsg("city为空,并且修改成功", "worker_list.aspx");
            }
            model.city = txtCityName.Text;

            // Any positive free-grab count marks the worker as a VIP user. A zero count leaves the
            // existing flag as it is.
            if (model.FreeSnapCount > 0)
            {
                model.isVIPUser = true;
            }

            new UserWorkerService().Save(model);
            // The level info is updated from the model just saved, so it sees the new type and
            // status values.
            new UserWorkerService().SetWorkerLeavelInfo(model);  // 跟新工人等级信息

            var sb = new StringBuilder();
            sb.AppendFormat("用户:{0} 将工人 {1} 的基本信息：\r\n", GetAdminInfo().user_name, model.name + "_" + model.tel);
            sb.AppendFormat("当前工种为：{0},\r\n", GetWorkerNameByCode(model.workerType));
            // The log text differs by role. Admin entries include the bond status; other entries
            // include the frozen state instead. Both include the reason box text.
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                sb.AppendFormat(" 认证状态改为:{0} ,保证金状态修改为: {1} ,基本信息审核改为:{2},原因为：{3}", GetUserPassName(model.status), GetBondStatus(model.bondStatus), GetBaseInfoStatus(model.baseInfoStatus), txtBaseInfoStatus.Text);
            }
            else
            {
                sb.AppendFormat(" 认证状态改为:{0} ,基本信息审核改为:{1},冻结状态改为:{2} ,原因为：{3}", GetUserPassName(model.status), GetBaseInfoStatus(model.baseInfoStatus), model.isBlock ? "是" : "否", txtBaseInfoStatus.Text);
            }
            // The old phone is compared with the final one, so adding or removing the cancellation
            // suffix is also logged as a phone change.
            if (tel != model.tel)
            {
                sb.AppendFormat(" 电话号码:{0} , 修改为:{1},", tel, model.tel);
            }
            if (FreeSnapCount != model.FreeSnapCount)
            {
                sb.AppendFormat(" 抢单次数:{0} , 修改为:{1},", FreeSnapCount.ToString(), txtFreeSnap.Text);
                if (model.FreeSnapCount > 0)
                {
                    model.isVIPUser = true;
                }
            }
            AddAdminLog(DTEnums.ActionEnum.修改.ToString(), sb.ToString(), model.id.ToString(), 1);

            // 更改工人的案件审核信息
            SendBaseInfoMessageToWorker(model.id);

            // 工种表的更新
            if (jobcheckStr.Value.Contains(","))
            {
                var idList = jobcheckStr.Value.Split(new char[] { ',' });
                foreach (var id in idList)
                {
                    if (id.Contains('|'))
                    {
                        var arr1 = id.Split(new char[] { '|' });
                        var jobCheckModel = new UserWorkerJobCheckService().GetById(arr1[0]);
                        if (jobCheckModel != null)
                        {
                            jobCheckModel.status = arr1[1].ToInt();
                            // When base info is approved (1), rows whose worker type has
                            // isCanServicesItem equal to 0 are forced to status 1, whatever status
                            // the page sent.
                            if (model.baseInfoStatus == 1)
                            {
                                var wtdData = new WorkerTypeDictionaryService().GetModel(jobCheckModel.workerTypeId);
                                if (wtdData?.isCanServicesItem == 0)
                                {
                                    jobCheckModel.status = 1;
                                }
                            }
                            // Status text follows codes 0 to 3. Any other code keeps the row's
                            // previous statusMsg.
                            if (jobCheckModel.status == 0)
                            {
                                jobCheckModel.statusMsg = "待认证";
                            }
                            else if (jobCheckModel.status == 1)
                            {
                                jobCheckModel.statusMsg = "审核通过";
                            }
                            else if (jobCheckModel.status == 2)
                            {
                                jobCheckModel.statusMsg = "认证失败";
                            }
                            else if (jobCheckModel.status == 3)
                            {
                                jobCheckModel.statusMsg = "审核中,请耐心等待...";
                            }
                            jobCheckModel.updateTime = DateTime.Now;
                        }
                        // Save runs for every "id|status" piece, including those whose lookup
                        // returned null.
                        new UserWorkerJobCheckService().Save(jobCheckModel);
                    }
                }
            }

            JscriptMsg("修改信息成功！", "worker_list.aspx");
        }



        /// <summary>
        /// Turns the two radio lists into list records. Each list is acted on only when its value
        /// converts to a positive number and differs from the stored membership. For example, a
        /// worker with no white-list record has whiteValue 2; choosing "1" calls ValidateWhiteList
        /// with type 1, which finds no record and creates one. Choosing "2" while a record exists
        /// removes it.
        /// </summary>
        private void SetWorkerWhiteList(UserWorker worker)
        {
            if (rbAddWhiteList.SelectedValue.ToInt() > 0 || rbAddBlackList.SelectedValue.ToInt() > 0)
            {
                var nowWhite = rbAddWhiteList.SelectedValue.ToInt();
                var nowBlack = rbAddBlackList.SelectedValue.ToInt();
                // Membership is looked up again here through the Worker field, which Page_Load
                // loaded in this request, instead of reusing the values set on first display.
                whiteValue = new SpecialUserService().GetByUserid(Worker.id.ToString(), 1) == null ? 2 : 1;
                blackValue = new SpecialUserService().GetByUserid(Worker.id.ToString(), 2) == null ? 2 : 1;
                if (nowWhite > 0 && nowWhite != whiteValue)
                {
                    ValidateWhiteList(worker, 1, nowWhite);
                }
                if (nowBlack > 0 && nowBlack != blackValue)
                {
                    ValidateWhiteList(worker, 2, nowBlack);
                }
            }

        }

        /// <summary>
        /// This looks up the worker's existing record of the given type. Either choice creates a
        /// record of that type when none exists, and removes the found record when one exists.
        /// </summary>
        private void ValidateWhiteList(UserWorker worker, int type, int data)
        {
            // The "data" value is not used to pick the action. Whether a record of this type
            // already exists decides between creating and removing, so a call only makes sense
            // when the choice differs from the current state, which the caller checks.
            var model = new SpecialUserService().GetByUserid(worker.id.ToString(), type);
            if (data == 2)
            {
                if (model == null)
                {
                    model = new SpecialUser()
                    {
                        isLock = false,
                        userId = worker.id,
                        status = 0,
                        username = worker.name,
                        createTime = DateTime.Now,
                        type = type,  // 1 白名单    2 非白名单
                        remorks = "后台工人端编辑加入",
                    };
                    new SpecialUserService().Save(model);
                }
                else
                {
                    new SpecialUserService().Remove(model.id.ToString());
                }
            }
            else if (data == 1)
            {
                if (model == null)
                {
                    model = new SpecialUser()
                    {
                        isLock = false,
                        userId = worker.id,
                        status = 0,
                        username = worker.name,
                        createTime = DateTime.Now,
                        type = type,  // 1 白名单    2 非白名单
                        remorks = "后台工人端编辑加入",
                    };
                    new SpecialUserService().Save(model);
                }
                else
                {
                    new SpecialUserService().Remove(model.id.ToString());
                }
            }

        }

        /// <summary>
        /// Picking a black-list value clears the white-list selection, so the two lists are not
        /// both selected from the page.
        /// </summary>
        protected void rbAddBlackList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(rbAddBlackList.SelectedValue.ToString()))
            {
                rbAddWhiteList.ClearSelection();
            }
        }

        /// <summary>
        /// Mirror of the handler above: picking a white-list value clears the black-list selection.
        /// </summary>
        protected void rbAddWhiteList_SelectedIndexChanged1(object sender, EventArgs e)
        {
            if (!(string.IsNullOrEmpty(rbAddWhiteList.SelectedValue.ToString())))
            {
                rbAddBlackList.ClearSelection();
            }
        }

        /// <summary>
        /// Deletes only the first account returned, then drops it from the local copy. The notice
        /// and the success message appear only when a reason was typed and no accounts remain. In
        /// any other case the deletion still happens silently.
        /// </summary>
        protected void btnRemoveAccount_Click(object sender, EventArgs e)
        {
            alipayList = new UserBankService().GetAliPayList(Worker.id.ToString(), 3);
            if(alipayList != null)
            {
                if (alipayList.Any())
                {
                    new UserBankService().Delete(alipayList[0]);
                    alipayList.RemoveAt(0);
                    if (!string.IsNullOrEmpty(txtRemoveAccount.Text.Trim()))
                    {
                        if (!alipayList.Any())
                        {
                            //发送消息
                            new MessageService().AddMsg(new AddMsgInput
                            {
                                Content = txtRemoveAccount.Text.Trim(),
                                Title = "您的账户解除绑定",
                                MessageType = DTEnum.MessageType.您的账户被解绑,
                                UserId = Worker.id,
                                MsgGetType = DTEnum.MsgGetType.工人通知,
                                SendType = DTEnum.MsgSendType.单发,
                                OrderNo = "1",
                                OrderTypes = 3,
                            }, "");
                            JscriptMsg("解除绑定成功！", "worker_edit.aspx?id=" + Worker.id.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the handler above for the other account list, using the same reason text
        /// box.
        /// </summary>
        protected void btnRemoveAccount2_Click(object sender, EventArgs e)
        {
            wxList = new UserBankService().GetWxList(Worker.id.ToString(), 3);
            if (wxList != null)
            {
                if (wxList.Any())
                {
                    new UserBankService().Delete(wxList[0]);
                    wxList.RemoveAt(0);
                    if (!string.IsNullOrEmpty(txtRemoveAccount.Text.Trim()))
                    {
                        if (!wxList.Any())
                        {
                            //发送消息
                            new MessageService().AddMsg(new AddMsgInput
                            {
                                Content = txtRemoveAccount.Text.Trim(),
                                Title = "您的账户解除绑定",
                                MessageType = DTEnum.MessageType.您的账户被解绑,
                                UserId = Worker.id,
                                MsgGetType = DTEnum.MsgGetType.工人通知,
                                SendType = DTEnum.MsgSendType.单发,
                                OrderNo = "1",
                                OrderTypes = 3,
                            }, "");
                            JscriptMsg("解除绑定成功！", "worker_edit.aspx?id=" + Worker.id.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 工人工种绑定
        /// </summary>
        private void WorkerTypeBind()
        {
            // The city comes from the "city" query value, or "全国" when it is empty. The drop-down
            // is filled only when the area lookup returns settings, and settings without
            // WorkerTypeData are skipped.
            string city = "全国";
            if (DTRequest.GetString("city") != "")
            {
                city = DTRequest.GetString("city");
            }
            var cnId = new AreaService().GetAreaByName(city)?.cityId;
            var workerTypeList = new WorkerAreaSettingService().GetAreaByAreaId(cnId.ToString(), 2, true);
            if (workerTypeList != null ? workerTypeList.Any() : false)
            {
                foreach (WorkerAreaSetting weaSettings in workerTypeList)
                {
                    if (weaSettings.WorkerTypeData != null)
                    {
                        carDataInfo.Add(weaSettings.WorkerTypeData);
                    }
                }
                workerTypebin.DataSource = carDataInfo;
                workerTypebin.DataTextField = "name";
                workerTypebin.DataValueField = "code";
                workerTypebin.DataBind();
            }
            
            // The matching code becomes the selection. A worker whose type is 0 is set to "0"
            // instead, which needs a drop-down item with that value.
            foreach(var item in carDataInfo)
            {
                if (item.code.Equals(Worker?.workerType))
                {
                    workerTypebin.SelectedValue = item.code.ToString();
                }
                //不存在工种信息
                else if (Worker?.workerType == 0)
                {
                    workerTypebin.SelectedValue = "0";
                }
            }
        }

        public string GetWorkerNameByCode(int code)
        {
            // Returns null when no dictionary entry exists for the code. AppendFormat then writes
            // an empty value into the log text.
            return new WorkerTypeDictionaryService().GetModelByWorkerCode(code.ToString())?.name;
        }
        /// <summary>
        /// 更改基本信息，发送消息
        /// </summary>
        /// <param name="id"></param>
        private void SendBaseInfoMessageToWorker(Guid id)
        {
            new MessageService().AddMsg(new AddMsgInput
            {
                Title = txtBaseInfoStatus.Text,
                Content = txtBaseInfoStatus.Text,
                MessageType = DTEnum.MessageType.您的账户被解绑,
                UserId = id,
                MsgGetType = DTEnum.MsgGetType.工人通知,
                SendType = DTEnum.MsgSendType.单发,
                OrderNo = "1",
                OrderTypes = 3
            }, "");
        }

        /// <summary>
        /// Deducts from the latest bond log amount, not from a field on the worker. Math.Abs turns
        /// "-50" into 50. For example, a latest amount of 200 with 50 entered saves 150. Any
        /// exception, including a parse failure or a missing log, ends in the invalid-deduction
        /// message.
        /// </summary>
        protected void btnBondMinus_Click(object sender, EventArgs e)
        {
            var model = new UserWorkerService().GetById(hfId.Value);

            decimal minus;
            try
            {
                // A bond status of 0 means nothing has been paid, so no deduction is attempted.
                if(model.bondStatus == 0)
                {
                    JscriptMsg("未缴纳保证金！", "");
                    return;
                }
                if (txtMinus.Text.Trim() == "")
                {
                    JscriptMsg("请填写扣减金额！", "");
                    return;
                }
                minus = Math.Abs(decimal.Parse(txtMinus.Text.Trim()));
                var bargainLogModel = new BargainLogService().GetLatestWorkerBargainLog(model.id.ToString());
                // The amount may go down to exactly zero; only a deduction larger than the current
                // amount is refused.
                if (bargainLogModel.amount < minus)
                {
                    JscriptMsg("工人保证金余额不足！", "");
                    return;
                }
                bargainLogModel.amount -= minus;
                new BargainLogService().Save(bargainLogModel);
                var sb = new StringBuilder();
                sb.AppendFormat("用户:{0} 将工人 {1} 的基本信息：\r\n", GetAdminInfo().user_name, model.name + "_" + model.tel);
                sb.AppendFormat("进行扣除保证金：{0},\r\n", minus.ToString() + "元");
                sb.AppendFormat("扣款原因为：{0},\r\n", txtReason.Text.Trim());
                AddAdminLog(DTEnums.ActionEnum.修改.ToString(), sb.ToString(), model.id.ToString(), 1);

                //消息推送信息
                SendBondMinusInfoMessageToDriver(model.id);
                JscriptMsg("保证金扣除成功！", "worker_list.aspx");
            }
            catch (Exception)
            {
                JscriptMsg("保证金扣除不合法！", "");
            }
        }

        /// <summary>
        /// Deducts from the worker's totalBalance and records the result in an account log of type
        /// 9. A balance of 100 with 30 entered saves 70 and writes 70 as the log's totalBalance.
        /// The empty check is not trimmed, so blank spaces reach decimal.Parse and end in the catch
        /// message.
        /// </summary>
        protected void btnMinus_Click(object sender, EventArgs e)
        {
            var model = new UserWorkerService().GetById(hfId.Value);

            decimal minus;
            try
            {
                if (txtMinus.Text == "")
                {
                    JscriptMsg("请填写扣减金额！", "");
                    return;
                }
                minus = Math.Abs(decimal.Parse(txtMinus.Text.Trim()));
                if (model.totalBalance < minus)
                {
                    JscriptMsg("工人余额不足！", "");
                    return;
                }
                model.totalBalance -= minus;
                var worker_model = new AccountLog()
                {
                    createTime = DateTime.Now,
                    fromUser = "系统工人扣款",
                    giveby = 2,
                    remark = txtReason.Text.Trim(),
                    type = 9,
                    userId = model.id,
                    brokerage = 0.00m,
                    fromName = "自己",
                    amount = minus,
                    parentId = model.id,
                    parentName = model.name,
                    onAmount = model.onAmount,
                    offAmount = model.offAmount,
                    totalBalance = model.totalBalance,
                    userType = 3

                };

                // The log row is inserted before the worker is saved. Both receive the
                // post-deduction balance computed above.
                new AccountLogService().Insert(worker_model);
                new UserWorkerService().Save(model);
                var sb = new StringBuilder();
                sb.AppendFormat("用户:{0} 将工人 {1} 的基本信息：\r\n", GetAdminInfo().user_name, model.name + "_" + model.tel);
                sb.AppendFormat("进行系统扣款：{0},\r\n", minus.ToString() + "元");
                sb.AppendFormat("扣款原因为：{0},\r\n", txtReason.Text.Trim());
                AddAdminLog(DTEnums.ActionEnum.修改.ToString(), sb.ToString(), model.id.ToString(), 1);

                //消息推送信息
                SendMinusInfoMessageToDriver(model.id);
                JscriptMsg("扣款成功！", "worker_list.aspx");
            }
            catch (Exception)
            {
                JscriptMsg("扣款不合法！", "");
            }

        }

        /// <summary>
        /// Builds a refund notice for one worker, with the reason box as its content.
        /// </summary>
        private void SendPlusInfoMessageToDriver(Guid id)
        {
            new MessageService().AddMsg(new AddMsgInput
            {
                Title = "系统工人退款",
                Content = txtReason.Text,
                MessageType = DTEnum.MessageType.系统退款通知,
                UserId = id,
                MsgGetType = DTEnum.MsgGetType.工人通知,
                SendType = DTEnum.MsgSendType.单工人,
                OrderNo = "1",
                OrderTypes = 3
            }, "");
        }

        /// <summary>
        /// Deduction notices for the balance and for the bond both use the reason box text. They
        /// differ only in title.
        /// </summary>
        private void SendMinusInfoMessageToDriver(Guid id)
        {
            new MessageService().AddMsg(new AddMsgInput
            {
                Title = "系统工人扣款",
                Content = txtReason.Text,
                MessageType = DTEnum.MessageType.系统扣款通知,
                UserId = id,
                MsgGetType = DTEnum.MsgGetType.工人通知,
                SendType = DTEnum.MsgSendType.单工人,
                OrderNo = "1",
                OrderTypes = 3
            }, "");
        }

        private void SendBondMinusInfoMessageToDriver(Guid id)
        {
            new MessageService().AddMsg(new AddMsgInput
            {
                Title = "工人保证金扣款",
                Content = txtReason.Text,
                MessageType = DTEnum.MessageType.系统扣款通知,
                UserId = id,
                MsgGetType = DTEnum.MsgGetType.工人通知,
                SendType = DTEnum.MsgSendType.单工人,
                OrderNo = "1",
                OrderTypes = 3
            }, "");
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string oWhere = " Order BY createtime desc";

            var paramData1 = new Dictionary<string, string>();
            //发送验证码 清除原有验证码
            string sql = "delete from sms where tel=@0";
            DbHelper.CurrentDb.Execute(sql, new object[] { Worker.tel });
            JscriptMsg("清除成功！", "worker_edit.aspx?id=" + Worker.id.ToString());
        }

    }
}
