/*
 * Lists car records in two sets through the base Page. Page forces status 0, while GetNoCarPage
 * keeps a caller-given status or else adds the invalidStatus key, which Where turns into any
 * status other than 0. Both copy the caller's dictionary first, so the added key is never written
 * into the caller's object.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class V_CarInfoService : ServiceBase<V_C_CarInfo>
    {
        /// <summary>
        /// 正常（status 0）的车辆档案
        /// </summary>
        public override Repository.Page<V_C_CarInfo> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // The indexer set replaces any status the caller passed, so this list cannot be
            // widened by the filter.
            return base.Page(pageIndex, pageSize, new Dictionary<string, string>(where) { ["status"] = "0" }, orderBy);
        }

        /// <summary>
        /// 无效（已过户、已报废）的车辆档案；status 指定其中一种
        /// </summary>
        public Repository.Page<V_C_CarInfo> GetNoCarPage(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            var dic = new Dictionary<string, string>(where);
            // A caller's status selects one invalid kind; without it every non-zero status is
            // included.
            if (!dic.ContainsKey("status"))
            {
                dic["invalidStatus"] = "1";
            }
            return base.Page(pageIndex, pageSize, dic, orderBy);
        }

        /// <summary>
        /// name 姓名、电话或车牌；createTime 录入、updateTime 转出自该日起；carShangYeXianDate 商业险至该日到期
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "name":
                    sql.Append("and (driverName like @0 or tel like @0 or plateNo like @0)", "%" + value + "%");
                    return true;
                case "createTime":
                case "updateTime":
                    // Only these two keys reach the bracketed column name; the date is cut to
                    // midnight so the whole first day counts.
                    sql.Append("and [" + key + "]>=@0", DateTime.Parse(value).Date);
                    return true;
                case "carShangYeXianDate":
                    // Adding one day with a strict less-than keeps every time on the given day:
                    // day D at 15:00 becomes midnight of D+1, so policies expiring on or before D
                    // match.
                    sql.Append("and carShangYeXianDate<@0", DateTime.Parse(value).Date.AddDays(1));
                    return true;
                case "invalidStatus":
                    // No parameter is used; only the presence of the key matters, not its value.
                    sql.Append("and status<>0");
                    return true;
            }
            return false;
        }
    }
}
