/*
 * Pages endorser withdrawal applications from the V_EndorserWithdraw view and applies review
 * decisions to the EndorserWithdraw table. DoWithdraw reads the row, lets WithdrawService.Handled
 * skip finished cases, refunds or transfers, and only then writes the new statuses, so a failed
 * transfer leaves the row as it was.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class EndorserWithdrawService : ServiceBase<V_EndorserWithdraw>
    {
        public Repository.Page<V_EndorserWithdraw> Search(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// 一个代言人的提现申请，新的在前
        /// </summary>
        public Repository.Page<V_EndorserWithdraw> GetDriverWithdraw(int pageIndex, int pageSize, string endorserId)
        {
            // endorserId is handed to the base paging as a filter key; this class's Where adds no
            // clause for it.
            return Page(pageIndex, pageSize, new Dictionary<string, string> { { "endorserId", endorserId } }, " order by createTime desc");
        }

        /// <summary>
        /// 审核提现：s 申请状态（2 同意，3 拒绝），d 转账状态，desc 说明。
        /// 申请时金额已从钱包扣除，待审核的申请被拒绝时退回钱包；同意并转账时像司机提现一样经支付网关转到收款账户，
        /// 网关未确认时抛出，调用方再以 d=3 记为转账失败。已拒绝或已转账的申请不再处理。
        /// </summary>
        public void DoWithdraw(Guid id, int s, int d, string desc)
        {
            // The row is loaded by id from the table rather than the view, because it is written
            // back at the end.
            var withdraw = Db.SingleOrDefaultById<EndorserWithdraw>(id);
            if (WithdrawService.Handled(withdraw.applyStatus, withdraw.dealStatus, d))
            {
                return;
            }
            // The refund requires the stored status to still be 1. For example, an application at
            // status 1 for amount 50 rejected with s=3 raises the endorser's totalAmount by 50,
            // while an application at any other status is rejected without a refund.
            if (s == 3 && withdraw.applyStatus == 1)
            {
                Execute("update Endorser set totalAmount=totalAmount+@1 where id=@0", withdraw.endorserId, withdraw.amount);
            }
            else if (s == 2 && d == 2)
            {
                // This runs before any field changes, so when Transfer throws, Db.Update is never
                // reached and the application keeps its old statuses.
                WithdrawService.Transfer(withdraw.id.ToString("N"), withdraw.bankName, withdraw.bankNo, withdraw.bankUser, withdraw.amount);
            }
            withdraw.applyStatus = s;
            withdraw.dealStatus = d;
            withdraw.dealTime = DateTime.Now;
            // An empty or null desc keeps the existing remarks.
            if (!string.IsNullOrEmpty(desc))
            {
                withdraw.remarks = desc;
            }
            Db.Update(withdraw);
        }

        /// <summary>
        /// name 姓名或电话；star/end 申请时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // name matches any part of name or tel; star is inclusive and end exclusive on
            // createTime.
            switch (key)
            {
                case "name":
                    sql.Append("and (name like @0 or tel like @0)", "%" + value + "%");
                    return true;
                case "star":
                    sql.Append("and createTime>=@0", DateTime.Parse(value));
                    return true;
                case "end":
                    sql.Append("and createTime<@0", DateTime.Parse(value));
                    return true;
            }
            return false;
        }
    }
}
