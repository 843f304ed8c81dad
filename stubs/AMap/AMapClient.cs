// Stand-in for the AMap (GaoDe) driving distance web service (not reachable here): it answers the
// great-circle distance between the two points, in metres, whatever the strategy asked for.
using System;

namespace AMap
{
    public class AMapClient
    {
        public double DrivingDistance(double originLng, double originLat, double destLng, double destLat, int strategy)
        {
            double rad = Math.PI / 180;
            double a = Math.Pow(Math.Sin((destLat - originLat) * rad / 2), 2) + Math.Cos(originLat * rad) * Math.Cos(destLat * rad) * Math.Pow(Math.Sin((destLng - originLng) * rad / 2), 2);
            return Math.Round(2 * 6378137 * Math.Asin(Math.Sqrt(a)));
        }
    }
}
