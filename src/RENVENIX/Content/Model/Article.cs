using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 文章；城市计价规则文章的 key 为城市编码，location 为 "2"
    /// </summary>
    public class Article
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        /// <summary>
        /// 客户端：1 货主，2 司机，3 全部，4 工人
        /// </summary>
        public int category { get; set; }
        public string location { get; set; }
        public string key { get; set; }
        public DateTime createTime { get; set; }
    }
}
