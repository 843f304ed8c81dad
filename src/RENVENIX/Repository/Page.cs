/*
 * Holds one page of query results with its paging figures; Items starts as an empty list, so an
 * unfilled page reads as empty.
 */
using System.Collections.Generic;

namespace RENVENIX.Repository
{
    /// <summary>
    /// 分页结果
    /// </summary>
    public class Page<T>
    {
        public long CurrentPage { get; set; }
        public long TotalPages { get; set; }
        public int TotalItems { get; set; }
        public long ItemsPerPage { get; set; }
        public List<T> Items { get; set; } = new List<T>();
    }
}
