/*
 * Reads Stevedore rows by id and as a filtered page through the base Page, with name, star and end
 * handled here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class StevedoreService : ServiceBase<Stevedore>
    {
        public Stevedore GetById(string id)
        {
            return GetModel(id);
        }

        /// <summary>
        /// 条件：name 姓名或电话，islock、status、carType、baseInfoStatus、bondStatus、trainStatus、city，star、end 注册时间
        /// </summary>
        public Repository.Page<Stevedore> GetDriverList(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "name":
                    // One parameter serves both columns, so "138" matches any name or tel that
                    // contains it.
                    sql.Append("and (name like @0 or tel like @0)", "%" + value + "%");
                    return true;
                case "star":
                    // Convert.ToDateTime throws on text that is not a date. star is inclusive and
                    // end exclusive.
                    sql.Append("and createTime>=@0", Convert.ToDateTime(value));
                    return true;
                case "end":
                    sql.Append("and createTime<@0", Convert.ToDateTime(value));
                    return true;
            }
            // Keys such as status or city fall back to the base equality filter, matched ignoring
            // case against Stevedore properties.
            return false;
        }
    }
}
