/*
 * A notice with a title, intro, type, receiving side, sort order and creation time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 公告（userType 接收端：2 司机 3 工人）
    /// </summary>
    public class Noticetbl
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public string intro { get; set; }
        public int type { get; set; }
        public int userType { get; set; }
        public int sortId { get; set; }
        public DateTime createTime { get; set; }
    }
}
