/*
 * Gives every activity child service the same list, page, add and delete operations. Each one
 * filters on the single parent column name that its subclass passes in.
 */
using System;
using System.Collections.Generic;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 活动下属行（奖项、规则、记录）的服务基类：按所属活动 id 取列表、分页、新增
    /// </summary>
    public class ActivityItemService<T> : ServiceBase<T> where T : class, new()
    {
        /// <summary>
        /// Column holding the parent activity id. It is placed in the SQL text inside brackets, so
        /// it must be a real column of T's table.
        /// </summary>
        private readonly string parentKey;

        /// <summary>
        /// The constructor is protected, so only a subclass that names its parent column can create
        /// one.
        /// </summary>
        protected ActivityItemService(string parentKey)
        {
            this.parentKey = parentKey;
        }

        /// <summary>
        /// 所属活动的全部行
        /// </summary>
        public List<T> GetListById(Guid parentId)
        {
            return Fetch("select * from " + TableName + " where [" + parentKey + "]=@0", parentId);
        }

        public Repository.Page<T> Page(int pageIndex, int pageSize, Guid parentId, string orderBy)
        {
            // The parent filter is passed as a one-entry where dictionary keyed by the column
            // name.
            return Page(pageIndex, pageSize, new Dictionary<string, string> { { parentKey, parentId.ToString() } }, orderBy);
        }

        public void Add(T model)
        {
            Insert(model);
        }

        /// <summary>
        /// 删除所属活动的全部行
        /// </summary>
        public int DeleteByParentId(Guid parentId)
        {
            // Deletes every row for the parent in one statement; a parent with no rows deletes
            // nothing.
            return Execute("delete from " + TableName + " where [" + parentKey + "]=@0", parentId);
        }
    }
}
