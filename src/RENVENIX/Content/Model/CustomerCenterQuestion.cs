/*
 * Holds one help-center question with its answer. reciveType is a string, so its 1, 2 and 3 codes
 * are compared as text, not as numbers.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 客服中心常见问题与答案
    /// </summary>
    public class CustomerCenterQuestion
    {
        public Guid id { get; set; }
        /// <summary>
        /// 接收端：1 司机，2 货主，3 工人
        /// </summary>
        public string reciveType { get; set; }
        public int questionType { get; set; }
        public string describe { get; set; }
        public string answer { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? updateTime { get; set; }
    }
}
