/*
 * Manages invite reward settings per city and car type: insert, a duplicate count, and key, car
 * and city filters for the base paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverInviteSettingService : ServiceBase<DriverInviteSetting>
    {
        public object Add(DriverInviteSetting model)
        {
            return Insert(model);
        }

        /// <summary>
        /// 城市、车型已有的设置条数
        /// </summary>
        public int IsRepeat(int cityId, string carId)
        {
            // The city id is sent as a string to compare with areaId. A count above 0 means the
            // pair already has a setting.
            return Db.ExecuteScalar<int>("select count(*) from [DriverInviteSetting] where areaId=@0 and carTypeId=@1", cityId.ToString(), carId);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "key":
                    // key matches amount exactly and throws if the text is not a decimal.
                    sql.Append("and amount=@0", Convert.ToDecimal(value));
                    return true;
                case "car":
                    sql.Append("and carTypeId=@0", value);
                    return true;
                case "city":
                    sql.Append("and areaId=@0", value);
                    return true;
            }
            return false;
        }
    }
}
