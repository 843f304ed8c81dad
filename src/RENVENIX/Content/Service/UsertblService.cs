/*
 * Reads recruitment-side users from Usertbl: lookups by id or phone, and paged lists split by
 * userType. Each list runs UserWhere.Build with this class's Where, which handles the job-type key
 * and then falls back to the shared user conditions, and then narrows by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UsertblService : ServiceBase<Usertbl>
    {
        public Usertbl GetById(string id)
        {
            return FirstOrDefault("select * from [Usertbl] where id=@0", id);
        }

        public Usertbl GetByTel(string tel)
        {
            return FirstOrDefault("select * from [Usertbl] where tel=@0", tel);
        }

        /// <summary>
        /// 招聘用户列表条件：UserWhere.Common 之外有求职工种
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // The job-type key is compared as given, with no number conversion.
            if (key == "worktype")
            {
                sql.Append("and workerTypeId=@0", value);
                return true;
            }
            return UserWhere.Common(sql, "[Usertbl]", key, value);
        }

        private Repository.Page<Usertbl> PageByType(int page, int size, Dictionary<string, string> where, string orderBy, int userType)
        {
            // The type condition comes after the built filters and before the ordering, because
            // appending a condition after ORDER BY would break the statement.
            var sql = UserWhere.Build<Usertbl>("select * from [Usertbl]", where, Where).Append("and userType=@0", userType).Append(orderBy);
            // Math.Max turns a page of 0 or below into the first page.
            return ToPage(Db.Page<Usertbl>(Math.Max(page, 1), size, sql));
        }

        /// <summary>
        /// 求职者
        /// </summary>
        public Repository.Page<Usertbl> GetJoberList(int page, int size, Dictionary<string, string> where, string orderBy)
        {
            return PageByType(page, size, where, orderBy, 2);
        }

        /// <summary>
        /// 招聘方
        /// </summary>
        public Repository.Page<Usertbl> GetWorkerList2(int page, int size, Dictionary<string, string> where, string orderBy)
        {
            return PageByType(page, size, where, orderBy, 1);
        }
    }
}
