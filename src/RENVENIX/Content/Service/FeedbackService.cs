/*
 * Marks feedback as handled and supplies the search conditions used when paging it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 意见反馈
    /// </summary>
    public class FeedbackService : ServiceBase<Feedback>
    {
        /// <summary>
        /// 标为已处理
        /// </summary>
        public int Edit(Guid id)
        {
            // Returns the number of rows updated, which is 0 for an unknown id.
            return Execute("update [Feedback] set status=1 where id=@0", id);
        }

        /// <summary>
        /// userName、userTel、content 模糊查找，star、end 按反馈时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // The three text keys double as column names and match any part of the value. star is
            // inclusive and end exclusive on createTime, and Convert.ToDateTime gives
            // DateTime.MinValue for null.
            switch (key)
            {
                case "userName":
                case "userTel":
                case "content":
                    sql.Append("and [" + key + "] like @0", "%" + value + "%");
                    return true;
                case "star":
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
