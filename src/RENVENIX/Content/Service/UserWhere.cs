/*
 * Builds filtered SELECT statements for the user lists. Build starts the WHERE clause and passes
 * each non-empty filter to a handler callback. Keys the handler rejects become equality conditions
 * when T has a property of that name. Common supplies the conditions every user table shares, and
 * services call it from their own handlers after trying their own keys.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NPoco;
using RENVENIX.Common;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 用户列表（司机、工人、货主、合伙人……）共用的查询条件
    /// </summary>
    public static class UserWhere
    {
        /// <summary>
        /// 拼查询：handle 处理不了、又与 T 的属性同名的键按相等过滤
        /// </summary>
        public static Sql Build<T>(string select, Dictionary<string, string> where, Func<Sql, string, string, bool> handle, string orderBy = "")
        {
            // "where 1=1" lets every later condition be appended as "and ..." whatever order the
            // keys come in.
            var sql = new Sql(select + " where 1=1");
            foreach (var kv in where ?? new Dictionary<string, string>())
            {
                // Empty values are skipped, so an unset filter field adds no condition.
                if (string.IsNullOrEmpty(kv.Value))
                {
                    continue;
                }
                // The property lookup ignores case, but the SQL column is written with the key
                // exactly as given. A key matching no public instance property of T is dropped
                // without error.
                if (!handle(sql, kv.Key, kv.Value) && typeof(T).GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null)
                {
                    sql.Append("and [" + kv.Key + "]=@0", kv.Value);
                }
            }
            // orderBy is appended after all conditions, so it must begin with its own ORDER BY
            // text; null adds nothing.
            return sql.Append(orderBy ?? "");
        }

        /// <summary>
        /// 各用户表都有的条件：关键字（姓名或电话）、锁定、注册时间段、城市、省区（按所在地区）、推送等级、近期单量
        /// </summary>
        public static bool Common(Sql sql, string table, string key, string value)
        {
            // Keys are lowered before matching, so "recentDay" and "recentday" both reach the same
            // case.
            switch (key.ToLower())
            {
                case "name":
                    sql.Append("and (" + table + ".name like @0 or " + table + ".tel like @0)", "%" + value + "%");
                    return true;
                case "islock":
                    // Any number above 0 locks and anything else unlocks, as far as ToInt's result
                    // allows.
                    sql.Append("and " + table + ".isLock=@0", value.ToInt() > 0);
                    return true;
                case "star":
                    // DateTime.Parse throws FormatException on text it cannot read, so a bad date
                    // fails the whole query build.
                    sql.Append("and " + table + ".createTime>=@0", DateTime.Parse(value));
                    return true;
                case "end":
                    sql.Append("and " + table + ".createTime<@0", DateTime.Parse(value));
                    return true;
                case "city":
                    sql.Append("and " + table + ".city=@0", value);
                    return true;
                case "province":
                case "village":
                    // Both keys search the same areaName column as a substring.
                    sql.Append("and " + table + ".areaName like @0", "%" + value + "%");
                    return true;
                case "userleavelid":
                    sql.Append("and " + table + ".id in (select useId from UserLeavelCorrelation where userLeavelId=@0)", value);
                    return true;
                case "recentday":
                    // "天数|单量"：最近若干天完成（下单）不少于该单量
                    string[] parts = value.Split('|');
                    // With "7|3", orders by this user created since seven days before today must
                    // number at least 3. With no "|", the threshold is 0, which every user meets.
                    sql.Append("and (select count(*) from [Order] o where o.businessId=" + table + ".id and o.createTime>=@0)>=@1",
                        DateTime.Today.AddDays(-parts[0].ToInt()), parts.Length > 1 ? parts[1].ToInt() : 0);
                    return true;
            }
            return false;
        }
    }
}
