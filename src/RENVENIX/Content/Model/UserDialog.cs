/*
 * Holds one user message: the sender's phone, a title and content, a handled flag with the result
 * text, and the creation time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用户留言
    /// </summary>
    public class UserDialog
    {
        /// <summary>
        /// Int key, with PascalCase names unlike most records here.
        /// </summary>
        public int Id { get; set; }
        public string UserMobile { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public bool IsHandle { get; set; }
        public string HandleResult { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
