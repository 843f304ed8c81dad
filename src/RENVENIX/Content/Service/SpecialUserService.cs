/*
 * Manages SpecialUser list entries: lookup by user and list type, delete and lock by id, and page
 * filters on username and lock state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class SpecialUserService : ServiceBase<SpecialUser>
    {
        /// <summary>
        /// 用户在白名单（type 1）或黑名单（type 2）里的记录
        /// </summary>
        public SpecialUser GetByUserid(string userId, int type)
        {
            return FirstOrDefault("select * from [SpecialUser] where userId=@0 and type=@1", userId, type);
        }

        public bool Delete(string id)
        {
            // Delegates to the base Remove, which deletes by T's key column and reports whether a
            // row went.
            return Remove(id);
        }

        public int Lock(string id, bool isLock)
        {
            // Returns the number of rows changed, which is 0 when no row has that id.
            return Execute("update [SpecialUser] set isLock=@1 where id=@0", id, isLock);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "username":
                    sql.Append("and username like @0", "%" + value + "%");
                    return true;
                case "islock":
                    // Only "1" means locked; "0" or any other text filters for unlocked entries.
                    sql.Append("and isLock=@0", value == "1");
                    return true;
            }
            return false;
        }
    }
}
