/*
 * Loads hiring orders by number and searches them with paged filters. Search passes the filter
 * dictionary to the base paging, and the Where override supplies the conditions for tel, the time
 * keys and discountId.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class EmployOrderService : ServiceBase<EmployOrder>
    {
        public EmployOrder GetByNo(string orderNo)
        {
            return FirstOrDefault("select * from EmployOrder where orderNo=@0", orderNo);
        }

        /// <summary>
        /// 招工单查询：status、employType 相等，tel 发布人手机，timeOutDate 已过截止时间，star/end 发布时间
        /// </summary>
        public Repository.Page<EmployOrder> Search(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// tel matches any part of shipperTel. timeOutDate keeps orders whose endTime is before the
        /// given time. star is inclusive and end exclusive on createTime. DateTime.Parse throws on
        /// a null or unparseable value.
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "tel":
                    sql.Append("and shipperTel like @0", "%" + value + "%");
                    return true;
                case "timeOutDate":
                    sql.Append("and endTime<@0", DateTime.Parse(value));
                    return true;
                case "star":
                    sql.Append("and createTime>=@0", DateTime.Parse(value));
                    return true;
                case "end":
                    sql.Append("and createTime<@0", DateTime.Parse(value));
                    return true;
                case "discountId":
                    // discountId is accepted but adds no condition, so it narrows nothing.
                    return true;
            }
            return false;
        }
    }
}
