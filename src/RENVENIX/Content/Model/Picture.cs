/*
 * A stored image record: its path, the file's MD5 and the creation time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 图片
    /// </summary>
    public class Picture
    {
        public Guid id { get; set; }
        public string path { get; set; }
        /// <summary>
        /// fileMd5 is a plain string, so its format is whatever the writer stored.
        /// </summary>
        public string fileMd5 { get; set; }
        public DateTime createTime { get; set; }
    }
}
