/*
 * Builds monthly per-driver bonus summaries by joining DriverBonus to UserBusiness. The listing
 * and the driver count share the same FROM/WHERE built by MonthWhere, so their filters agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverBonusService : ServiceBase<DriverBonus>
    {
        /// <summary>
        /// 按司机汇总某月（yyyy-MM）的订单奖励：完成单数、五星单数、奖励金额；key 为司机姓名或电话，city 为城市名（空为全部）
        /// </summary>
        public List<UserDriverBondsDetailInfo> getUserListByDriverBondsInProc(string key, int pageSize, int pageIndex, out int totalCount, string city, string month)
        {
            var sql = new Sql("select u.id as userId, u.name, u.tel, u.city, count(*) as finishedTotalOrderCount,"
                + " sum(case when b.evaluateStar=5 then 1 else 0 end) as finishedStartOrderCount, sum(b.amount) as totalAmount");
            sql.Append(MonthWhere(key, city, month));
            sql.Append("group by u.id, u.name, u.tel, u.city order by totalAmount desc");
            // Page numbers start at 1, so 0 or negative indices are raised to 1. TotalItems is
            // cast to int for the out parameter.
            var page = Db.Page<UserDriverBondsDetailInfo>(Math.Max(pageIndex, 1), pageSize, sql);
            totalCount = (int)page.TotalItems;
            return page.Items;
        }

        /// <summary>
        /// 某月有订单奖励的司机数
        /// </summary>
        public int GetListCount(string key, string city, string month)
        {
            var sql = new Sql("select count(distinct u.id)");
            sql.Append(MonthWhere(key, city, month));
            return Db.ExecuteScalar<int>(sql);
        }

        private static Sql MonthWhere(string key, string city, string month)
        {
            var start = Convert.ToDateTime(month);
            // month is parsed with Convert.ToDateTime. finishedTime must fall from start up to,
            // but not including, start plus one month, so a year-month value covers exactly that
            // month.
            var sql = new Sql("from [DriverBonus] b join [UserBusiness] u on u.id=b.userId where b.finishedTime>=@0 and b.finishedTime<@1", start, start.AddMonths(1));
            if (!string.IsNullOrEmpty(key))
            {
                // The same @0 parameter serves both name and tel, so one key matches either
                // column.
                sql.Append("and (u.name like @0 or u.tel like @0)", "%" + key + "%");
            }
            if (!string.IsNullOrEmpty(city))
            {
                sql.Append("and u.city=@0", city);
            }
            return sql;
        }
    }
}
