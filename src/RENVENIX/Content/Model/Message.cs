using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 站内消息：后台群发的系统消息（userId 为空）和发给单个用户的消息
    /// </summary>
    public class Message
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        public int messageType { get; set; }
        /// <summary>
        /// 接收端
        /// </summary>
        public int getType { get; set; }
        /// <summary>
        /// 发送方式
        /// </summary>
        public int sendType { get; set; }
        public Guid? userId { get; set; }
        /// <summary>
        /// 单个用户的系统消息所在 App（OrderService.SendSysMsg 的 appType）：1 货主，2 司机，3 工人
        /// </summary>
        public int userType { get; set; }
        public string orderNo { get; set; }
        public int orderTypes { get; set; }
        /// <summary>
        /// 面向的车型编码、城市名（逗号分隔）
        /// </summary>
        public string carcodes { get; set; }
        public string citys { get; set; }
        public string link { get; set; }
        public int topMsg { get; set; }
        public DateTime createTime { get; set; }
    }
}
