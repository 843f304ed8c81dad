/*
 * Deletes, locks or unlocks endorsers, and supplies the search conditions used when paging them.
 */
using System;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class EndorserService : ServiceBase<Endorser>
    {
        public bool Delete(string id)
        {
            // Delegates to the base Remove with the id as given.
            return Remove(id);
        }

        /// <summary>
        /// 禁用或启用代言人
        /// </summary>
        public void Lock(string id, bool isLock)
        {
            // Returns nothing, so an unknown id goes unnoticed here. isLock true disables the
            // endorser and false enables it.
            Execute("update Endorser set isLock=@1 where id=@0", id, isLock);
        }

        /// <summary>
        /// keywords 姓名、电话或专属码；isendorser 职业；star/end 注册时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // keywords matches any part of name, tel or uniqcode through one shared parameter.
            // isendorser compares professionId exactly. star is inclusive and end exclusive on
            // createTime. Other keys return false and append nothing.
            switch (key)
            {
                case "keywords":
                    sql.Append("and (name like @0 or tel like @0 or uniqcode like @0)", "%" + value + "%");
                    return true;
                case "isendorser":
                    sql.Append("and professionId=@0", value);
                    return true;
                case "star":
                    sql.Append("and createTime>=@0", DateTime.Parse(value));
                    return true;
                case "end":
                    sql.Append("and createTime<@0", DateTime.Parse(value));
                    return true;
            }
            return false;
        }
    }
}
