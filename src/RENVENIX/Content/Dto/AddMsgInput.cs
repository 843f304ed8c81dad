/*
 * Carries one site message for one user: a title, a body, and the three enum kinds. The kinds say
 * what the message is, who receives it and how it is sent, alongside an optional related order
 * number and order type.
 */
using System;

namespace RENVENIX.Content.Dto
{
    /// <summary>
    /// 发给单个用户的站内消息；三个类型取 DTEnum 的 MessageType、MsgGetType、MsgSendType，存其数值
    /// </summary>
    public class AddMsgInput
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public RENVENIX.Common.DTEnum.MessageType MessageType { get; set; }
        public Guid UserId { get; set; }
        public RENVENIX.Common.DTEnum.MsgGetType MsgGetType { get; set; }
        public RENVENIX.Common.DTEnum.MsgSendType SendType { get; set; }
        /// <summary>
        /// 关联订单号（不关联时填 "1"）
        /// </summary>
        public string OrderNo { get; set; }
        public int OrderTypes { get; set; }
    }
}
