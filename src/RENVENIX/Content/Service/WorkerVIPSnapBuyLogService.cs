/*
 * Reports on worker VIP snap purchase logs. Time-range counts and sums look only at paid rows
 * (status 1). The filtered totals start a sum query, with or without a status condition, and let
 * MoneyFilter.Apply add the caller's keys through Where, which passes them all to
 * MoneyFilter.Member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class WorkerVIPSnapBuyLogService : ServiceBase<WorkerVIPSnapBuyLog>
    {
        /// <summary>
        /// 时段内已支付的购买次数
        /// </summary>
        public int GeWorkerSnapVipCount(DateTime start, DateTime end)
        {
            // start inclusive, end exclusive, so consecutive ranges do not overlap.
            return Db.ExecuteScalar<int>("select count(*) from [WorkerVIPSnapBuyLog] where status=1 and createTime>=@0 and createTime<@1", start, end);
        }

        /// <summary>
        /// 时段内已支付的购买金额
        /// </summary>
        public decimal GeWorkerMonthVipAmount(DateTime start, DateTime end)
        {
            return Db.ExecuteScalar<decimal?>("select sum(amount) from [WorkerVIPSnapBuyLog] where status=1 and createTime>=@0 and createTime<@1", start, end) ?? 0;
        }

        /// <summary>
        /// 符合条件的会费合计
        /// </summary>
        public decimal GetTotalAmount(Dictionary<string, string> where)
        {
            // 1=1 gives MoneyFilter.Apply a condition to append to; no status is fixed, so rows of
            // every status count.
            return Db.ExecuteScalar<decimal?>(MoneyFilter.Apply<WorkerVIPSnapBuyLog>(new Sql("select sum(amount) from [WorkerVIPSnapBuyLog] where 1=1"), where, Where)) ?? 0;
        }

        /// <summary>
        /// 符合条件的实收会费合计（已支付）
        /// </summary>
        public decimal GetTotalAmountAsSo(Dictionary<string, string> where)
        {
            // Same as GetTotalAmount but restricted to status 1; a null sum becomes 0.
            return Db.ExecuteScalar<decimal?>(MoneyFilter.Apply<WorkerVIPSnapBuyLog>(new Sql("select sum(amount) from [WorkerVIPSnapBuyLog] where status=1"), where, Where)) ?? 0;
        }

        /// <summary>
        /// userids 城市名；mycity 管理员的区域；star/end 时间；WorkerType 车型或工种编码；freetype；cbvip（见 MoneyFilter.Member）
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            return MoneyFilter.Member(sql, key, value, false);
        }
    }
}
