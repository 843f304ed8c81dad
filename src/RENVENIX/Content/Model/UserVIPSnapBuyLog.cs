using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// VIP 购买记录
    /// </summary>
    public class UserVIPSnapBuyLog
    {
        public Guid id { get; set; }
        public string userId { get; set; }
        public decimal amount { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
