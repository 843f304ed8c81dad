/*
 * Reports on worker VIP purchase logs. Time-range counts and sums look only at paid rows (status
 * 1), and GetInfoByOrderTradeNo finds one log by trade number. Filtered totals go through Sum,
 * which starts a status-bound sum and lets MoneyFilter.Apply add the caller's keys using Where and
 * NullFilters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class WorkerVIPAccountLogService : ServiceBase<WorkerVIPAccountLog>
    {
        /// <summary>
        /// 时段内已支付的购买次数
        /// </summary>
        public int GeWorkerMonthVipCount(DateTime start, DateTime end)
        {
            // The range is half-open, start inclusive and end exclusive, so consecutive months do
            // not overlap.
            return Db.ExecuteScalar<int>("select count(*) from [WorkerVIPAccountLog] where status=1 and createTime>=@0 and createTime<@1", start, end);
        }

        /// <summary>
        /// 时段内已支付的购买金额
        /// </summary>
        public decimal GeWorkerMonthVipAmount(DateTime start, DateTime end)
        {
            // A sum over no rows is null, turned into 0.
            return Db.ExecuteScalar<decimal?>("select sum(amount) from [WorkerVIPAccountLog] where status=1 and createTime>=@0 and createTime<@1", start, end) ?? 0;
        }

        /// <summary>
        /// 符合条件的已支付会员费合计
        /// </summary>
        public decimal GetPlatformDriverUserVipIncome(Dictionary<string, string> where)
        {
            return Sum(1, where);
        }

        /// <summary>
        /// 符合条件的已退会员费合计
        /// </summary>
        public decimal GetPlatformRefundVipIncome(Dictionary<string, string> where)
        {
            return Sum(2, where);
        }

        public WorkerVIPAccountLog GetInfoByOrderTradeNo(string orderTradeNo)
        {
            return FirstOrDefault("select * from [WorkerVIPAccountLog] where orderTradeNo=@0", orderTradeNo);
        }

        /// <summary>
        /// name 用户姓名或电话；star/end 时间；city 支付时所在城市（前缀）；workertype 工种编码
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "city")
            {
                // value is a prefix: rows whose city starts with it match.
                sql.Append("and city like @0", value + "%");
                return true;
            }
            // Every other key goes to MoneyFilter.Member; city is handled first, so Member never
            // receives it.
            return MoneyFilter.Member(sql, key, value, false);
        }

        /// <summary>
        /// userId 给 null（关键字找不到用户）：不匹配任何行
        /// </summary>
        protected override bool NullFilters(string key)
        {
            // Only userId is listed; every other key returns false.
            return key == "userId";
        }

        private decimal Sum(int status, Dictionary<string, string> where)
        {
            // status is bound as @0 in the opening part, so Sum(2, where) totals refunded rows
            // only; a null sum becomes 0.
            var sql = MoneyFilter.Apply<WorkerVIPAccountLog>(new Sql("select sum(amount) from [WorkerVIPAccountLog] where status=@0", status), where, Where, nullFilters: NullFilters);
            return Db.ExecuteScalar<decimal?>(sql) ?? 0;
        }
    }
}
