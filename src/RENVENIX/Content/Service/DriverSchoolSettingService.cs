/*
 * Inserts and deletes driver-school settings and adds a keyword filter on title for base paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverSchoolSettingService : ServiceBase<DriverSchoolSetting>
    {
        public object Add(DriverSchoolSetting model)
        {
            return Insert(model);
        }

        public int DeleteById(Guid id)
        {
            // Returns the number of rows removed, 0 when the id does not exist.
            return Execute("delete from [DriverSchoolSetting] where id=@0", id);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "keyword")
            {
                // The value is wrapped in % so it matches anywhere in the title.
                sql.Append("and title like @0", "%" + value + "%");
                return true;
            }
            return false;
        }
    }
}
