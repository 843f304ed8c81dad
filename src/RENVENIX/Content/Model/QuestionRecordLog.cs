/*
 * Stores one reported problem against an order number, with a category Guid, free-text content and
 * a string status.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单问题记录
    /// </summary>
    public class QuestionRecordLog
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public Guid category { get; set; }
        /// <summary>
        /// "0" 待处理，"1" 已解决
        /// </summary>
        public string status { get; set; }
        public string content { get; set; }
        public DateTime insertTime { get; set; }
        /// <summary>
        /// Nullable, so a record can exist with no update time, while insertTime cannot be null.
        /// </summary>
        public DateTime? updateTime { get; set; }
    }
}
