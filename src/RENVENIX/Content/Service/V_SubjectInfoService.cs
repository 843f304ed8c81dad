/*
 * Reads the subject view by id, as the first row or all rows, and pages it with content matched as
 * a substring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 考题视图
    /// </summary>
    public class V_SubjectInfoService : ServiceBase<V_SubjectInfo>
    {
        public V_SubjectInfo GetModelById(Guid id)
        {
            return FirstOrDefault("select * from [V_SubjectInfo] where id=@0", id);
        }

        public List<V_SubjectInfo> GetListById(Guid id)
        {
            // Returns every row sharing the id, where GetModelById returns only the first.
            return Fetch("select * from [V_SubjectInfo] where id=@0", id);
        }

        /// <summary>
        /// 一页考题，新的在前；content 模糊查找，其余按列相等
        /// </summary>
        public List<V_SubjectInfo> PageList(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // A null or empty orderBy falls back to newest first.
            return Page(pageIndex, pageSize, where, string.IsNullOrEmpty(orderBy) ? "order by createTime desc" : orderBy).Items;
        }

        /// <summary>
        /// 符合条件的考题数
        /// </summary>
        public int PageCount(Dictionary<string, string> where)
        {
            // Asks for a one-row page only to read its TotalItems, cast to int.
            return (int)Page(1, 1, where, "").TotalItems;
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            // Returning false leaves every key but content unhandled here.
            if (key != "content")
            {
                return false;
            }
            sql.Append("and content like @0", "%" + value + "%");
            return true;
        }
    }
}
