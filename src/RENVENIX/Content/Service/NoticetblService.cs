/*
 * Deletes notices by a clause the caller supplies, and filters lists by a substring of the title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class NoticetblService : ServiceBase<Noticetbl>
    {
        /// <summary>
        /// 按条件删除，where 以 "where" 开头
        /// </summary>
        public int Delete(string where, params object[] args)
        {
            // The clause and args go straight into the statement, so an empty where deletes every
            // notice.
            return Execute("delete from [Noticetbl] " + where, args);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "title")
            {
                sql.Append("and title like @0", "%" + value + "%");
                return true;
            }
            // Any key other than title is reported as unhandled.
            return false;
        }
    }
}
