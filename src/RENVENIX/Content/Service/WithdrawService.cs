/*
 * Lists, totals and reviews driver withdrawal requests. DoWithdraw calls Deal, which loads the
 * request, stops at Handled if it was already refused or transferred, then refunds the wallet on
 * refusal or transfers the money and writes an account log on approval, and finally stores the new
 * statuses. Transfer throws when the payment reply is not a success, which stops Deal before the
 * log and status update, leaving the request unchanged for a later call with d=3.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 司机提现申请（表 Withdraw，列表读视图 V_Withdraw）
    /// </summary>
    public class WithdrawService : ServiceBase<V_Withdraw>
    {
        public Repository.Page<V_Withdraw> Search(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// 一个司机的提现申请，新的在前
        /// </summary>
        public Repository.Page<V_Withdraw> GetDriverWithdraw(int pageIndex, int pageSize, string userId)
        {
            return Page(pageIndex, pageSize, new Dictionary<string, string> { { "userId", userId } }, " order by createTime desc");
        }

        /// <summary>
        /// 提现金额合计：type 1 已转账，2 未转账（未拒绝）
        /// </summary>
        public decimal GetWithdrawByType(Dictionary<string, string> where, int type)
        {
            // DealCondition opens the where clause and MoneyFilter.Apply adds the caller's filters
            // through Where.
            var sql = MoneyFilter.Apply<V_Withdraw>(new Sql("select sum(amount) from [V_Withdraw] where " + DealCondition(type)), where, Where);
            // A sum over no rows is null, turned into 0 here.
            return Db.ExecuteScalar<decimal?>(sql) ?? 0;
        }

        /// <summary>
        /// 审核提现：s 申请状态（2 同意，3 拒绝），d 转账状态（2 立即转账，3 记为转账失败），desc 说明
        /// </summary>
        public void DoWithdraw(Guid id, int s, int d, string desc)
        {
            // Reviews against the Withdraw table and UserBusiness wallets, logging userType 2.
            Deal("Withdraw", "UserBusiness", 2, id, s, d, desc);
        }

        /// <summary>
        /// name 姓名或电话；star/end 申请时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "name")
            {
                sql.Append("and (name like @0 or tel like @0)", "%" + value + "%");
                return true;
            }
            // Any other key goes to MoneyFilter.Time with createTime as the column.
            return MoneyFilter.Time(sql, key, value, "createTime");
        }

        internal static string DealCondition(int type)
        {
            // type 1 sums transferred requests; any other value sums requests neither transferred
            // nor refused (applyStatus 3).
            return type == 1 ? "dealStatus=2 " : "dealStatus<>2 and applyStatus<>3 ";
        }

        /// <summary>
        /// 已拒绝或已转账的申请不再处理：补记转账失败（d=3）时返回 true 跳过，其余抛出
        /// </summary>
        internal static bool Handled(int applyStatus, int dealStatus, int d)
        {
            // A request that is neither refused nor transferred is still open: Handled(1, 1, 2)
            // returns false and the review goes on.
            if (applyStatus != 3 && dealStatus != 2)
            {
                return false;
            }
            // Recording a transfer failure on a finished request quietly does nothing: Handled(3,
            // 1, 3) returns true, while Handled(2, 2, 2) throws.
            if (d == 3)
            {
                return true;
            }
            throw new Exception("该提现申请已处理");
        }

        /// <summary>
        /// 审核一条提现申请（table 为提现表，userTable 为钱包所在的用户表，userType 记入流水）。
        /// 申请时金额已从钱包扣除：拒绝时退回钱包；同意并转账时经支付网关转到收款账户，成功后记一条提现流水（type 3），
        /// 网关未确认时抛出，调用方再以 d=3 记为转账失败。
        /// </summary>
        internal static void Deal(string table, string userTable, int userType, Guid id, int s, int d, string desc)
        {
            var db = Repository.DbHelper.CurrentDb;
            var w = db.FirstOrDefault<Withdraw>("select * from [" + table + "] where id=@0", id);
            // An unknown id throws before anything is written.
            if (w == null)
            {
                throw new Exception("提现申请不存在");
            }
            // This check comes before any write, so a refused or transferred request is not
            // refunded or paid again.
            if (Handled(w.applyStatus, w.dealStatus, d))
            {
                return;
            }
            if (s == 3)
            {
                // Refusal adds the amount back to both totalBalance and onAmount of the user row.
                db.Execute("update [" + userTable + "] set totalBalance=totalBalance+@1, onAmount=onAmount+@1 where id=@0", w.userId, w.amount);
            }
            else if (s == 2 && d == 2)
            {
                // The request id without dashes is the merchant order number; Transfer throws on
                // failure, so the log and status update below run only after a confirmed transfer.
                Transfer(w.id.ToString("N"), w.bankName, w.bankNo, w.bankUser, w.amount);
                // The log copies the balance fields stored on the request, not values read fresh
                // from the wallet.
                new AccountLogService().Insert(new AccountLog
                {
                    userId = w.userId,
                    parentId = w.userId,
                    parentName = w.bankUser,
                    fromUser = "提现至" + w.bankName,
                    fromName = "自己",
                    giveby = 2,
                    type = 3,
                    amount = w.amount,
                    onAmount = w.onAmount,
                    offAmount = w.offAmount,
                    totalBalance = w.totalBalance,
                    userType = userType,
                    remark = desc,
                    createTime = DateTime.Now
                });
            }
            // Runs for every call that gets past Handled, so s 2 with d 3 only records the
            // statuses; an empty or null desc keeps the old remark through nullif and coalesce.
            db.Execute("update [" + table + "] set applyStatus=@1, dealStatus=@2, dealTime=@3, remark=coalesce(nullif(@4,''),remark) where id=@0", id, s, d, DateTime.Now, desc);
        }

        /// <summary>
        /// 经项目的支付类把款项转到收款账户：微信账户用 WxAppApiPay.WxTransfer，其余（支付宝、银行卡）用
        /// AliAppApiPlay.Transfer（商户单号、收款账号、收款人姓名、金额），答复含 success 为已转账，否则抛出
        /// </summary>
        internal static void Transfer(string outBizNo, string bankName, string account, string realName, decimal amount)
        {
            // The amount is sent as text with two decimals, so 12.5 gives 12.50 under a
            // dot-decimal culture.
            string reply = bankName == "微信"
                ? WxPayAPI.WxAppApiPay.WxTransfer(outBizNo, account, realName, amount.ToString("0.00"))
                : RENVENIX.Common.AliPay.app.AliAppApiPlay.Transfer(outBizNo, account, realName, amount.ToString("0.00"));
            // The check ignores case and looks for success anywhere in the reply; a null reply
            // also throws, with the reply text in the message.
            if (reply == null || !reply.ToLower().Contains("success"))
            {
                throw new Exception("转账失败：" + reply);
            }
        }
    }
}
