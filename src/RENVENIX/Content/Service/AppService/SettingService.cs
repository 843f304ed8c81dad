/*
 * Reads and writes the key/value Setting table as a dictionary, saving each pair by trying an
 * update first and inserting only when no row was updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 静态服务入口
    /// </summary>
    public static partial class AppService
    {
        public static class SettingService
        {
            public static Dictionary<string, string> GetValues()
            {
                // ToDictionary throws if two rows share an id, so the ids in Setting must be
                // unique.
                return DbHelper.CurrentDb.Fetch<Setting>("select * from [Setting]").ToDictionary(s => s.id, s => s.value);
            }

            public static void SaveValues(Dictionary<string, string> values)
            {
                var db = DbHelper.CurrentDb;
                foreach (var kv in values)
                {
                    // A null value is stored as an empty string in both the update and the insert
                    // branch.
                    if (db.Execute("update [Setting] set value=@1 where id=@0", kv.Key, kv.Value ?? "") == 0)
                    {
                        db.Insert(new Setting { id = kv.Key, value = kv.Value ?? "" });
                    }
                }
            }
        }
    }
}
