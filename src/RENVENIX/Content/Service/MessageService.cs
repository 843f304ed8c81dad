/*
 * Stores in-site messages for a single user and lists one user's messages of a given type, newest
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class MessageService : ServiceBase<Message>
    {
        /// <summary>
        /// 给一个用户发站内消息（存入 Message），link 为消息链接
        /// </summary>
        public object AddMsg(AddMsgInput input, string link = "")
        {
            // MessageType, MsgGetType and SendType are converted with Convert.ToInt32 before they
            // are stored. createTime is set here, not by the caller.
            return Insert(new Message
            {
                title = input.Title,
                content = input.Content,
                messageType = Convert.ToInt32(input.MessageType),
                getType = Convert.ToInt32(input.MsgGetType),
                sendType = Convert.ToInt32(input.SendType),
                userId = input.UserId,
                orderNo = input.OrderNo,
                orderTypes = input.OrderTypes,
                link = link,
                createTime = DateTime.Now
            });
        }

        /// <summary>
        /// 用户收到的某类消息，新的在前
        /// </summary>
        public List<Message> getMessagebyType(string messageType, string userId)
        {
            // messageType arrives as a string and is compared with the column that AddMsg fills
            // with an integer.
            return Fetch("select * from [Message] where messageType=@0 and userId=@1 order by createTime desc", messageType, userId);
        }
    }
}
