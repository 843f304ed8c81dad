/*
 * Returns track points recorded between two times, both bounds inclusive, in insertTime order.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderLocationService : ServiceBase<OrderLocation>
    {
        /// <summary>
        /// 时间段内的轨迹点（开始或结束为空时没有）
        /// </summary>
        public List<OrderLocation> GetLocationListByTime(string start, string end)
        {
            // If either bound is missing, the method returns an empty list instead of running an
            // open-ended query.
            if (string.IsNullOrEmpty(start) || string.IsNullOrEmpty(end))
            {
                return new List<OrderLocation>();
            }
            return Fetch("select * from OrderLocation where insertTime>=@0 and insertTime<=@1 order by insertTime", DateTime.Parse(start), DateTime.Parse(end));
        }
    }
}
