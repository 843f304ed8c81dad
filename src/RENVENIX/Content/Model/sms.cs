/*
 * One text message sent to a phone number, with the code it carried and its full content.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 发给用户的短信记录（验证码等）；司机、工人、货主、合伙人详情页的“清除短信记录”按电话删除
    /// </summary>
    public class sms
    {
        public Guid id { get; set; }
        public string tel { get; set; }
        public string code { get; set; }
        public string content { get; set; }
        public DateTime createTime { get; set; }
    }
}
