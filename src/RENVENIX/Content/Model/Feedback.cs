using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 意见反馈
    /// </summary>
    public class Feedback
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        /// <summary>
        /// 1 货主，2 司机，3 工人
        /// </summary>
        public int userType { get; set; }
        public string userName { get; set; }
        public string userTel { get; set; }
        public string content { get; set; }
        /// <summary>
        /// 图片，逗号分隔
        /// </summary>
        public string contentPicture { get; set; }
        /// <summary>
        /// 1 已处理
        /// </summary>
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
