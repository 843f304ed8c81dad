/*
 * Manages driver award settings per city (areaId) and car type (carTypeId): insert, a count to
 * detect an existing setting, lookup of the active one, and paging with key, car and city filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverAwardSetttingService : ServiceBase<DriverAwardSettting>
    {
        public object Add(DriverAwardSettting model)
        {
            return Insert(model);
        }

        /// <summary>
        /// 城市、车型已有的设置条数
        /// </summary>
        public int IsRepeat(int cityId, string carId)
        {
            // The int city id is sent as a string to compare with areaId. A count above 0 means
            // the pair already has a setting.
            return Db.ExecuteScalar<int>("select count(*) from [DriverAwardSettting] where areaId=@0 and carTypeId=@1", cityId.ToString(), carId);
        }

        /// <summary>
        /// 城市、车型启用中的奖励设置
        /// </summary>
        public DriverAwardSettting GetModelByAreaIdAndCarTypeId(string cityId, Guid carId)
        {
            // Only rows with status 1 qualify, and when several exist the newest by createTime
            // wins.
            return FirstOrDefault("select * from [DriverAwardSettting] where areaId=@0 and carTypeId=@1 and status=1 order by createTime desc limit 1", cityId, carId);
        }

        /// <summary>
        /// 条件：key 金额，car 车型，city 城市
        /// </summary>
        public Repository.Page<DriverAwardSettting> GetDriverAwardSettingList(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "key":
                    // key filters on an exact amount, and Convert.ToDecimal throws on non-numeric
                    // text.
                    sql.Append("and awardAmount=@0", Convert.ToDecimal(value));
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
