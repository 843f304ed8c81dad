/*
 * Manages Reminder rows that share identical content. It lists such a group, deletes a whole group
 * by its content or by any member's id, and adds rows with fresh ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 提醒通知：同一内容按城市各存一行
    /// </summary>
    public class ReminderService : ServiceBase<Reminder>
    {
        public List<Reminder> GetListByContent(string content)
        {
            return Fetch("select * from [Reminder] where content=@0", content);
        }

        /// <summary>
        /// 删除同一内容的全部行；key 是内容，或其中一行的 id
        /// </summary>
        public int DeleteByContent(string key)
        {
            // @0 is tested both as content and as an id. Passing a row's id deletes every row that
            // shares its content, and the result is the number of rows deleted.
            return Execute("delete from [Reminder] where content=@0 or content=(select c from (select content c from [Reminder] where id=@0) t)", key);
        }

        /// <summary>
        /// 每次都新建一行（调用方会复用同一对象）
        /// </summary>
        public object Add(Reminder item)
        {
            item.id = Guid.NewGuid();
            return Insert(item);
        }
    }
}
