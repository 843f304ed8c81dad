/*
 * Builds NPoco database objects over the MySQL connection string named RENVENIX. The factory is
 * configured once, when the class is first used; each read of CurrentDb runs the UsingDatabase
 * lambda again, giving a new Database with the delete-rewriting interceptor and the shared fluent
 * mappings.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Reflection;
using MySql.Data.MySqlClient;
using NPoco;
using NPoco.FluentMappings;

namespace RENVENIX.Repository
{
    /// <summary>
    /// 数据库访问入口：每次取用得到一个新的 NPoco 数据库对象（连接由连接池复用）
    /// </summary>
    public static class DbHelper
    {
        private static readonly DatabaseFactory factory = DatabaseFactory.Config(x =>
        {
            x.UsingDatabase(() =>
            {
                var db = new Database(ConfigurationManager.ConnectionStrings["RENVENIX"].ConnectionString, DatabaseType.MySQL, MySqlClientFactory.Instance);
                db.Interceptors.Add(new SqlServerDialect());
                return db;
            });
            x.WithFluentConfig(FluentMappingConfiguration.Scan(s =>
            {
                s.Assembly(typeof(DbHelper).Assembly);
                s.IncludeTypes(t => t.Namespace != null && t.Namespace.StartsWith("RENVENIX.Content.Model") && t.IsClass && !t.IsAbstract);
                s.TablesNamed(t => t.Name);
                // The key column takes the casing of the property KeyOf finds, or is literally id
                // when there is none.
                s.PrimaryKeysNamed(t => KeyOf(t)?.Name ?? "id");
                // Only int or long keys count as auto-incremented, so a Guid key is written as the
                // object holds it.
                s.PrimaryKeysAutoIncremented(t => KeyOf(t) != null && (KeyOf(t).PropertyType == typeof(int) || KeyOf(t).PropertyType == typeof(long)));
                // 只映射简单类型的属性，导航用的对象属性不是列
                s.Columns.IgnoreWhere(m => m is PropertyInfo p && !IsColumnType(p.PropertyType));
                // Properties marked ResultColumn are read from queries but left out of inserts and
                // updates.
                s.Columns.ResultWhere(m => m.GetCustomAttributes(typeof(ResultColumnAttribute), true).Length > 0);
            }));
        });

        public static Database CurrentDb
        {
            get { return factory.GetDatabase(); }
        }

        /// <summary>
        /// SQL Server 写法里 MariaDB 不认的：省略 from 的 delete
        /// </summary>
        private class SqlServerDialect : IExecutingInterceptor
        {
            public void OnExecutingCommand(IDatabase database, DbCommand cmd)
            {
                // Only a delete at the very start gains from: " DELETE [T] where id=@0" becomes
                // "delete from [T] where id=@0", while the lookahead leaves "delete from T" alone.
                cmd.CommandText = Regex.Replace(cmd.CommandText, @"^\s*delete\s+(?!from\b)", "delete from ", RegexOptions.IgnoreCase);
            }

            public void OnExecutedCommand(IDatabase database, DbCommand cmd)
            {
            }
        }

        /// <summary>
        /// 主键：名为 id 的属性（不分大小写）
        /// </summary>
        public static PropertyInfo KeyOf(Type t)
        {
            // Because of IgnoreCase, a class with two properties such as Id and ID makes
            // GetProperty throw AmbiguousMatchException.
            return t.GetProperty("id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        private static bool IsColumnType(Type t)
        {
            // Nullable wrappers are unwrapped, so int? and DateTime? count as columns while byte[]
            // and other classes do not.
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(TimeSpan);
        }
    }
}
