/*
 * Holds one scheduled system message: the content, receiver and send type codes, target city name
 * and car code, the send time, an int status and a remark.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 定时发送的系统消息（status 0 待发送）
    /// </summary>
    public class TimingMessage
    {
        public Guid id { get; set; }
        public string content { get; set; }
        public int getType { get; set; }
        public int sendType { get; set; }
        public string areaName { get; set; }
        public string carCode { get; set; }
        public DateTime sendTime { get; set; }
        public int status { get; set; }
        public string remorks { get; set; }
        public DateTime insertTime { get; set; }
    }
}
