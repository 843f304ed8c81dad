/*
 * Writes and reads admin action logs keyed by content_key, the id of the object acted on. Add
 * stamps each entry with the current request's IP and the time, and returns the new id as an int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ManagerLogService : ServiceBase<ManagerLog>
    {
        /// <summary>
        /// 记一条管理日志，返回新日志的 id
        /// </summary>
        public int Add(int userId, string userName, string actionType, string remark, string contentKey, int category)
        {
            return Convert.ToInt32(Insert(new ManagerLog
            {
                user_id = userId,
                user_name = userName,
                action_type = actionType,
                remark = remark,
                content_key = contentKey,
                category = category,
                user_ip = RENVENIX.Common.DTRequest.GetIP(),
                add_time = DateTime.Now
            }));
        }

        /// <summary>
        /// 对某对象（content_key，如用户 id）的最后一次操作
        /// </summary>
        public ManagerLog GetLastModel(string contentKey)
        {
            // Sorting by id desc after add_time breaks ties between entries with the same time, so
            // the higher id wins.
            return FirstOrDefault("select * from [ManagerLog] where content_key=@0 order by add_time desc, id desc", contentKey);
        }

        /// <summary>
        /// 对某对象的操作记录
        /// </summary>
        public Repository.Page<ManagerLog> GetListById(int page, int size, string contentKey, string orderBy)
        {
            // orderBy is appended verbatim after the content_key filter, so it must be empty or
            // start with 'order by'. A page below 1 becomes 1.
            return ToPage(Db.Page<ManagerLog>(Math.Max(page, 1), size, "select * from [ManagerLog] where content_key=@0 " + orderBy, contentKey));
        }
    }
}
