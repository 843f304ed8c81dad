/*
 * Reads driver positions: one driver's point by userId, and lng/lat pairs for a map filtered by
 * car type and city.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverPointService : ServiceBase<DriverPoint>
    {
        public DriverPoint GetDriverPoint(string userId)
        {
            return FirstOrDefault("select * from [DriverPoint] where userId=@0", userId);
        }

        /// <summary>
        /// 司机位置分布：cartype 车型编码，city 城市名
        /// </summary>
        public List<VisualMapDriverPoint> GetTotalDriverPointList(Dictionary<string, string> where)
        {
            var sql = new Sql("select p.lng, p.lat from [DriverPoint] p join [UserBusiness] u on u.id=p.userId where 1=1");
            // Each filter is added only when its key is present. cartype is compared to the user's
            // carType, and city to the point's own city column.
            if (where.ContainsKey("cartype"))
            {
                sql.Append("and u.carType=@0", where["cartype"]);
            }
            if (where.ContainsKey("city"))
            {
                sql.Append("and p.city=@0", where["city"]);
            }
            return Db.Fetch<VisualMapDriverPoint>(sql);
        }
    }
}
