using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// App 登录令牌：type 为登录身份（1 货主 2 司机 3 工人……）
    /// </summary>
    public class LoginToken
    {
        public Guid id { get; set; }
        public string userId { get; set; }
        public int type { get; set; }
        public string token { get; set; }
        public DateTime createTime { get; set; }
    }
}
