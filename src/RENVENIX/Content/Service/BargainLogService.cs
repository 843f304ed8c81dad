/*
 * Records and queries ledger rows for deposits and certification fees, each tagged with a numeric
 * bargainType. Payment callbacks add rows through BondStatusRecord, which skips trade numbers it
 * has already stored. The Latest helper picks a user's newest row with status 0 of one type.
 * Search, the export list and the totals all build their SQL through Filter, which passes the
 * request dictionary to MoneyFilter.Apply with this class's Where as the per-key handler and 'B.'
 * as the alias. The total methods differ only in the bargainType set they add before the filters.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 保证金与认证费流水
    /// </summary>
    public class BargainLogService : ServiceBase<BargainLog>
    {
        public void Add(BargainLog model)
        {
            Insert(model);
        }

        /// <summary>
        /// 支付回调记一笔缴费（bargainType 见 BargainLog）；同一交易号只记一次
        /// </summary>
        public void BondStatusRecord(string tradeNo, string userId, string total, string orderNo, int bargainType, string remark)
        {
            // This guards against repeated callbacks: a trade number that is already stored
            // returns here, so only the first delivery inserts a row.
            if (Db.ExecuteScalar<int>("select count(*) from [BargainLog] where bargainNo=@0", tradeNo) > 0)
            {
                return;
            }
            // Guid.Parse and decimal.Parse throw on malformed text, so a bad userId or total stops
            // the call before anything is inserted.
            Insert(new BargainLog
            {
                bargainNo = tradeNo,
                userId = Guid.Parse(userId),
                amount = decimal.Parse(total),
                orderNo = orderNo,
                bargainType = bargainType,
                remark = remark,
                status = 0,
                insertTime = DateTime.Now
            });
        }

        public BargainLog GetBargainLog(string bargainNo, string orderNo, int bargainType)
        {
            return FirstOrDefault("select * from [BargainLog] where bargainNo=@0 and orderNo=@1 and bargainType=@2", bargainNo, orderNo, bargainType);
        }

        /// <summary>
        /// 司机最近一次缴纳保证金
        /// </summary>
        public BargainLog GetLatestBargainLog(string userId)
        {
            return Latest(userId, 0);
        }

        /// <summary>
        /// 工人最近一次缴纳保证金
        /// </summary>
        public BargainLog GetLatestWorkerBargainLog(string userId)
        {
            return Latest(userId, 2);
        }

        /// <summary>
        /// 司机最近一次缴纳入驻认证费
        /// </summary>
        public BargainLog GetSettleBargainLog(string userId)
        {
            return Latest(userId, 6);
        }

        /// <summary>
        /// 司机最近一次退入驻认证费
        /// </summary>
        public BargainLog GetSettleRefundBargainLog(string userId)
        {
            return Latest(userId, 7);
        }

        public Repository.Page<BargainLog> Search(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // The 'where 1=1' base lets every filter append an 'and ...' clause; a null orderBy
            // adds nothing.
            var sql = Filter("select B.* from [BargainLog] B where 1=1 ", where).Append(orderBy ?? "");
            // Page numbers below 1 are raised to 1, so 0 or -3 both return the first page.
            return ToPage(Db.Page<BargainLog>(Math.Max(pageIndex, 1), pageSize, sql));
        }

        /// <summary>
        /// 全部符合条件的流水（导出用）
        /// </summary>
        public List<BargainLog> baozhengjinList(Dictionary<string, string> where, string orderBy)
        {
            // Uses the same filters and order as Search but fetches every matching row without
            // paging.
            return Db.Fetch<BargainLog>(Filter("select B.* from [BargainLog] B where 1=1 ", where).Append(orderBy ?? ""));
        }

        /// <summary>
        /// 保证金总和：司机、工人缴纳的保证金
        /// </summary>
        public decimal GetTotalBondWithdraw(Dictionary<string, string> where)
        {
            // Types 0 and 2 are the driver and worker deposit types that GetLatestBargainLog and
            // GetLatestWorkerBargainLog read.
            return Sum("and B.bargainType in (0,2) ", where);
        }

        /// <summary>
        /// 缴纳合计：保证金与认证费
        /// </summary>
        public decimal GetTotalBondWithdrawIn(Dictionary<string, string> where)
        {
            return Sum("and B.bargainType in (0,2,4,6,8) ", where);
        }

        /// <summary>
        /// 退还合计：提取保证金与退认证费
        /// </summary>
        public decimal GetTotalBondWithdrawOut(Dictionary<string, string> where)
        {
            return Sum("and B.bargainType in (1,3,7) ", where);
        }

        /// <summary>
        /// 余额：缴纳减退还
        /// </summary>
        public decimal GetTotalBondWithdrawLeft(Dictionary<string, string> where)
        {
            // Runs two separate queries with the same filters; for example, 500 paid in and 200
            // paid out give 300.
            return GetTotalBondWithdrawIn(where) - GetTotalBondWithdrawOut(where);
        }

        /// <summary>
        /// name 司机或工人的姓名、电话；star/end 时间；paytype 1 微信、2 支付宝；actionType 流水类型
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "name":
                    // The single @0 parameter is used for all four name and tel matches across
                    // both user tables, so a row matches when its user is a business user or a
                    // worker whose name or phone contains the text.
                    sql.Append("and (B.userId in (select id from [UserBusiness] where name like @0 or tel like @0) or B.userId in (select id from [UserWorker] where name like @0 or tel like @0))", "%" + value + "%");
                    return true;
                case "paytype":
                    // Any value other than "1" selects the second remark pattern, so "2" and
                    // unknown values filter the same way.
                    sql.Append("and B.remark like @0", value == "1" ? "%微信%" : "%支付宝%");
                    return true;
                case "actionType":
                    sql.Append("and B.bargainType=@0", value);
                    return true;
            }
            // Keys not handled above go to MoneyFilter.Time with B.insertTime as the column, and
            // its result is returned.
            return MoneyFilter.Time(sql, key, value, "B.insertTime");
        }

        private BargainLog Latest(string userId, int bargainType)
        {
            return FirstOrDefault("select * from [BargainLog] where userId=@0 and bargainType=@1 and status=0 order by insertTime desc limit 1", userId, bargainType);
        }

        private Sql Filter(string select, Dictionary<string, string> where)
        {
            return MoneyFilter.Apply<BargainLog>(new Sql(select), where, Where, "B.");
        }

        private decimal Sum(string condition, Dictionary<string, string> where)
        {
            // status=0 is part of the base query, so only rows with status 0 are summed. A sum
            // over no rows gives null, which becomes 0. The condition must begin with 'and' and
            // end with a space so the filters appended after it stay valid SQL.
            return Db.ExecuteScalar<decimal?>(Filter("select sum(B.amount) from [BargainLog] B where B.status=0 " + condition, where)) ?? 0;
        }
    }
}
