/*
 * Produces registration and driver-distribution statistics with raw SQL against
 * Repository.DbHelper.CurrentDb. UserTable maps userType 2 to [UserBusiness] and any other value
 * to [UserShipper]. Each method runs one query, and only GetDifferTimeUserDataInfo reshapes the
 * result in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 用户注册统计；terminal 为注册终端（2 安卓 3 iOS），userType 1 货主 2 司机
    /// </summary>
    public class UserReportDataInfoService
    {
        /// <summary>
        /// Resolved on every access instead of being stored, so each call uses whatever database is
        /// current at that moment.
        /// </summary>
        private static Database Db
        {
            get { return Repository.DbHelper.CurrentDb; }
        }

        private static string UserTable(long userType)
        {
            // Any userType other than 2, such as 0 or 3, falls back to the shipper table.
            return userType == 2 ? "[UserBusiness]" : "[UserShipper]";
        }

        /// <summary>
        /// 今年每月的货主注册数（monthDate yyyy-MM，registerCount）
        /// </summary>
        public List<EveryMonthRegister> GetEveryMonthRegisterUserCountList(long terminal)
        {
            // Limited to the current calendar year by DateTime.Now. Months with no registrations
            // are left out rather than returned as zero.
            return Db.Fetch<EveryMonthRegister>("select date_format(createTime,'%Y-%m') as monthDate, count(*) as registerCount from [UserShipper] where terminalType=@0 and year(createTime)=@1 group by date_format(createTime,'%Y-%m') order by monthDate",
                terminal, DateTime.Now.Year);
        }

        /// <summary>
        /// 某终端注册的货主总数
        /// </summary>
        public int GetSumRegisterUserCount(long terminal)
        {
            return Db.ExecuteScalar<int>("select count(*) from [UserShipper] where terminalType=@0", terminal);
        }

        /// <summary>
        /// 司机最多的 5 个城市（city，driverCount）
        /// </summary>
        public List<DistributionDriverRanking> GetTopAreaRegionalInfo()
        {
            // Rows with an empty city are excluded before grouping.
            return Db.Fetch<DistributionDriverRanking>("select city, count(*) as driverCount from [UserBusiness] where city<>'' group by city order by driverCount desc limit 5");
        }

        /// <summary>
        /// 城市里各车型的司机数（carType，numberOfCarTypeCount）
        /// </summary>
        public List<DistributionCarCount> GetTopAreaValueInfo(string city)
        {
            return Db.Fetch<DistributionCarCount>("select carType, count(*) as numberOfCarTypeCount from [UserBusiness] where city=@0 group by carType", city);
        }

        /// <summary>
        /// 某天注册的货主（userType 1）或司机（2）数
        /// </summary>
        public int GetDayRegisterTotalCountByUserType(long userType, int day, int month, int year)
        {
            // new DateTime throws ArgumentOutOfRangeException for an impossible date such as day
            // 31 of month 2. The half-open range from date to date+1 covers the whole day,
            // including the last second before midnight.
            var date = new DateTime(year, month, day);
            return Db.ExecuteScalar<int>("select count(*) from " + UserTable(userType) + " where createTime>=@0 and createTime<@1", date, date.AddDays(1));
        }

        /// <summary>
        /// 时间段内（yeardatestar.. / yeardateend..）某终端各时段（0-23 点）的注册数（hour，orderCount）
        /// </summary>
        public List<DifferentTimePeriods> GetDifferTimeUserDataInfo(Dictionary<string, string> where, int userType, int terminal)
        {
            var sql = new Sql("select hour(createTime) as hour, count(*) as orderCount from " + UserTable(userType) + " where terminalType=@0", terminal);
            // Both bounds are optional. When a year key is present, its month and day keys must be
            // present too, or the dictionary indexer throws KeyNotFoundException.
            if (where.ContainsKey("yeardatestar"))
            {
                sql.Append("and createTime>=@0", new DateTime(where["yeardatestar"].ToInt(), where["monthdatestar"].ToInt(), where["daydatestar"].ToInt()));
            }
            if (where.ContainsKey("yeardateend"))
            {
                // Adding a day and using < makes the end day inclusive, so registrations up to
                // midnight of that day count.
                sql.Append("and createTime<@0", new DateTime(where["yeardateend"].ToInt(), where["monthdateend"].ToInt(), where["daydateend"].ToInt()).AddDays(1));
            }
            var counts = Db.Fetch<DifferentTimePeriods>(sql.Append("group by hour(createTime)")).ToDictionary(t => t.hour, t => t.orderCount);
            // Hours with no rows are filled with 0, so the result always has 24 entries for hours
            // 0 to 23, in order.
            return Enumerable.Range(0, 24).Select(h => new DifferentTimePeriods { hour = h, orderCount = counts.TryGetValue(h, out var c) ? c : 0 }).ToList();
        }
    }
}
