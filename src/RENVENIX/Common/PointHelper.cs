/*
 * Measures the distance between two points in one of two ways. It can ask the AMap driving
 * service, or compute the haversine formula locally. The two methods take latitude and longitude
 * in opposite orders.
 */
using System;
using AMap;

namespace RENVENIX.Common
{
    /// <summary>
    /// 订单里程的计算方式（AreaSettings.orderDistanceStrategy）
    /// </summary>
    public enum orderDistanceStrategy
    {
        GD_Driving = 0, BD_Trace = 1
    }

    /// <summary>
    /// 坐标距离
    /// </summary>
    public class PointHelper
    {
        /// <summary>
        /// 高德驾车距离（米），先经度后纬度
        /// </summary>
        public double GetDistanceByGaoDe(decimal lng1, decimal lat1, decimal lng2, decimal lat2, orderDistanceStrategy strategy)
        {
            // The strategy enum is passed to the service as its integer value.
            return new AMapClient().DrivingDistance((double)lng1, (double)lat1, (double)lng2, (double)lat2, (int)strategy);
        }

        /// <summary>
        /// 两点球面距离（公里），先纬度后经度
        /// </summary>
        public double GetDistance(decimal lat1, decimal lng1, decimal lat2, decimal lng2)
        {
            double rad = Math.PI / 180;
            double a = Math.Pow(Math.Sin((double)(lat2 - lat1) * rad / 2), 2) + Math.Cos((double)lat1 * rad) * Math.Cos((double)lat2 * rad) * Math.Pow(Math.Sin((double)(lng2 - lng1) * rad / 2), 2);
            // 6378.137 km is the WGS-84 equatorial radius, and rounding to three places keeps
            // whole metres. Two points one degree of latitude apart on the same meridian give
            // 111.319.
            return Math.Round(2 * 6378.137 * Math.Asin(Math.Sqrt(a)), 3);
        }
    }
}
