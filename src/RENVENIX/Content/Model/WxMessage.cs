/*
 * One message a user sent to the official account, with any reply. CreateDate holds the day as
 * text next to the full CreateTime.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 公众号收到的用户消息
    /// </summary>
    public class WxMessage
    {
        public int Id { get; set; }
        public string FromUserName { get; set; }
        public string Message { get; set; }
        public string Reply { get; set; }
        /// <summary>
        /// yyyy-MM-dd
        /// </summary>
        public string CreateDate { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
