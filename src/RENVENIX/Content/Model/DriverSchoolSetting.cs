/*
 * Holds one driver-school article, placed by type and location and ordered by sortId. It can hold
 * a link in content, rich content in contents, or both.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机学堂文章（type 类别 1..10，location 显示位置）
    /// </summary>
    public class DriverSchoolSetting
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public string picture { get; set; }
        public int type { get; set; }
        public int location { get; set; }
        public int sortId { get; set; }
        /// <summary>
        /// 链接
        /// </summary>
        public string content { get; set; }
        /// <summary>
        /// 图文内容
        /// </summary>
        public string contents { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? updateTime { get; set; }
    }
}
