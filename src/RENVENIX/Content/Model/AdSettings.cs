/*
 * Holds one splash-screen ad: its picture, target cities and client, what tapping it opens, an
 * effective date range, how long it shows and whether it is live.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 开屏广告
    /// </summary>
    public class AdSettings
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public string areas { get; set; }
        public string picture { get; set; }
        public int location { get; set; }
        /// <summary>
        /// 跳转方式：1 图文内容，2 链接
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 图文内容或链接
        /// </summary>
        public string content { get; set; }
        public int adType { get; set; }
        public string adCal { get; set; }
        /// <summary>
        /// Both effective bounds are non-nullable, so every splash ad carries a full date range.
        /// </summary>
        public DateTime effective_start { get; set; }
        public DateTime effective_end { get; set; }
        /// <summary>
        /// 展示秒数
        /// </summary>
        public int second { get; set; }
        /// <summary>
        /// 1 启用，2 下架
        /// </summary>
        public int status { get; set; }
        public DateTime createTime { get; set; }
        /// <summary>
        /// Nullable, so an ad that was never edited has no update time, while createTime is always
        /// set.
        /// </summary>
        public DateTime? updateTime { get; set; }
    }
}
