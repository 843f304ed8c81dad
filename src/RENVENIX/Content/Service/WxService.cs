/*
 * Reads the official-account messages newest first, one page at a time, through NPoco's Db.Page.
 */
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class WxService : ServiceBase<WxMessage>
    {
        /// <summary>
        /// 公众号收到的消息，最新在前
        /// </summary>
        public List<WxMessage> GetWxMessageList(int pageIndex, int pageSize, out int total)
        {
            var page = Db.Page<WxMessage>(pageIndex, pageSize, "select * from WxMessage order by CreateTime desc");
            // NPoco counts in a long, narrowed to int here.
            total = (int)page.TotalItems;
            return page.Items;
        }
    }
}
