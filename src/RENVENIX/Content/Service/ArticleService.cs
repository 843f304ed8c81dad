/*
 * Reads and deletes article rows, and adds a title filter to the base service's search. A city's
 * pricing article is found by matching the key column against the city id as text, together with
 * location '2'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 文章
    /// </summary>
    public class ArticleService : ServiceBase<Article>
    {
        /// <summary>
        /// 城市（编码）的计价规则文章
        /// </summary>
        public Article GetModelByCity(long cityId)
        {
            // The long id is turned into its decimal text, so city 310100 is matched as the string
            // '310100'.
            return FirstOrDefault("select * from [Article] where [key]=@0 and location='2'", cityId.ToString());
        }

        public bool IsRepeatTitle(string title)
        {
            return Db.ExecuteScalar<int>("select count(*) from [Article] where title=@0", title) > 0;
        }

        /// <summary>
        /// 按条件删除，如 Delete("where id=@0", id)
        /// </summary>
        public int Delete(string where, params object[] args)
        {
            return Db.Delete<Article>(where, args);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            if (key != "title")
            {
                return false;
            }
            // The value is wrapped in % on both sides, so a search for 'fee' matches any title
            // that contains 'fee'.
            sql.Append("and title like @0", "%" + value + "%");
            return true;
        }
    }
}
