/*
 * Queries and updates feedback records on customer-centre questions: counts per question and
 * status, marking one record handled, and paging. Paging replaces an empty userId filter and adds
 * star/end date filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 用户对常见问题的反馈记录
    /// </summary>
    public class CustomerCenterQuestionRecordService : ServiceBase<CustomerCenterQuestionRecord>
    {
        /// <summary>
        /// 某问题下某处理状态（0 待处理，1 已处理）的反馈数
        /// </summary>
        public int GetCountByQuestionId(Guid questionId, int status)
        {
            return Db.ExecuteScalar<int>("select count(*) from [CustomerCenterQuestionRecord] where customerCenterQuestionId=@0 and status=@1", questionId, status);
        }

        /// <summary>
        /// 记下处理人、处理时间和处理结果，标为已处理
        /// </summary>
        public int UpdateOperateUser(Guid id, string operateUser, DateTime operateTime, string reason)
        {
            // Sets status to 1 together with the handler fields. Returns the affected row count,
            // which is 0 when no row has that id.
            return Execute("update [CustomerCenterQuestionRecord] set operateUser=@1, operateTime=@2, reason=@3, status=1 where id=@0", id, operateUser, operateTime, reason);
        }

        /// <summary>
        /// userId 给了却为空（按昵称没找到用户）时，没有反馈相符
        /// </summary>
        public override Repository.Page<CustomerCenterQuestionRecord> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy = null)
        {
            // A copy of the dictionary gets Guid.Empty's string in place of the empty userId, so
            // the caller's dictionary stays unchanged before base.Page applies the filters.
            if (where != null && where.ContainsKey("userId") && string.IsNullOrEmpty(where["userId"]))
            {
                where = new Dictionary<string, string>(where) { ["userId"] = Guid.Empty.ToString() };
            }
            return base.Page(pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// star、end 按反馈时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "star":
                    // Convert.ToDateTime throws on text it cannot parse. star is inclusive and end
                    // exclusive, so an end at midnight of a day leaves that day out.
                    sql.Append("and createTime>=@0", Convert.ToDateTime(value));
                    return true;
                case "end":
                    sql.Append("and createTime<@0", Convert.ToDateTime(value));
                    return true;
            }
            return false;
        }
    }
}
