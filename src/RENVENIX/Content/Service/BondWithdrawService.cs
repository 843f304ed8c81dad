/*
 * Manages drivers' deposit refund requests. AddBondWithdraw creates a request from the driver's
 * latest deposit, read through BargainLogService, and the first bound account of type 2, read
 * through UserBankService; a new request starts with applyStatus 1 and dealStatus 1. DoWithdraw
 * then settles the request. On approval with an immediate transfer, it pays out through
 * WithdrawService, writes a type 1 ledger row and clears the driver's bondStatus, then saves the
 * new statuses. Search and the totals share MoneyFilter.Apply, with this class's Where as the
 * handler and 'B.' as the alias.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 司机退保证金申请
    /// </summary>
    public class BondWithdrawService : ServiceBase<BondWithdraw>
    {
        private const string Select = "select B.* from [BondWithdraw] B where 1=1 ";

        public Repository.Page<BondWithdraw> Search(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            var sql = MoneyFilter.Apply<BondWithdraw>(new Sql(Select), where, Where, "B.").Append(orderBy ?? "");
            // Pages below 1 are raised to 1.
            return ToPage(Db.Page<BondWithdraw>(Math.Max(pageIndex, 1), pageSize, sql));
        }

        /// <summary>
        /// 保证金总和：全部申请所缴的保证金
        /// </summary>
        public decimal GetTotalBondWithdraw()
        {
            // Ignores all filters and sums totalBalance over every request; an empty table gives
            // null, which becomes 0.
            return Db.ExecuteScalar<decimal?>("select sum(totalBalance) from [BondWithdraw]") ?? 0;
        }

        /// <summary>
        /// 申请退还的金额合计
        /// </summary>
        public decimal GetTotalBondWithdrawIn(Dictionary<string, string> where)
        {
            return Sum("", where);
        }

        /// <summary>
        /// 已转账退还的金额合计
        /// </summary>
        public decimal GetTotalBondWithdrawOut(Dictionary<string, string> where)
        {
            // dealStatus 2 is the transferred state that DoWithdraw sets on approval with
            // transfer.
            return Sum("and B.dealStatus=2 ", where);
        }

        /// <summary>
        /// 司机最近的一条退保证金申请
        /// </summary>
        public BondWithdraw GetBondWithdraw(string userId)
        {
            return Db.FirstOrDefault<BondWithdraw>("select * from [BondWithdraw] where userId=@0 order by createTime desc limit 1", userId);
        }

        /// <summary>
        /// 为司机登记退保证金申请：金额为最近一次缴纳的保证金，收款账户为其绑定的账户
        /// </summary>
        public void AddBondWithdraw(string userId)
        {
            // If the driver has no deposit row or no bound account, the null-conditionals leave
            // the amounts at 0 and the bank fields null, and the request is still inserted.
            var bond = new BargainLogService().GetLatestBargainLog(userId);
            var bank = new UserBankService().GetAliPayList(userId, 2).FirstOrDefault();
            var driver = Db.SingleOrDefaultById<UserBusiness>(userId);
            // Guid.Parse throws on a malformed userId, which stops the call before the insert.
            Insert(new BondWithdraw
            {
                userId = Guid.Parse(userId),
                name = driver?.name,
                tel = driver?.tel,
                totalBalance = bond?.amount ?? 0,
                amount = bond?.amount ?? 0,
                bondTradeNo = bond?.bargainNo,
                bankName = bank?.bankName,
                bankNo = bank?.bankNo,
                bankUser = bank?.nickName,
                applyStatus = 1,
                dealStatus = 1,
                createTime = DateTime.Now
            });
        }

        /// <summary>
        /// 审核退保证金：s 申请状态（2 同意，3 拒绝），d 转账状态（2 立即转账，3 记为转账失败），desc 说明。
        /// 同意并转账时经支付网关退到收款账户，记一条司机提取保证金流水，司机改为未缴保证金。
        /// </summary>
        public void DoWithdraw(Guid id, int s, int d, string desc)
        {
            var model = GetModel(id);
            if (model == null)
            {
                throw new Exception("申请不存在");
            }
            // A request that was refused (applyStatus 3) or already transferred (dealStatus 2) is
            // closed. A later call with d == 3 returns quietly, and any other call throws.
            if (model.applyStatus == 3 || model.dealStatus == 2)
            {
                if (d == 3)
                {
                    return;
                }
                throw new Exception("该申请已处理");
            }
            // Only approval with transfer (s 2, d 2) moves money. Transfer runs first, so if it
            // throws, no ledger row is written and the stored request keeps its old statuses.
            if (s == 2 && d == 2)
            {
                // The request id in 32-digit "N" format is both the transfer reference and the
                // ledger bargainNo, which ties the payout row back to this request.
                WithdrawService.Transfer(model.id.ToString("N"), model.bankName, model.bankNo, model.bankUser, model.amount);
                new BargainLogService().Insert(new BargainLog
                {
                    userId = model.userId,
                    bargainNo = model.id.ToString("N"),
                    orderNo = model.bondTradeNo,
                    bargainType = 1,
                    amount = model.amount,
                    status = 0,
                    remark = "退保证金至" + model.bankName,
                    insertTime = DateTime.Now
                });
                // Clears the driver's deposit flag, so they count as having no deposit paid.
                Execute("update [UserBusiness] set bondStatus=0 where id=@0", model.userId);
            }
            model.applyStatus = s;
            model.dealStatus = d;
            model.dealTime = DateTime.Now;
            // An empty or null desc keeps the existing remark.
            if (!string.IsNullOrEmpty(desc))
            {
                model.remark = desc;
            }
            Update(model);
        }

        /// <summary>
        /// name 司机姓名或电话；star/end 申请时间；status 申请状态
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "status")
            {
                sql.Append("and B.applyStatus=@0", value);
                return true;
            }
            if (key == "name")
            {
                sql.Append("and (B.name like @0 or B.tel like @0)", "%" + value + "%");
                return true;
            }
            return MoneyFilter.Time(sql, key, value, "B.createTime");
        }

        private decimal Sum(string condition, Dictionary<string, string> where)
        {
            // The condition must begin with 'and' and end with a space; an empty condition sums
            // every request that matches the filters.
            var sql = MoneyFilter.Apply<BondWithdraw>(new Sql("select sum(B.amount) from [BondWithdraw] B where 1=1 " + condition), where, Where, "B.");
            return Db.ExecuteScalar<decimal?>(sql) ?? 0;
        }
    }
}
