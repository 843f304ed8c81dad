/*
 * Reads order dictionary entries: cancel reasons, duplicate checks by value, area and type, and
 * paged lists filtered by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderDictionaryService : ServiceBase<OrderDictionary>
    {
        /// <summary>
        /// 取消原因（type 1），按排序号
        /// </summary>
        public List<OrderDictionary> GetCancelList()
        {
            return Fetch("select * from OrderDictionary where type=1 order by sortId");
        }

        /// <summary>
        /// 同类型、同城市下说明是否已存在
        /// </summary>
        public bool IsRepeatTitle(string value, string areas, string type)
        {
            // coalesce and ?? treat null and empty areas alike, so an entry with no area repeats
            // only another entry with no area.
            return Db.ExecuteScalar<int>("select count(*) from OrderDictionary where value=@0 and coalesce(areas,'')=@1 and type=@2", value, areas ?? "", type.ToInt()) > 0;
        }

        /// <summary>
        /// 按类型（为空时全部）分页，按类型、排序号
        /// </summary>
        public Repository.Page<OrderDictionary> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy, string type)
        {
            where = new Dictionary<string, string>(where) { ["type"] = type };
            // The copy above replaces any 'type' in where with this argument and leaves the
            // caller's dictionary as it was. The default order groups rows by type, then by
            // sortId.
            return Page(pageIndex, pageSize, where, string.IsNullOrEmpty(orderBy) ? " order by type, sortId" : orderBy);
        }
    }
}
