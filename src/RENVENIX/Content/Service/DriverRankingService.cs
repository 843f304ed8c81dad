/*
 * Queries DriverRanking rows through one shared filter builder, Conditions. The page, the
 * order-count sum and the salary sum all use it, so all three see the same rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverRankingService : ServiceBase<DriverRanking>
    {
        /// <summary>
        /// 条件：driverName（模糊），areaName，year/month/daydatestar 与 year/month/daydateend（按天，含首尾）
        /// </summary>
        public override Repository.Page<DriverRanking> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // orderBy is appended as raw text after the conditions, and null becomes an empty
            // string. The page index is at least 1.
            return ToPage(Db.Page<DriverRanking>(Math.Max(pageIndex, 1), pageSize, new Sql("select * from [DriverRanking]").Append(Conditions(where)).Append(orderBy ?? "")));
        }

        /// <summary>
        /// 条件下的完成单数合计
        /// </summary>
        public int getOrderCount(Dictionary<string, string> where)
        {
            return Db.ExecuteScalar<int>(new Sql("select coalesce(sum(finishOrderCount),0) from [DriverRanking]").Append(Conditions(where)));
        }

        /// <summary>
        /// 条件下的收入合计
        /// </summary>
        public decimal getOrderSalary(Dictionary<string, string> where)
        {
            return Db.ExecuteScalar<decimal>(new Sql("select coalesce(sum(orderSalary),0) from [DriverRanking]").Append(Conditions(where)));
        }

        private static Sql Conditions(Dictionary<string, string> where)
        {
            var sql = new Sql("where 1=1");
            string value;
            if (where.TryGetValue("driverName", out value))
            {
                sql.Append("and driverName like @0", "%" + value + "%");
            }
            if (where.TryGetValue("areaName", out value))
            {
                sql.Append("and areaName=@0", value);
            }
            // The presence of yeardatestar alone switches the start filter on. Day then also needs
            // monthdatestar and daydatestar, and int.Parse throws if any of them is missing or
            // non-numeric.
            if (where.ContainsKey("yeardatestar"))
            {
                sql.Append("and insertTime>=@0", Day(where, "star"));
            }
            if (where.ContainsKey("yeardateend"))
            {
                // Adding a day makes the end day inclusive: an end on day 10 gives insertTime <
                // day 11 at midnight.
                sql.Append("and insertTime<@0", Day(where, "end").AddDays(1));
            }
            return sql;
        }

        private static DateTime Day(Dictionary<string, string> where, string suffix)
        {
            // Builds the key names from the suffix, so "star" reads yeardatestar, monthdatestar
            // and daydatestar.
            return new DateTime(int.Parse(where["yeardate" + suffix]), int.Parse(where["monthdate" + suffix]), int.Parse(where["daydate" + suffix]));
        }
    }
}
