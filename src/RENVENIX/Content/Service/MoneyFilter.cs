/*
 * Builds shared where-clause fragments for money and member list queries. Apply walks the
 * condition dictionary and offers each key to a custom handler. If the handler declines a key that
 * names a public property of T, Apply adds an equality test. Time, User and Member are such
 * handlers: each appends one 'and ...' fragment and returns true, or returns false so another
 * handler can try the key. Member checks its own keys, then User, then Time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NPoco;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 资金、会员类列表共用的查询条件
    /// </summary>
    internal static class MoneyFilter
    {
        /// <summary>
        /// 按条件字典拼 where（同 ServiceBase.Page）：custom 未处理而与 T 的属性同名的键按相等过滤；nullFilters 的键给 null 时也过滤
        /// </summary>
        public static Sql Apply<T>(Sql sql, Dictionary<string, string> where, Func<Sql, string, string, bool> custom, string alias = "", Func<string, bool> nullFilters = null)
        {
            // A null dictionary is read as empty, so the sql comes back unchanged.
            foreach (var kv in where ?? new Dictionary<string, string>())
            {
                // Empty values are skipped. A null value goes through only when nullFilters exists
                // and returns true for its key.
                if (string.IsNullOrEmpty(kv.Value) && !(kv.Value == null && nullFilters != null && nullFilters(kv.Key)))
                {
                    continue;
                }
                // custom runs first and may append. The property lookup ignores case, but the
                // column name is written with the key exactly as given, prefixed by alias.
                if (!custom(sql, kv.Key, kv.Value) && typeof(T).GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null)
                {
                    sql.Append("and " + alias + "[" + kv.Key + "]=@0", kv.Value);
                }
            }
            return sql;
        }

        /// <summary>
        /// star / end：时间列的起止（end 不含）
        /// </summary>
        public static bool Time(Sql sql, string key, string value, string column)
        {
            switch (key)
            {
                case "star":
                    sql.Append("and " + column + ">=@0", DateTime.Parse(value));
                    return true;
                case "end":
                    // end is exclusive: midnight of a day leaves that whole day out.
                    // DateTime.Parse throws on unparsable text.
                    sql.Append("and " + column + "<@0", DateTime.Parse(value));
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 按用户表（UserBusiness 司机、UserWorker 工人、UserShipper 货主）的资料过滤 userId 列：
        /// name 姓名或电话、tel 电话、userids 城市名、mycity 管理员的区域（含该城市名）、cartype 车型编码、workertype 工种编码
        /// </summary>
        public static bool User(Sql sql, string key, string value, string userTable, string column = "userId")
        {
            string cond;
            object arg = value;
            switch (key.ToLower())
            {
                case "name":
                    cond = "name like @0 or tel like @0";
                    arg = "%" + value + "%";
                    break;
                case "tel":
                    cond = "tel like @0";
                    arg = "%" + value + "%";
                    break;
                case "userids":
                    cond = "city like @0";
                    arg = "%" + value + "%";
                    break;
                case "mycity":
                    // Reverse containment: the user's city must occur inside the passed value.
                    // Empty cities are excluded, since locate of an empty string matches anything.
                    cond = "city<>'' and locate(city,@0)>0";
                    break;
                case "cartype":
                    cond = "carType=@0";
                    break;
                case "workertype":
                    cond = "workerType=@0";
                    break;
                default:
                    return false;
            }
            // Every case filters column through an id subquery on userTable, so rows whose user is
            // not in that table never match.
            sql.Append("and " + column + " in (select id from [" + userTable + "] where " + cond + ")", arg);
            return true;
        }

        /// <summary>
        /// 会员类列表的用户条件：driver 为真时用户是司机（UserBusiness，车型、工种都按其 carType），否则是工人（UserWorker）；
        /// freetype 0 免费、1 付费；cbvip 只要还有免费抢单次数的用户（同 UserBusinessService、UserWorkerService 的 cbvip）；
        /// recentDay “天数|单量”：近若干天的订单不少于该单量（同 UserWhere.Common）；其余同 User 与 Time（createTime）
        /// </summary>
        public static bool Member(Sql sql, string key, string value, bool driver)
        {
            string users = driver ? "UserBusiness" : "UserWorker";
            switch (key.ToLower())
            {
                case "cartype":
                case "workertype":
                    // Both keys share one branch: the value is compared with carType for drivers
                    // and with workerType for workers, whichever key was sent.
                    sql.Append("and userId in (select id from [" + users + "] where " + (driver ? "carType" : "workerType") + "=@0)", value);
                    return true;
                case "freetype":
                    // Any value other than '0' selects paid rows.
                    sql.Append(value == "0" ? "and amount=0" : "and amount>0");
                    return true;
                case "cbvip":
                    // A driver qualifies with either free count above zero. The closing
                    // parenthesis of the subquery is carried in both branches.
                    sql.Append("and userId in (select id from [" + users + "] where FreeSnapCount>0" + (driver ? " or FreeSnapCount2>0)" : ")"));
                    return true;
                case "recentday":
                    string[] parts = value.Split('|');
                    // E.g. '7|3' keeps users with at least 3 orders whose businessId is theirs,
                    // created since today minus 7 days. A missing count part means 0, which every
                    // user meets.
                    sql.Append("and userId in (select id from [" + users + "] u where (select count(*) from [Order] o where o.businessId=u.id and o.createTime>=@0)>=@1)",
                        DateTime.Today.AddDays(-RENVENIX.Common.StringExt.ToInt(parts[0])), parts.Length > 1 ? RENVENIX.Common.StringExt.ToInt(parts[1]) : 0);
                    return true;
            }
            // Unhandled keys go to User against the same table, then to Time on createTime; false
            // means none of them took the key.
            return User(sql, key, value, users) || Time(sql, key, value, "createTime");
        }
    }
}
