using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 发出的短信验证码（表 sms；后台编辑页“清除短信验证码”按电话删除）
    /// </summary>
    public class sms
    {
        public Guid id { get; set; }
        public string tel { get; set; }
        public string code { get; set; }
        public DateTime createTime { get; set; }
    }
}
