/*
 * Reads workers' job-skill certification records: one by id, one worker's own list, and an admin
 * review list. The review list wraps a join with UserWorker in a subquery aliased t, so the shared
 * UserWhere.Common conditions can refer to t for name and phone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserWorkerJobCheckService : ServiceBase<UserWorkerJobCheck>
    {
        public UserWorkerJobCheck GetById(string id)
        {
            return FirstOrDefault("select * from [UserWorkerJobCheck] where id=@0", id);
        }

        /// <summary>
        /// 工人提交的工种技能认证
        /// </summary>
        public Repository.Page<UserWorkerJobCheck> GetWorkerJobCheckList(string userId, int page, int size)
        {
            // Math.Max clamps a page of 0 or below to the first page; records come newest first.
            return ToPage(Db.Page<UserWorkerJobCheck>(Math.Max(page, 1), size, "select * from [UserWorkerJobCheck] where userid=@0 order by createTime desc", userId));
        }

        /// <summary>
        /// 技能认证审核列表（带工人姓名、电话）：关键字、工种、状态、提交时间段
        /// </summary>
        public Repository.Page<UserWorkerJobCheck> GetPageWorkerList(int page, int size, Dictionary<string, string> where, string orderBy)
        {
            // The derived table t exposes the worker's name and tel beside the record's columns,
            // so the keyword search covers them.
            var sql = UserWhere.Build<UserWorkerJobCheck>("select * from (select j.*, w.name, w.tel from [UserWorkerJobCheck] j join [UserWorker] w on w.id=j.userid) t", where, (s, key, value) =>
            {
                // Keys other than worktype go to UserWhere.Common. When it returns false, Build
                // still adds an equality filter for keys that are UserWorkerJobCheck properties,
                // such as a status column.
                if (key != "worktype")
                {
                    return UserWhere.Common(s, "t", key, value);
                }
                s.Append("and t.workerTypeId=@0", value);
                return true;
            }, orderBy);
            return ToPage(Db.Page<UserWorkerJobCheck>(Math.Max(page, 1), size, sql));
        }
    }
}
