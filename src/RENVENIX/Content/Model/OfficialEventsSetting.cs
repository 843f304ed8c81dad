/*
 * An official event entry: a title, two links, the areas it covers, a picture, placement, type,
 * sort order, order types and a shelf status.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 官方活动
    /// </summary>
    public class OfficialEventsSetting
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public string link { get; set; }
        public string link2 { get; set; }
        /// <summary>
        /// areas is a single string, and this class sets no format for it.
        /// </summary>
        public string areas { get; set; }
        public string picture { get; set; }
        public int location { get; set; }
        public int type { get; set; }
        public int sorted { get; set; }
        /// <summary>
        /// ordertypes is one int, so it holds a single code.
        /// </summary>
        public int ordertypes { get; set; }
        /// <summary>
        /// 1 上架，2 下架
        /// </summary>
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
