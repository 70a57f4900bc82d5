using System;

namespace WeldeNex
{
    public static class GeoUtils
    {
        const double EarthRadiusKm = 6371.0;

        static double Radians(double degrees) => degrees * Math.PI / 180.0;
        static double Degrees(double radians) => radians * 180.0 / Math.PI;

        /// <summary>Great-circle distance; unit 'K' kilometres, 'N' nautical miles, anything else statute miles.</summary>
        public static double distance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            double dLat = Radians(lat2 - lat1);
            double dLon = Radians(lon2 - lon1);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(Radians(lat1)) * Math.Cos(Radians(lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double km = 2 * EarthRadiusKm * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return unit == 'K' ? km : unit == 'N' ? km / 1.852 : km / 1.609344;
        }

        /// <summary>The point half way along the great circle between two points.</summary>
        public static void midPoint(double lat1, double lon1, double lat2, double lon2, out double lat, out double lon)
        {
            double dLon = Radians(lon2 - lon1);
            double phi1 = Radians(lat1), phi2 = Radians(lat2), lambda1 = Radians(lon1);
            double bx = Math.Cos(phi2) * Math.Cos(dLon);
            double by = Math.Cos(phi2) * Math.Sin(dLon);
            lat = Degrees(Math.Atan2(Math.Sin(phi1) + Math.Sin(phi2), Math.Sqrt((Math.Cos(phi1) + bx) * (Math.Cos(phi1) + bx) + by * by)));
            lon = Degrees(lambda1 + Math.Atan2(by, Math.Cos(phi1) + bx));
        }
    }
}
