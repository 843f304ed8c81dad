using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用户对常见问题的反馈记录
    /// </summary>
    public class CustomerCenterQuestionRecord
    {
        public Guid id { get; set; }
        public Guid customerCenterQuestionId { get; set; }
        public Guid userId { get; set; }
        /// <summary>
        /// 提问端：1 司机，2 货主，3 工人
        /// </summary>
        public string reciveType { get; set; }
        /// <summary>
        /// 已处理
        /// </summary>
        public bool status { get; set; }
        /// <summary>
        /// 处理结果
        /// </summary>
        public string reason { get; set; }
        public string operateUser { get; set; }
        public DateTime? operateTime { get; set; }
        public DateTime createTime { get; set; }
    }
}
