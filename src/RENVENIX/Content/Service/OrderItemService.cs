/*
 * Reads one order's items by orderNo in sortId order, optionally only stops (type 2). It also
 * counts start or end item coordinates as map points.
 */
using System.Collections.Generic;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderItemService : ServiceBase<OrderItem>
    {
        public List<OrderItem> GetListByOrderNo(string orderNo)
        {
            return Fetch("select * from OrderItem where orderNo=@0 order by sortId", orderNo);
        }

        public List<OrderItem> GetStopListByOrderNo(string orderNo)
        {
            return Fetch("select * from OrderItem where orderNo=@0 and type=2 order by sortId", orderNo);
        }

        /// <summary>
        /// 出发地（type 1）或目的地（type 3）的坐标与单数，可按车型编码 cartype、城市 city 过滤
        /// </summary>
        public List<VisualMapDriverPoint> GetStarOrEndAddressList(Dictionary<string, string> where)
        {
            // A missing 'type' key throws KeyNotFoundException. Rows with lat 0 are left out of
            // the points.
            var sql = new Sql("select i.lng, i.lat, count(*) as [count] from OrderItem i join [Order] o on o.orderNo=i.orderNo where i.type=@0 and i.lat<>0", where["type"].ToInt());
            // Only a cartype that converts to 0 or above adds the grType filter.
            if (where.ContainsKey("cartype") && where["cartype"].ToInt(-1) > -1)
            {
                sql.Append("and o.grType=@0", where["cartype"].ToInt());
            }
            if (where.ContainsKey("city") && !string.IsNullOrEmpty(where["city"]))
            {
                sql.Append("and o.areaName like @0", "%" + where["city"] + "%");
            }
            // Grouping on the exact lng/lat pair gives one point per distinct coordinate, with its
            // count of items.
            return Db.Fetch<VisualMapDriverPoint>(sql.Append("group by i.lng, i.lat"));
        }
    }
}
