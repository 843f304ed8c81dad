/*
 * Generic data access for a model T stored in a table named after the type: id lookups, raw SQL
 * helpers, insert, update, upsert by key, delete by key and a filtered page query. Subclasses add
 * their own filters by overriding Where and NullFilters, which Page consults for each key before
 * falling back to its default equality test. Every call goes through Db, which returns
 * DbHelper.CurrentDb.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using NPoco;
using RENVENIX.Repository;


namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 服务基类：按模型 T 对同名表的通用读写
    /// </summary>
    public class ServiceBase<T> where T : class, new()
    {
        protected static string TableName
        {
            // Only the class name is used, so V_SFWithdraw maps to [V_SFWithdraw].
            get { return "[" + typeof(T).Name + "]"; }
        }

        protected Database Db
        {
            get { return DbHelper.CurrentDb; }
        }

        public virtual T GetModel(Guid id)
        {
            return Db.SingleOrDefaultById<T>(id);
        }

        public virtual T GetModel(string id)
        {
            return Db.SingleOrDefaultById<T>(id);
        }

        public virtual T GetModel(int id)
        {
            return Db.SingleOrDefaultById<T>(id);
        }

        public virtual IEnumerable<T> GetList()
        {
            return Db.Fetch<T>("select * from " + TableName);
        }

        public virtual T FirstOrDefault(string sql, params object[] args)
        {
            return Db.FirstOrDefault<T>(sql, args);
        }

        public virtual List<T> Fetch(string sql, params object[] args)
        {
            return Db.Fetch<T>(sql, args);
        }

        public virtual int Execute(string sql, params object[] args)
        {
            return Db.Execute(sql, args);
        }

        /// <summary>
        /// 查询结果装入 DataTable（统计、导出用）
        /// </summary>
        public DataTable FetchTable(string sql, params object[] args)
        {
            using (var db = Db)
            {
                // The reader is fully loaded into the table before the command and the database
                // are disposed, so the returned table is still usable afterwards.
                db.OpenSharedConnection();
                using (var cmd = db.CreateCommand(db.Connection, CommandType.Text, sql, args))
                using (var reader = cmd.ExecuteReader())
                {
                    var table = new DataTable();
                    table.Load(reader);
                    return table;
                }
            }
        }

        /// <summary>
        /// 保存：主键已有记录则更新，否则新增（Guid 主键为空时先生成）；按对象自己的模型类型存
        /// </summary>
        public virtual object Save(object model)
        {
            var db = Db;
            PropertyInfo key = DbHelper.KeyOf(model.GetType());
            // Comparing with Guid.Empty gives an unsaved Guid-keyed object an id; other key types
            // are left unchanged.
            if (key != null && key.PropertyType == typeof(Guid) && (Guid)key.GetValue(model) == Guid.Empty)
            {
                key.SetValue(model, Guid.NewGuid());
            }
            // Update tells whether the row exists (IsNew would look in a table named after the parameter type, object)
            if (key != null && db.Update(model) > 0)
            {
                return key.GetValue(model);
            }
            return db.Insert(model);
        }

        public virtual object Insert(T model)
        {
            // Unlike Save, the key comes from T rather than from the runtime type of the object.
            PropertyInfo key = DbHelper.KeyOf(typeof(T));
            if (key != null && key.PropertyType == typeof(Guid) && (Guid)key.GetValue(model) == Guid.Empty)
            {
                key.SetValue(model, Guid.NewGuid());
            }
            return Db.Insert(model);
        }

        public virtual int Update(T model)
        {
            return Db.Update(model);
        }

        public virtual bool Remove(string id)
        {
            // The key column name comes from T's key property, and true means at least one row was
            // deleted.
            return Db.Execute("delete from " + TableName + " where [" + DbHelper.KeyOf(typeof(T)).Name + "]=@0", id) > 0;
        }

        /// <summary>
        /// 分页查询：条件字典里与 T 的属性同名的键按相等过滤，其余键交给 Where 处理
        /// </summary>
        public virtual Repository.Page<T> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy = null)
        {
            var sql = new Sql("select * from " + TableName + " where 1=1");
            foreach (var kv in where ?? new Dictionary<string, string>())
            {
                // An empty string is always skipped; null is skipped unless NullFilters claims the
                // key.
                if (string.IsNullOrEmpty(kv.Value) && !(kv.Value == null && NullFilters(kv.Key)))
                {
                    continue;
                }
                // Where runs first, so a key it handles never also gets the equality test. Any
                // other key needs a public property of T, matched ignoring case, or it is dropped.
                if (!Where(sql, kv.Key, kv.Value) && typeof(T).GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null)
                {
                    sql.Append("and [" + kv.Key + "]=@0", kv.Value);
                }
            }
            sql.Append(orderBy ?? "");
            // A page index of 0 or below becomes 1.
            return ToPage(Db.Page<T>(Math.Max(pageIndex, 1), pageSize, sql));
        }

        /// <summary>
        /// 服务自己的查询条件；处理了返回 true
        /// </summary>
        protected virtual bool Where(Sql sql, string key, string value)
        {
            return false;
        }

        /// <summary>
        /// 给 null 时仍按相等过滤（不匹配任何行）的键；其余键的空值不过滤
        /// </summary>
        protected virtual bool NullFilters(string key)
        {
            return false;
        }

        public static Repository.Page<TItem> ToPage<TItem>(NPoco.Page<TItem> page)
        {
            // Copies each field of NPoco's page, casting TotalItems down to int.
            return new Repository.Page<TItem>
            {
                CurrentPage = page.CurrentPage,
                TotalPages = page.TotalPages,
                TotalItems = (int)page.TotalItems,
                ItemsPerPage = page.ItemsPerPage,
                Items = page.Items
            };
        }
    }
}
