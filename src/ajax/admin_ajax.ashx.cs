/*
 * Serves admin-panel AJAX calls. It first confirms an admin session, then reads a lowercased
 * "action" value and routes it through a switch to one handler method. Each handler pulls its own
 * request parameters through DTRequest, changes data through a content service (often a raw SQL
 * Execute with positional @0/@1 parameters), and writes the shared JsonResult back as JSON. The
 * request context and the result object live in two fields that ProcessRequest prepares before any
 * handler runs, so the handlers only work when reached through it. Actions whose names contain
 * withdrawal-related substrings must also pass ManagerUtils.IsSafeOper. Many handlers turn any
 * exception into status 0 with a generic failure text, while the withdrawal and refund handlers
 * return the exception message itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using RENVENIX.Repository;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
using RENVENIX.Common;
using RENVENIX.Content;
using System.Data;


namespace RENVENIX.Web.admin.ajax
{
    /// <summary>
    /// admin_ajax 的摘要说明
    /// </summary>
    public class admin_ajax : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Holds the current request for the handler methods. It is assigned only after the login
        /// check passes, so a handler called outside ProcessRequest would find it null and throw at
        /// its final Response.Write.
        /// </summary>
        HttpContext _context;
        /// <summary>
        /// Result object that each handler fills and serialises as its last step. Success paths set
        /// only msg, so status keeps whatever value JsonResult starts with; failure paths set
        /// status to 0. IsReusable returns false, so ASP.NET builds a new handler per request and
        /// this object is never carried over from an earlier request.
        /// </summary>
        RENVENIX.Common.JsonResult rs = new RENVENIX.Common.JsonResult();
        public void ProcessRequest(HttpContext context)
        {
            // Replies are JSON text but go out with a plain-text content type, so the client
            // parses the body itself.
            context.Response.ContentType = "text/plain";
            // The session check runs before anything else and goes through ManagePage rather than
            // this class's own IsAdminLogin. Without a login, a hand-written JSON body with status
            // 0 is returned and no action runs.
            if (!new ManagePage().IsAdminLogin())
            {
                context.Response.Write("{\"status\": 0, \"msg\": \"尚未登录或已超时，请登录后操作！\"}");
                return;
            }
            // Stored only once the caller is known to be logged in; every handler writes its reply
            // through this field.
            _context = context;
            // Lowercasing makes action matching case-insensitive; for example "LockUser" and
            // "lockuser" reach the same case below.
            string action = DTRequest.GetString("action").ToLower();

            // This is a substring test, not an exact match. It gates dowithdraw, doworkerwithdraw,
            // doendorserwithdraw and dosfwithdraw through "withdraw", disagreeendorserwidthraw
            // through "widthraw", and carveritystaments_list directly. Any action name added later
            // that contains one of these substrings is gated as well.
            if ((action.Contains("withdraw") || action.Contains("widthraw") || action.Contains("carveritystaments_list")) && !ManagerUtils.IsSafeOper())
            {
                // Returning here means the gated handler never runs until the extra verification
                // has passed.
                context.Response.Write("{\"status\": 0, \"msg\": \"当前操作需要安全验证！\"}");
                return;
            }

            // There is no default branch. An action that matches none of the cases writes nothing,
            // so the client receives an empty body instead of JSON.
            switch (action)
            {
                case "lockdrivercontact"://锁定司机联系人
                    LockDriverContact();
                    break;
                case "lockcontact"://锁定工人联系人
                    LockContact();
                    break;
                case "lockspecialuser"://锁定异常用户
                    LockSpecialUser();
                    break;
                case "lockuser"://锁定用户
                    LockUser();
                    break;
                case "lockuserpartner"://锁定合伙人VIP用户
                    LockUserPartner();
                    break;
                case "benefituser":
                    BenefitUser();
                    break;
                case "removecar"://移除用户车辆信息
                    RemoveCar();
                    break;
                case "dealfeedback"://处理反馈
                    DealFeedback();
                    break;
                case "lockcomment"://锁定评论
                    LockComment();
                    break;
                case "removearea"://移除城市
                    RemoveArea();
                    break;
                case "copyarea":
                    CopyArea();
                    break;
                case "lockarea":
                    LockArea();
                    break;
                case "lockziying":
                    LockZy();
                    break;
                case "lockgongfu":
                    LockGongfu();
                    break;
                case "workerviprefund"://工人退VIP套餐
                    workerVipRefund();
                    break;
                case "lockmovehouse":
                    LockMoverHouse();
                    break;
                case "lockfreight":
                    LockFreight();
                    break;
                case "lockworker":
                    LockWorker();
                    break;
                case "lockspecialcar":
                    LockSpecialCar();
                    break;
                case "removepackage":
                    RemovePackage();
                    break;
                case "pubad":
                    PubAd();
                    break;
                case "removead":
                    RemoveAd();
                    break;
                case "dealinvoice":
                    DealInvoice();
                    break;
                case "dealgongfu":
                    DealGongfu();
                    break;
                case "removemessage":
                    RemoveMessage();
                    break;
                case "dowithdraw"://提现审核
                    DoWithDraw();
                    break;
                case "doworkerwithdraw":
                    DoWorkerWithDraw();
                    break;
                case "deposit_list":
                    DoBondWithDraw(); //任务保证金审核
                    break;
                case "puborderdic":
                    PubOrderDictionaryInfo();
                    break;
                case "removedorderdic":
                    RemoveOrderDictionaryInfo();
                    break;
                case "doendorserwithdraw":
                    DoEndorserWithDraw();
                    break;
                case "lockendorser":
                    LockEndorser();
                    break;
                case "removecarareasetting":
                    RemoveCarAreaSetting();
                    break;
                case "lockcarpusharea":
                    LockCarPushArea();
                    break;
                case "lockcartypedictionary":
                    lockcarTypeDictionary();
                    break;
                case "lockworkertypedictionary":
                    lockworkerTypeDictionary();
                    break;
                case "removecarbyid":
                    RemoveCarById();
                    break;
                case "removeworkerbyid":
                    RemoveWorkerById();
                    break;
                case "carveritystaments_list":
                    DoCarVarityWithDraw();//车号认证提现审核
                    break;
                case "verifyremove": //车号认证保证金状态修改
                    RemoveVerifyBond();
                    break;
                case "removememberbyid":
                    RemoveMemberById();
                    break;
                case "lockmemberbyid":
                    Lockmemberbyid();
                    break;
                case "removemembergroupbyid":
                    RemoveMemberGroupById();
                    break;
                case "lockmembergroupbyid":
                    LockMemberGroupById();
                    break;
                case "removeworkergroupbyid":
                    RemoveWorkerGroupById();
                    break;
                case "lockworkergroupbyid":
                    LockWorkerGroupById();
                    break;
                case "orderbond":
                    RemoveOrderBond();
                    break;
                case "lockorderbond":
                    LockOrderBond();
                    break;
                case "removeendorsersetting":
                    RemoveEndorserSetting();
                    break;
                case "disagreeendorserwidthraw":
                    DisagreeEndorserWidthraw();
                    break;
                // The key must arrive exactly as "remnovedofficial" (after lowercasing) for
                // RemoveOfficical to run.
                case "remnovedofficial":
                    RemoveOfficical();
                    break;
                case "officalpush":
                    OfficalPush();
                    break;
                case "removeactivitiesgif":
                    RemoveActivitiesGif();
                    break;
                // The three activity lock keys are "lockctivitiesgif", "lockctivity" and
                // "lockctivitysweeps"; clients have to send them in exactly this form.
                case "lockctivitiesgif":
                    LockActivitiesGif();
                    break;
                case "removeactivity":
                    RemoveActivity();
                    break;
                case "lockctivity":
                    LockActivity();
                    break;
                case "removeactivitysweeps":
                    RemoveActivitySweeps();
                    break;
                case "lockctivitysweeps":
                    LockActivitySweeps();
                    break;
                case "handle":
                    Handle();
                    break;
                case "dosfwithdraw":
                    DoSFWithdraw();
                    break;
                case "removebyreminder":
                    RemoveByReminder();
                    break;
                case "removecustomerquestion":
                    RemoveCustomerQuestion();
                    break;
                case "removecarverify":
                    RemoveCarverify();
                    break;
                case "lockcarverify":
                    LockCarverify();
                    break;
                case "removeopenad":
                    RemoveOpenAd();
                    break;
                case "pubopenad":
                    PubOpenAd();
                    break;
                case "removedriverschool":
                    RemoveDriverSchool();
                    break;
                case "lockcarverifybond":
                    LockCarVerifyBond();
                    break;
                case "removesubbyquestionid":
                    RemoveSubByQuestionId();
                    break;
                case "removeareasubbyquestionid":
                    RemoveAreaSubByQuestionId();
                    break;
                case "lockcampany":
                    LockCampany();
                    break;
                case "lockcampanyuser":
                    LockCampanyUser();
                    break;
                case "lockenterprisecooperation":
                    LockEnterpriseCooperation();
                    break;
                case "removeapplicationbyid":
                    RemoveApplicationById();
                    break;
                case "lockapplicationbyid":
                    LockApplicationById();
                    break;
                case "contractcampanyuser":
                    ContractCampanyUser();
                    break;
                case "privacytelnums":
                    RemovePrivacytelnums();
                    break;
                case "senddiscount":
                    SendDiscount();
                    break;
                case "collaruse":
                    CollarUse();
                    break;
                case "discollaruse":
                    DisCollarUse();
                    break;
                case "removeworkbyid":
                    RemoveWorkById();
                    break;
                case "uploadqrimg":
                    UploadQrImg();
                    break;
                case "audit":
                    AuditUserWork();
                    break;
                case "lockcityqr":
                    Lockcityqr();
                    break;

            }
        }
        /// <summary>
        /// 添加操作日志
        /// </summary>
        /// <param name="action_type">操作类型</param>
        /// <param name="remark">备注</param>
        /// <returns></returns>
        public bool AddAdminLog(string action_type, string remark, string content_key = null, int contnet_category = 0)
        {
            // Needs a logged-in manager: GetAdminInfo returns null otherwise, and reading id from
            // null throws. ManagerLogService.Add returns a count, and any value above zero is
            // reported as success; for example 1 gives true and 0 gives false.
            RENVENIX.Content.Model.Manager admininfo = GetAdminInfo();
            int r = AppService.ManagerLogService.Add(admininfo.id, admininfo.user_name, action_type, remark, content_key, contnet_category);
            if (r > 0) return true;
            else return false;
        }
        /// <summary>
        /// 获取当前登录管理员的相关信息
        /// </summary>
        /// <returns></returns>
        public RENVENIX.Content.Model.Manager GetAdminInfo()
        {
            // Returns the manager only when one is present. IsAdminLogin and the lookup below both
            // call ManagerUtils.GetCurrentUser, so the user is fetched twice.
            if (IsAdminLogin())
            {
                RENVENIX.Content.Model.Manager manager = ManagerUtils.GetCurrentUser();
                if (manager != null)
                {
                    return manager;
                }
            }
            return null;
        }
        /// <summary>
        /// 是否登录
        /// </summary>
        /// <returns></returns>
        public bool IsAdminLogin()
        {
            // Being logged in here means only that GetCurrentUser yields a non-null manager.
            var manage = ManagerUtils.GetCurrentUser();
            if (manage != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 操作工人技能认证的审核状态
        /// </summary>
        public void AuditUserWork()
        {
            string idstr = DTRequest.GetString("id");
            // Status codes 0 to 3 pick the pending, approved, failed-please-reupload and
            // under-review texts below. Any other number is still written to the record, but with
            // an empty statusMsg.
            int status = DTRequest.GetString("status").ToInt();
            string statusMsg = "";
            switch (status)
            {
                case 0:
                    statusMsg = "待认证";
                    break;
                case 1:
                    statusMsg = "认证通过";
                    break;
                case 2:
                    statusMsg = "认证失败，请重新上传文件";
                    break;
                case 3:
                    statusMsg = "审核中,请耐心等待...";
                    break;
                default:
                    break;
            }
            try
            {
                
                // If the lookup yields null, the next assignment throws, and the catch turns that
                // into the generic failure reply.
                RENVENIX.Content.Model.UserWorkerJobCheck model = new UserWorkerJobCheckService().GetById(idstr);
                model.status = status;
                model.statusMsg = statusMsg;
                model.updateTime = DateTime.Now;
                // The check record is saved before the worker, manager and skill lookups that feed
                // the log. If any of those lookups throws, the status change stays stored while
                // the reply reports failure.
                new UserWorkerJobCheckService().Update(model);

                var worker = new UserWorkerService().GetById(model.userid.ToString());//修改的用户ID
                RENVENIX.Content.Model.Manager Madmin = GetAdminInfo();
                WorkerTypeDictionary WorkerTypeDictionarymodel = new WorkerTypeDictionaryService().GetModel(model.workerTypeId);
                // The log text joins the manager's real_name, the worker's name, the skill name
                // and the raw status number. For example, an approval appears as "1", not as the
                // approval text.
                string remark = "管理员" + Madmin.real_name + "修改用户 " + worker.name + " 的认证技能" + WorkerTypeDictionarymodel.name + "的状态为" + status.ToString();
                // Logged as an Edit action, with the worker's id as content key and category 1, so
                // the entry can be found from the worker.
                AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), remark.ToString(), worker.id.ToString(), 1);

                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                // The exception is not reported; the client sees only the generic failure text.
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void UploadQrImg()
        {
            // The city id is parsed with ToInt and passed back to Execute as a string.
            int cityId = DTRequest.GetString("cityid").ToInt();
            string qrtype = DTRequest.GetString("qrtype");
            string qr = DTRequest.GetString("qr");
            try
            {
                // qrtype becomes part of the SQL text as a column name, so only the two literal
                // names qr1 and qr2 are accepted. With qrtype "qr2" the statement reads "update
                // city set qr2=@0 where id=@1", and the image value and city id stay bound
                // parameters.
                if (qrtype == "qr1" || qrtype == "qr2")
                {
                    new CityService().Execute("update city set " + qrtype + "=@0 where id=@1 ", qr, cityId.ToString());
                    rs.msg = "操作成功";
                }
                else
                {
                    // Any other qrtype returns failure without running any SQL.
                    rs.msg = "操作失败";
                    rs.status = 0;
                }
            }
            catch (Exception ex)
            {
                // Unlike most handlers here, this one appends the exception message to the failure
                // text.
                rs.msg = "操作失败" + ex.Message;
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());

        }

        //删除工种
        public void RemoveWorkById()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // The row count that Execute returns is not checked, so the reply says success
                // whenever the statement runs without an exception. The same holds for every
                // Execute-based handler in this class.
                new DriverWorkSettingService().Execute(" delete from  DriverWorkSetting where id=@0 ", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        //邀请码
        public void DisCollarUse()
        {
            string id = DTRequest.GetString("id");
            string inviteUser = DTRequest.GetString("inviteUser");
            try
            {
                // Sets status 0 on every DriverCollerUserRecord with this userId, not on a single
                // row.
                new DriverCollerUserRecordService().Execute(" update DriverCollerUserRecord set status=0 where userId=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void CollarUse()
        {
            string id = DTRequest.GetString("id");
            string inviteUser = DTRequest.GetString("inviteUser");
            try
            {
                // Each call builds a new model and passes it to Add; no existing record for the
                // user is looked up first.
                RENVENIX.Content.Model.DriverCollerUserRecord model = new DriverCollerUserRecord();
                // The id is converted with ToGuid, and the inviting user's string is stored as
                // collerUser with status 1 and an empty remark.
                model.userId = id.ToGuid();
                model.collerUser = inviteUser;
                model.collerTime = DateTime.Now;
                model.status = 1;
                model.remorks = "";
                new DriverCollerUserRecordService().Add(model);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void SendDiscount()
        {
            string id = DTRequest.GetString("id");
            int flag = DTRequest.GetString("flag").ToInt();
            try
            {
                // The placeholders are positional: id binds to @0 and flag to @1, so the record's
                // status column receives flag.
                new PreSendDiscountRecordService().Execute("update PreSendDiscountRecord set status=@1 where id=@0 ", id, flag);
                // Only flag 1 goes on to grant the discount; any other value just records the
                // status.
                if (flag == 1)
                {
                    RENVENIX.Content.Model.PreSendDiscountRecord model = new PreSendDiscountRecordService().GetModel(id);
                    if (model != null)
                    {
                        // The ?. operator leaves city null when the user has no UserPoint record,
                        // and that null is passed on to GainDiscount.
                        var city = new UserPointService().GetUserPoint(model.userId.ToString())?.city;
                        new UserDiscountService().GainDiscount(model.userId.ToString(), model.discountId.ToString(), city, false);
                    }
                }
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void ContractCampanyUser()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Deletes every EnterpriseCorrelation row whose userId matches, however many there
                // are.
                new EnterpriseCorrelationService().Execute(" delete from  EnterpriseCorrelation where userId=@0 ", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemovePrivacytelnums()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Deletion goes through the service's own Delete method, which takes the string id
                // directly.
                new OrderPrivacyPoolSettingService().Delete(id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockApplicationById()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Status and apUpdateTime change in one statement. getdate() takes the database
                // server's clock, not the web server's.
                new ApplicationUpdateSettingService().Execute("update ApplicationUpdateSetting set status=@1,apUpdateTime=getdate()  where id=@0 ", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void RemoveApplicationById()
        {
            string id = DTRequest.GetString("id");
            try
            {
                new ApplicationUpdateSettingService().Execute(" delete from  ApplicationUpdateSetting where id=@0 ", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void LockEnterpriseCooperation()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Always writes status 1. No status parameter is read, so this action cannot undo
                // its own change.
                new EnterpriseCooperationService().Execute("update EnterpriseCooperation set status=1 where id=@0 ", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockCampanyUser()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();

            try
            {
                // The incoming value is inverted: status 1 writes islock 0, and any other value
                // writes islock 1. For example, status=0 locks the UserShipper row and status=1
                // unlocks it.
                new UserBusinessService().Execute("update [UserShipper] set islock=@1 where id=@0 ", id, status == 1 ? 0 : 1);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockCampany()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The status is written exactly as sent, with no range check.
                new EnterpriseSettingService().Execute("update EnterpriseSetting set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveAreaSubByQuestionId()
        {
            string areaId = DTRequest.GetString("areaId");
            string carTypeId = DTRequest.GetString("carTypeId");
            try
            {
                // Both areaId and carTypeId must match, so one call clears the subject settings of
                // a single area and car-type pair.
                new SubjetAnswerdService().Execute("DELETE FROM SubjectAreaSetting WHERE areaId=@0 AND carTypeId=@1", areaId, carTypeId);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveSubByQuestionId()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Answers that reference the question through questiontId are deleted before the
                // question row. The two statements run separately, so if the second one fails, the
                // answers are already gone.
                new SubjetAnswerdService().Execute("DELETE FROM SubjetAnswerd WHERE questiontId=@0", id);
                new SubjectQuestionService().Execute("DELETE FROM SubjectQuestion WHERE id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockCarVerifyBond()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The service used to run a statement does not decide the table. AreaService
                // serves here, and in many handlers below, as a runner for SQL against unrelated
                // tables such as DriverAwardSettting.
                new AreaService().Execute("update DriverAwardSettting set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveDriverSchool()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // T-SQL accepts "delete Table where" without FROM; the row is removed outright.
                new AreaService().Execute("delete DriverSchoolSetting  where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void PubOpenAd()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Writes the fixed status 2 and does not look at the current status first.
                new AreaService().Execute("update AdSettings set status=2 where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveOpenAd()
        {
            string id = DTRequest.GetString("id");
            try
            {
                new AreaService().Execute("delete AdSettings  where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockCarverify()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The status is written as sent to the DriverValidateSetting row.
                new AreaService().Execute("update DriverValidateSetting set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void Lockcityqr()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            string type = DTRequest.GetString("type");//0，代表司机端，否则代表工人端
            try
            {
                // Only the literal "0" selects the driver column. Any other value, including an
                // empty one, updates the worker column.
                if (type == "0")
                {
                    new AreaService().Execute("update City set isOpenDriverQr=@1 where id=@0", id, status);
                    rs.msg = "操作成功";
                }
                else
                {
                    new AreaService().Execute("update City set isOpenWorkerQr=@1 where id=@0", id, status);
                    rs.msg = "操作成功";
                }
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveCarverify()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // A hard delete of the DriverValidateSetting row; no status flag is kept.
                new AreaService().Execute("delete DriverValidateSetting  where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void RemoveCustomerQuestion()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // The question row goes first, then its correlation rows keyed by
                // customerCenterQuestionId. The two deletes are separate statements.
                new AreaService().Execute("delete CustomerCenterQuestion  where id=@0", id);
                new AreaService().Execute("delete CustomerCenterUnsolvedCorrelation  where customerCenterQuestionId=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveByReminder()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Matches on the content column, not on an id, so every Reminder whose content
                // equals the passed value is removed.
                new AreaService().Execute("delete Reminder  where content=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void DoSFWithdraw()
        {
            string id = DTRequest.GetString("id");
            // s, d and the text from "c" are passed to SFWithdrawService unchanged; what they mean
            // is decided there.
            int s = DTRequest.GetString("s").ToInt();
            int d = DTRequest.GetString("d").ToInt();
            string desc = DTRequest.GetString("c").ToString();
            try
            {
                new SFWithdrawService().DoSFWithdraw(id, s, d, desc);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                // Unlike the generic handlers, the exception message itself goes back to the
                // client.
                rs.msg = ex.Message;
                rs.status = 0;
                // After a failure with s equal to 2 and a non-empty id, the same withdrawal is
                // sent again with d set to 3 and an empty description. This second call sits
                // outside any try, so if it throws, the exception leaves ProcessRequest and no
                // JSON is written.
                if (s == 2 && id != string.Empty)
                {
                    new SFWithdrawService().DoSFWithdraw(id, s, 3, string.Empty);
                }
            }
            _context.Response.Write(rs.ToJson());
        }

        public void Handle()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Marks one sweepstakes record as exchanged and stamps the exchange time from the
                // database clock.
                new AreaService().Execute("update ActivitySweepstakesRecordLog set isExchange=1,exchageTime=GETDATE() where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockActivitySweeps()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The status is written as sent to the ActivitySweepstakesSettings row.
                new AreaService().Execute("update ActivitySweepstakesSettings set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveActivitySweeps()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // A hard delete of the sweepstakes setting; its record-log rows are not touched
                // here.
                new AreaService().Execute("delete ActivitySweepstakesSettings  where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockActivity()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The status is written as sent to ActivityExchangeSetting.
                new AreaService().Execute("update ActivityExchangeSetting set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveActivity()
        {
            string id = DTRequest.GetString("id");
            try
            {
                new AreaService().Execute("delete ActivityExchangeSetting  where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveActivitiesGif()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // A hard delete of one gift package setting by id.
                new AreaService().Execute("delete ActivityGiftPackageSetting  where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockActivitiesGif()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The status is written as sent to ActivityGiftPackageSetting.
                new AreaService().Execute("update ActivityGiftPackageSetting set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void OfficalPush()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Writes the fixed status 2, the same value the ad and dictionary publishing
                // handlers use.
                new AreaService().Execute("update OfficialEventsSetting set status=2 where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveOfficical()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Deletes the OfficialEventsSetting row outright.
                new AreaService().Execute("DELETE FROM OfficialEventsSetting WHERE id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void DisagreeEndorserWidthraw()
        {
            // The id goes through ToGuid before the call, and s, d, c and m are all passed to
            // DriverInviteAccountLogService.DoWithdraw.
            Guid id = DTRequest.GetString("id").ToGuid();
            int s = DTRequest.GetString("s").ToInt();
            int d = DTRequest.GetString("d").ToInt();
            string desc = DTRequest.GetString("c").ToString();
            string m = DTRequest.GetString("m").ToString();
            try
            {
                new DriverInviteAccountLogService().DoWithdraw(id, s, d, desc, m);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                // Unlike the other withdrawal handlers, a failure here returns the generic text
                // and makes no second call with d set to 3.
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveEndorserSetting()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Deletes the DriverInviteSetting row by id.
                new AreaService().Execute("DELETE FROM DriverInviteSetting WHERE id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockOrderBond()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The status is written as sent to DriverOrderAwardSetting.
                new AreaService().Execute("update DriverOrderAwardSetting set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveOrderBond()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Removes the DriverOrderAwardSetting row outright.
                new AreaService().Execute("DELETE FROM DriverOrderAwardSetting WHERE id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockMemberGroupById()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The status is written as sent to the VIP group setting.
                new AreaService().Execute("update UserVIPGroupSetting set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveMemberGroupById()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Deletes the user VIP group setting by id.
                new AreaService().Execute("DELETE FROM UserVIPGroupSetting WHERE id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void LockWorkerGroupById()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Same as the member-group lock, but against WorkerVIPGroupSetting.
                new AreaService().Execute("update WorkerVIPGroupSetting set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveWorkerGroupById()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Deletes the worker VIP group setting by id.
                new AreaService().Execute("DELETE FROM WorkerVIPGroupSetting WHERE id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void Lockmemberbyid()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Matches on userVIPSettingItemId, so every UserVIPSetting row that belongs to
                // that item gets the new status.
                new AreaService().Execute("update UserVIPSetting set status=@1 where userVIPSettingItemId=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveMemberById()
        {
            // This handler reads the parameter "mid", not "id", so clients must send the item id
            // under that name.
            string id = DTRequest.GetString("mid");
            try
            {
                new AreaService().Execute("DELETE FROM UserVIPItemSetting WHERE id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void RemoveVerifyBond()
        {
            // The id is converted to a Guid before binding, unlike the handlers that bind the raw
            // string.
            Guid id = DTRequest.GetString("id").ToGuid();
            try
            {
                new AreaService().Execute("DELETE FROM DriverAwardSettting WHERE id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void DoCarVarityWithDraw()
        {
            Guid id = DTRequest.GetString("id").ToGuid();
            int s = DTRequest.GetString("s").ToInt();
            int d = DTRequest.GetString("d").ToInt();
            string desc = DTRequest.GetString("c").ToString();
            string m = DTRequest.GetString("m").ToString();
            try
            {
                // Same flow as the invite withdrawal: s, d, c and m are passed through, and a
                // failure returns the generic text with no second call.
                new DriverAwardRecordService().DoWithdraw(id, s, d, desc, m);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        public void lockcarTypeDictionary()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The type's status cascades: the same value is written to every CarAreaSetting
                // row with this cartypeid. The two updates are separate statements, so the type
                // can change while its area settings do not.
                new AreaService().Execute("update CarTypeDictionary set status=@1 where id=@0", id, status);
                new CarAreaSettingService().Execute("update CarAreaSetting set status=@1 where cartypeid=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void lockworkerTypeDictionary()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                new AreaService().Execute("update workerTypeDictionary set status=@1 where id=@0", id, status);
                // Same cascade for worker types: every WorkerAreaSetting with this workertypeid
                // gets the type's new status.
                new WorkerAreaSettingService().Execute("update WorkerAreaSetting set status=@1 where workertypeid=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }


        public void RemoveCarById()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Only car types whose remorks is null or empty are deleted. If the type is not
                // found, reading remorks throws and the generic failure is returned.
                string remorks = new CarTypeDictionaryService().GetCarListById(id.ToGuid()).remorks;
                if (remorks == null || remorks == "")
                {
                    new CarTypeDictionaryService().RemoveById(id);
                    rs.msg = "操作成功";
                }
                else
                {
                    // The refusal leaves status unchanged, so only msg tells the client that
                    // nothing was deleted.
                    rs.msg = "该车型为基础车型，无法删除！！";
                }
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void RemoveWorkerById()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Same rule as for car types: a worker type with a non-empty remorks is kept.
                string remorks = new WorkerTypeDictionaryService().GetWorkerListById(id.ToGuid()).remorks;
                if (remorks == null || remorks == "")
                {
                    new WorkerTypeDictionaryService().RemoveById(id);
                    rs.msg = "操作成功";
                }
                else
                {
                    // As with car types, status is not set to 0 on this refusal.
                    rs.msg = "该工种为基础工种，无法删除！！";
                }
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void PubOrderDictionaryInfo()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Writes the fixed status 2 on the OrderDictionary row.
                new AreaService().Execute("update [OrderDictionary] set status=2 where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 删除订单字典表
        /// </summary>
        public void RemoveOrderDictionaryInfo()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // A hard delete of the OrderDictionary row.
                new AreaService().Execute("delete [OrderDictionary] where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 处理工人微信、支付宝退款
        /// </summary>
        public void workerVipRefund()
        {
            // msg starts as the failure text. It is overwritten on success or with the exception
            // message on failure.
            rs.msg = "操作失败";

            string orderNo = DTRequest.GetString("id");//订单号
            string payType = DTRequest.GetString("p").ToString();//pay-2:支付宝，1：微信
            // The amount stays a string because the WeChat and Alipay calls take it as text. The
            // WeChat and offline branches also run decimal.Parse on it, and a non-numeric value
            // throws a FormatException that the catch returns as msg.
            string tpamount = DTRequest.GetString("amount");//退款金额
            try
            {
                if (payType == "1")
                {
                    // The WeChat config is built per call from worker-specific ConfigService
                    // values, including the certificate path.
                    WxPayAPI.WxPayConfig _config = new WxPayAPI.WxPayConfig();
                    _config.AppId = ConfigService.WorkerWxPay_APPID;
                    _config.MchId = ConfigService.WorkerWxPay_MchId;
                    _config.Key = ConfigService.WorkerWxPay_AppSecret;
                    _config.CertPath = ConfigService.WxWorkerCertPath;
                    _config.Spbill_Create_IP = ConfigService.SPBILL_CREATE_IP;

                    // The order number fills both of the first two arguments,
                    // Utils.GetCheckCode(18) supplies a generated code, and the amount is passed
                    // both as text and as a decimal.
                    var dicResult = WxPayAPI.WxAppApiPay.WxRefund(orderNo, orderNo, Utils.GetCheckCode(18), tpamount, decimal.Parse(tpamount), _config);
                    // Only a result_code of "SUCCESS" counts. In that case the VIP account log
                    // found by trade number is set to status 2; if no log row exists, the refund
                    // still counts as done.
                    if (dicResult["result_code"].ToString() == "SUCCESS")
                    {
                        //退会费修改交易订单列表状态
                        var workerAccinfo = new WorkerVIPAccountLogService().GetInfoByOrderTradeNo(orderNo);
                        if (workerAccinfo != null)
                        {
                            workerAccinfo.status = 2;
                            new WorkerVIPAccountLogService().Save(workerAccinfo);
                        }
                    }
                    else
                    {
                        // Any other result throws with err_code_des, which the catch sends back as
                        // msg.
                        throw new BybExecptionExt(dicResult["err_code_des"].ToString());
                    }
                    // Reached only after success, because the else branch throws.
                    WxPayAPI.Log.Info("工人微信退会费", dicResult["result_code"].ToString(), "");
                }
                else if (payType == "2")
                {
                    // The Alipay refund takes a newly generated number from Utils.GetOrderNumber
                    // together with the original order number and the amount text.
                    string aliPayResult = RENVENIX.Common.AliPay.app.AliAppApiPlay.Refund(Utils.GetOrderNumber(), orderNo, tpamount);
                    // Success is detected by the substring "success" anywhere in the lowercased
                    // response.
                    if (aliPayResult.ToLower().Contains("success"))
                    {
                        //退会费修改交易订单列表状态
                        var workerAccinfo = new WorkerVIPAccountLogService().GetInfoByOrderTradeNo(orderNo);
                        // As in the WeChat branch, a missing log row changes nothing but still
                        // counts as a successful refund.
                        if (workerAccinfo != null)
                        {
                            workerAccinfo.status = 2;
                            new WorkerVIPAccountLogService().Save(workerAccinfo);
                        }
                    }
                    else
                    {
                        throw new BybExecptionExt(aliPayResult);
                    }
                    WxPayAPI.Log.Info("工人支付宝退会费", aliPayResult, "");
                }
                else if (payType == "3")
                {
                    //退会费修改交易订单列表状态
                    var workerAccinfo = new WorkerVIPAccountLogService().GetInfoByOrderTradeNo(orderNo);
                    // Offline refund: unlike the WeChat and Alipay branches, it first rejects a
                    // log that is already at status 2. If no log matches at all, nothing changes
                    // and the reply still reports success.
                    if (workerAccinfo != null)
                    {
                        if (workerAccinfo.status == 2)
                        {
                            throw new BybExecptionExt("该订单已退款");
                        }
                        // The log is saved as refunded before the balance is credited. A failure
                        // between the two saves leaves status 2 without the credit.
                        workerAccinfo.status = 2;
                        new WorkerVIPAccountLogService().Save(workerAccinfo);
                        //线下转账至余额
                        var workerInfo = new UserWorkerService().GetById(workerAccinfo.userId.ToString());
                        if (workerInfo != null)
                        {
                            // Credits the refund to the worker's balance; for example, a
                            // totalBalance of 100.00 and an amount of "30.5" give 130.50.
                            workerInfo.totalBalance = workerInfo.totalBalance + decimal.Parse(tpamount);
                            new UserWorkerService().Save(workerInfo);
                        }
                    }

                }
                // A payType other than 1, 2 or 3 runs no branch and still reaches this success
                // message.
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = ex.Message;
                rs.status = 0;
                // Every failure, including those in the Alipay and offline branches, is logged
                // with its stack trace through WxPayAPI.Log.
                WxPayAPI.Log.Info("工人退会费", ex.Message + ex.StackTrace, "");
            }
            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 司机充值提现审核
        /// </summary>
        public void DoWithDraw()
        {
            rs.msg = "操作失败";
            // Repeats the safe-operation check that ProcessRequest already applies to
            // "dowithdraw", and answers with its own message if the check fails.
            if (ManagerUtils.IsSafeOper())
            {
                var id = DTRequest.GetString("id").ToGuid();
                int s = DTRequest.GetString("s").ToInt();
                int d = DTRequest.GetString("d").ToInt();
                string desc = DTRequest.GetString("c").ToString();
                try
                {
                    // s, d and the "c" text go to WithdrawService unchanged; their meaning is
                    // decided there.
                    new WithdrawService().DoWithdraw(id, s, d, desc);
                    rs.msg = "操作成功";
                }
                catch (Exception ex)
                {
                    rs.msg = ex.Message;
                    rs.status = 0;
                    // On failure with s equal to 2 and a non-empty Guid, the withdrawal is sent
                    // again with d set to 3 and no description. This call is outside any try, so
                    // an exception from it escapes and no JSON is written.
                    if (s == 2 && id != Guid.Empty)
                    {
                        new WithdrawService().DoWithdraw(id, s, 3, string.Empty);
                    }
                }
            }
            else
            {
                rs.msg = "当前需要操作验证";
            }
            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 工人充值提现审核
        /// </summary>
        public void DoWorkerWithDraw()
        {
            rs.msg = "操作失败";
            var id = DTRequest.GetString("id").ToGuid();
            int s = DTRequest.GetString("s").ToInt();
            int d = DTRequest.GetString("d").ToInt();
            string desc = DTRequest.GetString("c").ToString();
            try
            {
                // Same parameters and flow as the driver withdrawal, but through
                // WorkerWithdrawService and without the repeated safe-operation check.
                new WorkerWithdrawService().DoWithdraw(id, s, d, desc);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = ex.Message;
                rs.status = 0;
                // The same second call with d set to 3, which likewise has no try around it.
                if (s == 2 && id != Guid.Empty)
                {
                    new WorkerWithdrawService().DoWithdraw(id, s, 3, string.Empty);
                }
            }
            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 司机保证金提现审核
        /// </summary>
        public void DoBondWithDraw()
        {
            var id = DTRequest.GetString("id").ToGuid();
            int s = DTRequest.GetString("s").ToInt();
            int d = DTRequest.GetString("d").ToInt();
            string desc = DTRequest.GetString("c").ToString();
            try
            {
                new BondWithdrawService().DoWithdraw(id, s, d, desc);
                // SetDriverLeavelInfo runs on success and again in the catch, so it is attempted
                // whichever way the withdrawal goes. In the catch it runs after the second call
                // with d set to 3.
                AppService.UserBusinessService.SetDriverLeavelInfo(id.ToString());
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = ex.Message;
                rs.status = 0;
                if (s == 2 && id != Guid.Empty)
                {
                    new BondWithdrawService().DoWithdraw(id, s, 3, string.Empty);
                }
                AppService.UserBusinessService.SetDriverLeavelInfo(id.ToString());
            }
            _context.Response.Write(rs.ToJson());
        }


        /// <summary>
        /// 招募员提现审核
        /// </summary>
        public void DoEndorserWithDraw()
        {
            var id = DTRequest.GetString("id").ToGuid();
            int s = DTRequest.GetString("s").ToInt();
            int d = DTRequest.GetString("d").ToInt();
            string desc = DTRequest.GetString("c").ToString();
            try
            {
                // Endorser withdrawals follow the driver pattern: s, d and "c" are passed through,
                // and the exception message is returned on failure.
                new EndorserWithdrawService().DoWithdraw(id, s, d, desc);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = ex.Message;
                rs.status = 0;
                // The second call with d set to 3 after a failure, again without a try around it.
                if (s == 2 && id != Guid.Empty)
                {
                    new EndorserWithdrawService().DoWithdraw(id, s, 3, string.Empty);
                }
            }
            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 删除消息
        /// </summary>
        public void RemoveMessage()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // A hard delete of one message row.
                new AreaService().Execute("delete [message] where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        public void DealInvoice()
        {
            string id = DTRequest.GetString("id");
            var category = DTRequest.GetString("category");
            string userId = DTRequest.GetString("userId");
            string user = DTRequest.GetString("user");
            try
            {
                var model = new InvoiceService().GetModel(id);
                // A status above 1 means the invoice was already handled, so resubmitting returns
                // failure instead of updating again. A missing invoice throws when status is read,
                // which also ends in failure.
                if (model.status > 1)
                {
                    throw new BybExecptionExt("该发票已处理");
                }
                // dealTime comes from the web server's clock, and operatorUser comes from the
                // request's "user" value rather than from the session.
                new InvoiceService().Execute("update [invoice] set status=2,dealTime=@1,operatorUser=@2 where id=@0", id, DateTime.Now,user);
                rs.msg = "操作成功";
                // Category "2" sends the e-mailed-invoice notice and "1" the posted-invoice
                // notice; any other category updates the invoice without notifying.
                if (category == "2")
                {
                    string title = "你的发票已下发至你的邮箱,请注意查看！";
                    // SendMessage parses userId as a Guid. A non-GUID throws after the invoice is
                    // already marked processed, so the reply becomes failure even though the
                    // update was stored.
                    SendMessage(title, userId);
                }
                else if (category == "1")
                {
                    string title = "你的发票已包装邮寄,请注意查收！";
                    SendMessage(title, userId);
                }
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        public void DealGongfu()
        {
            string id = DTRequest.GetString("id");
            try
            {
                string user = DTRequest.GetString("user");
                // Here OrderNo holds the processed marker "2", and this check stops a second
                // processing of the same record.
                var model = new GongfuRecordService().GetModel(id.ToGuid());
                if (model.OrderNo == "2")
                {
                    throw new BybExecptionExt("该工服申请已处理");
                }
                // The note records the operator name and the web server's local time, formatted
                // with the current culture.
                string note = user + "于" + DateTime.Now.ToString() + "已处理";

                // When user is the literal "tuihuo", the note is replaced by a fixed
                // worker-refunded text.
                if (user == "tuihuo")
                {
                    note = "该工人已退款";
                }
                // The note is bound as a parameter, and orderNo is set to '2' in the same
                // statement.
                new GongfuRecordService().Execute("update [GongfuRecord] set orderNo='2',remark=@1 where id=@0", id, note);
                
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 删除banner
        /// </summary>
        public void RemoveAd()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // A hard delete of the banner row.
                new AreaService().Execute("delete [ad] where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 发布banner
        /// </summary>
        public void PubAd()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Writes the fixed status 2 on the ad row.
                new AreaService().Execute("update [ad] set status=2 where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 删除套餐
        /// </summary>
        public void RemovePackage()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // A hard delete of the package row.
                new AreaService().Execute("delete [package] where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 锁定区域
        /// </summary>
        public void LockArea()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // The area's status is written as sent.
                new AreaService().Execute("update [area] set status=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }
        public void LockGongfu()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Writes clothesStatus on the userworker row, keyed by the worker's id and not by
                // an area.
                new AreaService().Execute("update [userworker] set clothesStatus=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }
        public void LockZy()
        {

            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Sets isOpenDriverQuality on the area row to the sent value.
                new AreaService().Execute("update [area] set isOpenDriverQuality=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 移除搬家功能
        /// </summary>
        public void LockMoverHouse()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Each of these area handlers writes one feature column; this one is
                // isOpenMoveHouse, set to the status as sent.
                new AreaService().Execute("update [area] set isOpenMoveHouse=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 移除货运功能
        /// </summary>
        public void LockFreight()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Writes isOpenFreight on the area row to the sent value.
                new AreaService().Execute("update [area] set isOpenFreight=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 移除零活找活功能
        /// </summary>
        public void LockWorker()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Writes isOpenWorker on the area row to the sent value.
                new AreaService().Execute("update [area] set isOpenWorker=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 移除特殊车辆
        /// </summary>
        public void LockSpecialCar()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Writes isOpenSpecialCar on the area row to the sent value.
                new AreaService().Execute("update [area] set isOpenSpecialCar=@1 where id=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 移除车型推荐区域
        /// </summary>
        public void LockCarPushArea()
        {
            string id = DTRequest.GetString("id");
            int status = DTRequest.GetString("status").ToInt();
            try
            {
                // Matches on areaid, so every CarPushAreaSetting row of that area gets the new
                // status.
                new CarPushAreaSettingService().Execute("update [CarPushAreaSetting] set status=@1 where areaid=@0", id, status);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 删除商圈
        /// </summary>
        public void RemoveArea()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // The area is loaded first only to read its cityId.
                Area Modelinfo = new AreaService().GetModel(id.ToGuid());
                // Settings are deleted with the area's cityId before the area row is removed. If
                // the area is not found, ?. yields null and null is passed to
                // DeleteAreaSetttingsByAreaId, after which the area delete still runs.
                new AreaSettingsService().DeleteAreaSetttingsByAreaId(Modelinfo?.cityId.ToString());
                
                new AreaService().Execute("delete [area] where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 复制商圈
        /// </summary>
        public void CopyArea()
        {
            string id = DTRequest.GetString("id");
            try
            {
                var query = new AreaService().GetModel(id.ToGuid());
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        public void RemoveCarAreaSetting()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Removes push-area settings through the service by the passed area id.
                new CarPushAreaSettingService().RemoveByAreaId(id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 删除评论
        /// </summary>
        public void LockComment()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // A soft removal: enabled is set to 0 and the comment row stays in the table.
                new CommentService().Execute("update [comment] set enabled=0 where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 设置渠道用户
        /// </summary>
        public void BenefitUser()
        {
            string id = DTRequest.GetString("id");
            int flag = DTRequest.GetString("flag").ToInt();
            try
            {
                // flag goes to changeChannelUser as an integer, without conversion.
                new UserPartnerService().changeChannelUser(id, flag);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 锁定用户
        /// </summary>
        public void LockUser()
        {
            string id = DTRequest.GetString("id");
            int flag = DTRequest.GetString("flag").ToInt();
            try
            {
                string remark = "";
                // Any positive flag locks the user, and the remark records the current manager's
                // user_name and the time as yyyy-MM-dd HH:mm:ss. Zero or a negative flag unlocks
                // with an empty remark.
                if (flag > 0)
                {
                    remark = ManagerUtils.GetCurrentUser().user_name + " 手动锁定：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                AppService.UserShipperService.Lock(id, flag > 0, remark);
                // UpdateLoginToken runs for the same id on both lock and unlock.
                new LoginTokenService().UpdateLoginToken(id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 锁定合伙人vip用户
        /// </summary>
        public void LockUserPartner()
        {
            string id = DTRequest.GetString("id");
            int flag = DTRequest.GetString("flag").ToInt();
            try
            {
                string remark = "";
                if (flag > 0)
                {
                    remark = ManagerUtils.GetCurrentUser().user_name + " 手动锁定合伙人：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // flag goes to UserPartnerService.Lock as an integer, not converted to a bool.
                new UserPartnerService().Lock(id, flag);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        public void LockEndorser()
        {
            string id = DTRequest.GetString("id");
            int flag = DTRequest.GetString("flag").ToInt();
            try
            {
                // Any positive flag is passed as true, and zero or below as false.
                new EndorserService().Lock(id, flag > 0);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 锁定联系人
        /// </summary>
        public void LockContact()
        {
            string id = DTRequest.GetString("id");
            int flag = DTRequest.GetString("flag").ToInt();
            try
            {
                // The manager's user_name is passed along with the lock. Without a current
                // manager, reading user_name from null throws and the generic failure is returned.
                RENVENIX.Content.Model.Manager admininfo = GetAdminInfo();
                new UserWorkerService().Lock(id, flag, admininfo.user_name);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 锁定司机联系人
        /// </summary>
        public void LockDriverContact()
        {
            string id = DTRequest.GetString("id");
            int flag = DTRequest.GetString("flag").ToInt();
            try
            {
                // UserBusinessService.Lock receives the integer flag as sent.
                new UserBusinessService().Lock(id, flag);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }
        /// <summary>
        /// 锁定异常用户
        /// </summary>
        public void LockSpecialUser()
        {
            string id = DTRequest.GetString("id");
            int flag = DTRequest.GetString("flag").ToInt();
            try
            {
                // Any positive flag is passed as true, and zero or below as false.
                new SpecialUserService().Lock(id, flag > 0);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 处理反馈
        /// </summary>
        public void DealFeedback()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Sets status 1 on the feedback row; there is no way here to set it back.
                new FeedbackService().Execute("update [feedback] set status=1 where id=@0", id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }
            _context.Response.Write(rs.ToJson());
        }

        /// <summary>
        /// 移除车辆信息
        /// </summary>
        public void RemoveCar()
        {
            string id = DTRequest.GetString("id");
            try
            {
                // Removal goes through AppService.CarService with the string id.
                AppService.CarService.Remove(id);
                rs.msg = "操作成功";
            }
            catch (Exception ex)
            {
                rs.msg = "操作失败";
                rs.status = 0;
            }

            _context.Response.Write(rs.ToJson());
        }


        public bool IsReusable
        {
            get
            {
                // Returning false means ASP.NET does not reuse an instance across requests, which
                // the per-request fields _context and rs rely on.
                return false;
            }
        }

        public void SendMessage(string title, string userId)
        {
            // Title and Content both receive title, and the message is a System, Driver-facing
            // HTML message with OrderNo fixed to "1" and an empty second argument. Guid.Parse
            // throws a FormatException when userId is not a GUID.
            new MessageService().AddMsg(new RENVENIX.Content.Dto.AddMsgInput()
            {
                Title = title,
                Content = title,
                MessageType = RENVENIX.Common.DTEnum.MessageType.System,
                UserId = Guid.Parse(userId),
                MsgGetType = RENVENIX.Common.DTEnum.MsgGetType.Driver,
                SendType = RENVENIX.Common.DTEnum.MsgSendType.HTML,
                OrderNo = "1"
            }, "");
        }
    }
}
