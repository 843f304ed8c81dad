/*
 * Sums the daily platform income and payment rows, either into one total for a date range or
 * grouped by month. Range turns the yeardate/monthdate/daydate start and end keys into integers of
 * the form year*10000+month*100+day. It compares them with the same expression built from each
 * row's columns, so both bounds are inclusive whole days. Months builds the grouped query used by
 * both monthly methods; the paged one appends limit and offset to it.
 */
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 平台收支汇总（表 TotalIncomeAndPaymentDataDetail，每日一行）。
    /// 条件：yeardatestar/monthdatestar/daydatestar 起始日，yeardateend/monthdateend/daydateend 截止日（均含）
    /// </summary>
    public class IncomeAndPaymentDetailService : ServiceBase<TotalIncomeAndPaymentDataDetail>
    {
        /// <summary>
        /// Shared select list: each column is summed and aliased back to its own name, so the rows
        /// map onto TotalIncomeAndPaymentDataDetail.
        /// </summary>
        private const string Totals = "sum(totalRevenueIncome) totalRevenueIncome, sum(totalOrderNumber) totalOrderNumber, sum(totalEndorserPayment) totalEndorserPayment, "
            + "sum(totalCarAwardPayment) totalCarAwardPayment, sum(totalOrderAwardPayment) totalOrderAwardPayment, sum(totalRecodedAwardPayment) totalRecodedAwardPayment, "
            + "sum(totalVipSheepIncome) totalVipSheepIncome, sum(totalConponPayment) totalConponPayment, sum(totalTaxPayment) totalTaxPayment, "
            + "sum(totalDriverIncome) totalDriverIncome, sum(totalDriverIncomeWathdraw) totalDriverIncomeWathdraw, sum(totalDriverIncomeDisWathdraw) totalDriverIncomeDisWathdraw, "
            + "sum(totalDriverBondMoney) totalDriverBondMoney, sum(totalDriverBondMoneyWathdraw) totalDriverBondMoneyWathdraw, sum(totalDriverBondMoneyDisWathdraw) totalDriverBondMoneyDisWathdraw";

        /// <summary>
        /// 时段内的合计（一行）
        /// </summary>
        public List<TotalIncomeAndPaymentDataDetail> GetTotalIncomeAndPaymentModel(Dictionary<string, string> where)
        {
            // Without group by, the aggregate yields exactly one row even when no day falls in the
            // range; its sums are then null.
            return Db.Fetch<TotalIncomeAndPaymentDataDetail>(Range(new Sql("select " + Totals + " from [TotalIncomeAndPaymentDataDetail] where 1=1"), where));
        }

        /// <summary>
        /// 时段内按月的合计，新的月份在前，一页
        /// </summary>
        public List<TotalIncomeAndPaymentDataDetail> GetTotalIncomeAndPaymentByTime(int pageIndex, int pageSize, Dictionary<string, string> where)
        {
            // A pageIndex below 1 is treated as 1; e.g. pageIndex 3 with pageSize 12 gives limit
            // 12 offset 24.
            return Db.Fetch<TotalIncomeAndPaymentDataDetail>(Months(where).Append("limit @0 offset @1", pageSize, (System.Math.Max(pageIndex, 1) - 1) * pageSize));
        }

        /// <summary>
        /// 时段内按月的合计（全部月份）
        /// </summary>
        public List<TotalIncomeAndPaymentDataDetail> GetTotalIncomeAndPaymentCount(Dictionary<string, string> where)
        {
            return Db.Fetch<TotalIncomeAndPaymentDataDetail>(Months(where));
        }

        private Sql Months(Dictionary<string, string> where)
        {
            return Range(new Sql("select yearDate, monthDate, " + Totals + " from [TotalIncomeAndPaymentDataDetail] where 1=1"), where)
                .Append("group by yearDate, monthDate order by yearDate desc, monthDate desc");
        }

        private static Sql Range(Sql sql, Dictionary<string, string> where)
        {
            if (where != null && where.ContainsKey("yeardatestar"))
            {
                // E.g. month 5 and day 7 add 507 to year*10000, so the test keeps rows from that
                // day onward.
                sql.Append("and yearDate*10000+monthDate*100+dayDate>=@0", Day(where, "star"));
            }
            if (where != null && where.ContainsKey("yeardateend"))
            {
                sql.Append("and yearDate*10000+monthDate*100+dayDate<=@0", Day(where, "end"));
            }
            return sql;
        }

        /// <summary>
        /// Reads the year, month and day keys for the suffix. A missing key throws
        /// KeyNotFoundException and a non-numeric value throws FormatException, so all three parts
        /// must be present once the year part is.
        /// </summary>
        private static int Day(Dictionary<string, string> where, string suffix)
        {
            return int.Parse(where["yeardate" + suffix]) * 10000 + int.Parse(where["monthdate" + suffix]) * 100 + int.Parse(where["daydate" + suffix]);
        }
    }
}
