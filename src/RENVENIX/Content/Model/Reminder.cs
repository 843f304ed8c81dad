/*
 * Holds one reminder notice for one city, with target client types, an order type, an active time
 * window and a flag for standing reminders.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 提醒通知：同一内容按城市各存一行（area 为城市编码）
    /// </summary>
    public class Reminder
    {
        public Guid id { get; set; }
        public string content { get; set; }
        public string area { get; set; }
        /// <summary>
        /// 接收端，逗号结尾的列表，如 "1,3,"
        /// </summary>
        public string reciveType { get; set; }
        public int orderTypes { get; set; }
        /// <summary>
        /// 常驻提醒
        /// </summary>
        public bool isThoughtout { get; set; }
        /// <summary>
        /// startTime and endTime are both non-nullable, so every row carries a full window.
        /// </summary>
        public DateTime startTime { get; set; }
        public DateTime endTime { get; set; }
        public DateTime createTime { get; set; }
    }
}
