/*
 * Queries and settles workers' withdrawal requests. Search and GetWithdrawByType both pass the
 * caller's filter dictionary to MoneyFilter.Apply along with this class's Where and the "W."
 * prefix, so the list and the sum accept the same filters. GetWorkerWithdraw is Search with a
 * fixed userId filter, newest first; DoWithdraw hands the decision to WithdrawService.Deal with
 * this class's tables.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工人提现申请（表 WorkerWithdraw；列表连工人表读成 V_Withdraw 的样子）
    /// </summary>
    public class WorkerWithdrawService : ServiceBase<WorkerWithdraw>
    {
        /// <summary>
        /// The left join keeps requests whose worker row is missing, with name and tel null; where
        /// 1=1 keeps the statement valid when no filter adds a condition.
        /// </summary>
        private const string Select = "select W.*, U.name, U.tel from [WorkerWithdraw] W left join [UserWorker] U on U.id=W.userId where 1=1 ";

        public Repository.Page<V_Withdraw> Search(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            var sql = MoneyFilter.Apply<WorkerWithdraw>(new Sql(Select), where, Where, "W.").Append(orderBy ?? "");
            // Page numbers below 1 become page 1, so 0 or -3 both give the first page.
            return ToPage(Db.Page<V_Withdraw>(Math.Max(pageIndex, 1), pageSize, sql));
        }

        /// <summary>
        /// 一个工人的提现申请，新的在前
        /// </summary>
        public Repository.Page<V_Withdraw> GetWorkerWithdraw(int pageIndex, int pageSize, string userId)
        {
            return Search(pageIndex, pageSize, new Dictionary<string, string> { { "userId", userId } }, " order by W.createTime desc");
        }

        /// <summary>
        /// 提现金额合计：type 1 已转账，2 未转账（未拒绝）
        /// </summary>
        public decimal GetWithdrawByType(Dictionary<string, string> where, int type)
        {
            var sql = MoneyFilter.Apply<WorkerWithdraw>(new Sql("select sum(amount) from [WorkerWithdraw] W where " + WithdrawService.DealCondition(type)), where, Where, "W.");
            // A sum over no matching rows is null in SQL and comes back as 0.
            return Db.ExecuteScalar<decimal?>(sql) ?? 0;
        }

        /// <summary>
        /// 审核提现，同 WithdrawService.DoWithdraw（钱包在工人表）
        /// </summary>
        public void DoWithdraw(Guid id, int s, int d, string desc)
        {
            WithdrawService.Deal("WorkerWithdraw", "UserWorker", 3, id, s, d, desc);
        }

        /// <summary>
        /// name 工人姓名或电话；star/end 申请时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // True means one of the two handled the key; with ||, Time is not called once User
            // has.
            return MoneyFilter.User(sql, key, value, "UserWorker", "W.userId") || MoneyFilter.Time(sql, key, value, "W.createTime");
        }
    }
}
