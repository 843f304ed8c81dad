/*
 * Builds report figures from the Order table: area rankings, monthly averages per terminal, and
 * totals and hourly counts over a date range. Completed orders are chosen by splicing
 * OrderService.Finished into the statement text. Range turns the yeardate/monthdate/daydate start
 * and end keys into a half-open DateTime interval on the given column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 订单报表数据
    /// </summary>
    public class OrderReportDataInfoService : ServiceBase<Order>
    {
        /// <summary>
        /// 订单数前五的城市
        /// </summary>
        public List<RegionalRanking> GetTopAreaRegionalInfo()
        {
            return Db.Fetch<RegionalRanking>("select areaName, count(*) as orderCount from [Order] group by areaName order by orderCount desc limit 5");
        }

        /// <summary>
        /// 完成订单数前十的城市
        /// </summary>
        public List<RegionalRanking> GetTopAreaFinishedOrderInfo()
        {
            // Finished is joined here with no added spaces, so its text must carry its own leading
            // and trailing space.
            return Db.Fetch<RegionalRanking>("select areaName, count(*) as orderCount from [Order] where" + OrderService.Finished + "group by areaName order by orderCount desc limit 10");
        }

        /// <summary>
        /// 某终端（2 安卓 3 iOS）下单的近 12 个月每月完成订单均价
        /// </summary>
        public List<AvgExpend> GetAverageConsumption(long terminalType)
        {
            // E.g. from day 15 of month 12, the start is day 1 of month 1, giving up to 12 monthly
            // rows. Months with no finished orders have no row.
            return Db.Fetch<AvgExpend>("select date_format(createTime,'%Y-%m') as monthDate, round(avg(totalAmount),2) as avgAmount from [Order] where TerminalType=@0 and createTime>=@1 and"
                + OrderService.Finished + "group by date_format(createTime,'%Y-%m') order by monthDate", terminalType, DateTime.Today.AddMonths(-11).AddDays(1 - DateTime.Today.Day));
        }

        /// <summary>
        /// 日期段内（year/month/day date star/end，含结束日）完成的订单数与金额
        /// </summary>
        public List<OrderBasicData> GetFinishOrderCountAndSalary(Dictionary<string, string> where)
        {
            // coalesce gives an amount of 0 when nothing finished in the range. This range filters
            // finishTime, not createTime.
            return Db.Fetch<OrderBasicData>(Range(new Sql("select count(*) as totalFinishOrderCount, coalesce(sum(totalAmount),0) as totalOrderAmount from [Order] where" + OrderService.Finished), "finishTime", where));
        }

        /// <summary>
        /// 某车型某年完成订单的均价
        /// </summary>
        public decimal GetDifferCarAvgExpend(long carType, int year)
        {
            // OrderTypes 3 is left out of the average. A null from no matching orders becomes 0.
            return Db.ExecuteScalar<decimal?>("select round(avg(totalAmount),2) from [Order] where OrderTypes<>3 and grType=@0 and year(createTime)=@1 and" + OrderService.Finished, carType, year) ?? 0;
        }

        /// <summary>
        /// 日期段内各时段（0-23 点）的下单数（type 0）或完成数（type 1）
        /// </summary>
        public List<DifferentTimePeriods> GetDifferTimeOrderDataInfo(Dictionary<string, string> where, int type)
        {
            // Type 1 adds the finished test; any other type puts ' 1=1 ' in its place, so the
            // trailing 'and' still parses.
            var sql = Range(new Sql("select hour(createTime) as hour, count(*) as orderCount from [Order] where createTime is not null and" + (type == 1 ? OrderService.Finished : " 1=1 ")), "createTime", where);
            var counts = Db.Fetch<DifferentTimePeriods>(sql.Append("group by hour(createTime)")).ToDictionary(t => t.hour, t => t.orderCount);
            // Fills all 24 hours with 0 where there are no orders; e.g. counts for only hours 8
            // and 9 still give 24 rows.
            return Enumerable.Range(0, 24).Select(h => new DifferentTimePeriods { hour = h, orderCount = counts.TryGetValue(h, out var c) ? c : 0 }).ToList();
        }

        private static Sql Range(Sql sql, string column, Dictionary<string, string> where)
        {
            if (where.ContainsKey("yeardatestar"))
            {
                // Once the year part is present, the month and day parts must be there too, or the
                // lookup throws.
                sql.Append("and " + column + ">=@0", new DateTime(int.Parse(where["yeardatestar"]), int.Parse(where["monthdatestar"]), int.Parse(where["daydatestar"])));
            }
            if (where.ContainsKey("yeardateend"))
            {
                // AddDays(1) together with < makes the end day inclusive; e.g. end day 7 becomes
                // before day 8 at midnight.
                sql.Append("and " + column + "<@0", new DateTime(int.Parse(where["yeardateend"]), int.Parse(where["monthdateend"]), int.Parse(where["daydateend"])).AddDays(1));
            }
            return sql;
        }
    }
}
