/*
 * Reads QuestionRecordLog rows by order number or by Guid key. It serves a filtered page through
 * the base Page, whose per-key filtering calls the Where override here first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sql = NPoco.Sql;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 订单问题记录
    /// </summary>
    public class QuestionRecordLogService : ServiceBase<QuestionRecordLog>
    {
        public QuestionRecordLog GetModelByNumber(string orderNo)
        {
            // Takes the first row for the order number with no ordering, so when several rows
            // exist, which one is returned is not fixed.
            return FirstOrDefault("select * from [QuestionRecordLog] where orderNo=@0", orderNo);
        }

        public QuestionRecordLog GetModelByNo(Guid id)
        {
            return GetModel(id);
        }

        /// <summary>
        /// key 查订单号，star、end 按登记时间，其余按列相等
        /// </summary>
        public Page<QuestionRecordLog> GetQuestionRecordLogList(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "key":
                    // The value is wrapped in %, so "123" matches any order number that contains
                    // 123.
                    sql.Append("and orderNo like @0", "%" + value + "%");
                    return true;
                case "star":
                    // Convert.ToDateTime throws on text that is not a date. The lower bound is
                    // inclusive and the upper bound exclusive.
                    sql.Append("and insertTime>=@0", Convert.ToDateTime(value));
                    return true;
                case "end":
                    sql.Append("and insertTime<@0", Convert.ToDateTime(value));
                    return true;
            }
            // Other keys return false and fall back to equality on a matching QuestionRecordLog
            // property.
            return false;
        }
    }
}
