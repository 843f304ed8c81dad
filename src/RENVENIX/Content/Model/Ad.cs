/*
 * Holds one ad slot's display data and targeting, with a sort number, a client, a business type
 * and a status.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 广告位
    /// </summary>
    public class Ad
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public int sortId { get; set; }
        public string link { get; set; }
        /// <summary>
        /// 投放城市名，逗号分隔
        /// </summary>
        public string areas { get; set; }
        public string picture { get; set; }
        /// <summary>
        /// 客户端
        /// </summary>
        public int location { get; set; }
        /// <summary>
        /// 业务类型
        /// </summary>
        public int ordertypes { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
