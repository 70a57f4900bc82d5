/*
 * Reads terrain elevations from raw grid files that tile the globe, each wrapped in a NetGlobeArea
 * that maps a latitude/longitude to a cell in its memory-mapped file. NetGlobeRepository keeps a
 * static list of these areas, filled by init from sixteen fixed tiles or by addElevationArea. Its
 * lookups scan that list for an area whose bounds contain the point. That area turns the point
 * into a row-major cell index and reads one 16-bit sample at twice that index.
 * FindPointAtDistanceFrom and the degree/radian helpers are separate spherical geometry utilities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.MemoryMappedFiles;
using System.IO;

namespace NetGlobe
{

    /// <summary>
    /// One rectangular tile of a row-major grid of 16-bit elevation samples, with row 0 at max_lat
    /// and column 0 at min_lon.
    /// </summary>
    public class NetGlobeArea
    {
        public enum ElevationUnit { METER, FEET }
        public float min_lat;
        public float max_lat;
        public float min_lon;
        public float max_lon;
        public int number_of_rows;
        public int number_of_columns;
        /// <summary>
        /// grid_size_* are degrees per cell, and grid_step_* are their inverses, cells per degree,
        /// which scale degree offsets into row and column indices.
        /// </summary>
        public float grid_size_x;
        public float grid_size_y;
        public float grid_step_x;
        public float grid_step_y;
        public ElevationUnit elevation_unit;
        public string file_tile = "";

        /// <summary>
        /// A stored sample equal to this value is reported as 0, and points outside the tile come
        /// back as twice this value, -1000.
        /// </summary>
        public int missing_flag = -500;
        private MemoryMappedFile elevation_data;

        /// <summary>
        /// Derives cell sizes from the bounds and counts; for 90 degrees of longitude over 10800
        /// columns, grid_size_x is 1/120 degree and grid_step_x is 120.
        /// </summary>
        public NetGlobeArea(MemoryMappedFile buffer, int columns, int rows, float min_lat, float max_lat, float min_lon, float max_lon, string area_name)
        {
            elevation_data = buffer;
            this.min_lat = min_lat;
            this.max_lat = max_lat;
            this.min_lon = min_lon;
            this.max_lon = max_lon;
            number_of_rows = rows;
            number_of_columns = columns;
            grid_size_x = (this.max_lon - this.min_lon) / number_of_columns;
            grid_size_y = (this.max_lat - this.min_lat) / number_of_rows;
            file_tile = area_name;

            grid_step_x = 1 / grid_size_x;
            grid_step_y = 1 / grid_size_y;
        }

        public float get_elevation(float lat, float lon)
        {
            if (lat >= min_lat && lat <= max_lat && lon >= min_lon && lon <= max_lon)
            {                
                int offset = get_offset(lat, lon);
                // A fresh view over the whole file is opened and disposed on every call.
                using (MemoryMappedViewAccessor accessor = elevation_data.CreateViewAccessor())
                {
                    byte[] b = new byte[2];
                    // Each sample takes two bytes, so the byte position is twice the cell offset;
                    // BitConverter decodes them in the machine's byte order.
                    accessor.ReadArray(2 * offset, b, 0, b.Length);
                    Int16 temp = BitConverter.ToInt16(b, 0);
                    return temp == missing_flag ? 0 : temp;
                }
            }
            else
            {
                // Points outside the bounds return -1000 without touching the file.
                return missing_flag * 2;
            }
        }
        /// <summary>
        /// Returns the row-major cell index, or -1 when the point lies outside the tile.
        /// </summary>
        public int get_offset(float lat, float lon)
        {
            if (lat >= min_lat && lat <= max_lat && lon >= min_lon && lon <= max_lon)
            {
                // Rows count southward from max_lat and columns eastward from min_lon; at 120
                // cells per degree, lat 49.5 in a tile topped at 50 gives row 60, and lon -179 in
                // a tile starting at -180 gives column 120.
                int k = (int)((max_lat - lat) * grid_step_y);
                int p = (int)((lon - min_lon) * grid_step_x);
                // A point exactly on min_lat or max_lon would land one past the last row or
                // column, so it is clamped back inside.
                if (k >= number_of_rows) k = number_of_rows - 1;
                if (p >= number_of_columns) p = number_of_columns - 1;
                // Continuing the example with 10800 columns, row 60 and column 120 give offset
                // 648120, read at byte 1296240.
                int offset = k * number_of_columns + p;
                return offset;
            }
            else
                return -1;
        }
    }

    public static class NetGlobeRepository
    {
        public struct GeoLocation { public double Latitude { get; set; } public double Longitude { get; set; } }

        private static List<NetGlobeArea> elevation_areas = new List<NetGlobeArea>();
        
        private static string[] globe_file = {"a10g", "b10g", "c10g", "d10g", 
                                                "e10g", "f10g", "g10g", "h10g",
                                                "i10g", "j10g", "k10g", "l10g",
                                                "m10g", "n10g", "o10g", "p10g"};
        
        private static int[] globe_size = {103680000, 103680000, 103680000, 103680000, 
                                            129600000, 129600000, 129600000, 129600000,
                                            129600000, 129600000, 129600000, 129600000,
                                            103680000, 103680000, 103680000, 103680000};
        
        private static int[] globe_rows = {4800, 4800, 4800, 4800,
                                            6000, 6000, 6000, 6000,
                                            6000, 6000, 6000, 6000,
                                            4800, 4800, 4800, 4800};
        
        private static float[] min_lat = {50, 50, 50, 50,
                                          0, 0, 0, 0,
                                          -50, -50, -50, -50,
                                          -90, -90, -90, -90 };
        
        private static float[] max_lat = {90, 90, 90, 90,
                                          50, 50, 50, 50,
                                          0, 0, 0, 0,
                                          -50, -50, -50, -50};
        
        private static float[] min_lon = {-180, -90, 0, 90,
                                          -180, -90, 0, 90,
                                          -180, -90, 0, 90,
                                          -180, -90, 0, 90 };
        
        private static float[] max_lon = {-90, 0, 90, 180,
                                           -90, 0, 90, 180,
                                           -90, 0, 90, 180,
                                           -90, 0, 90, 180 };
        /// <summary>
        /// Every tile that init loads shares this column count, while the row count differs per
        /// latitude band.
        /// </summary>
        private static int globe_columns = 10800;

        /// <summary>
        /// Appended areas are searched after those already listed, so for get_elevation an earlier
        /// area covering the same point wins.
        /// </summary>
        public static void addElevationArea(NetGlobeArea area)
        {
            elevation_areas.Add(area);
        }

        /// <summary>
        /// Maps the sixteen tiles in array order, each index pairing a file name with its row count
        /// and bounds. If a file is missing, CreateFromFile throws, and the tiles mapped so far
        /// stay in the list. Calling init again appends a second set.
        /// </summary>
        public static void init(string globeFilesPath)
        {
            for (int i = 0; i < 16; ++i)
            {
                String globe_filename = Path.Combine(globeFilesPath, globe_file[i]);
                MemoryMappedFile elevationFile = MemoryMappedFile.CreateFromFile(globe_filename);
                elevation_areas.Add(new NetGlobeArea(elevationFile, globe_columns, globe_rows[i],
                    min_lat[i], max_lat[i], min_lon[i], max_lon[i], globe_file[i]));
            }
        }

        public static float get_elevation(float lat, float lon)
        {
            float elevation = 0.0f;

            foreach (NetGlobeArea area in elevation_areas)
            {
                if (lat >= area.min_lat && lat <= area.max_lat && lon >= area.min_lon && lon <= area.max_lon)
                {
                    // The first area whose bounds include the point answers, so on a shared edge
                    // such as latitude 50 the tile listed earlier supplies the value; if no area
                    // matches, the result is 0.
                    return elevation = area.get_elevation(lat, lon);
                }
            }
            
            return elevation;
        }

        /// <summary>
        /// Unlike get_elevation, this keeps scanning and returns the last matching area's name, or
        /// "none" when no area contains the point.
        /// </summary>
        public static string get_area_name(float lat, float lon)
        {
            string area_name = "none";

            foreach (NetGlobeArea area in elevation_areas)
            {
                if (lat >= area.min_lat && lat <= area.max_lat && lon >= area.min_lon && lon <= area.max_lon)
                {
                    area_name = area.file_tile;
                }
            }

            return area_name;
        }
        /// <summary>
        /// Also keeps the last match; -1 means no area contains the point.
        /// </summary>
        public static int get_offset(float lat, float lon)
        {
            int offset = -1;

            foreach (NetGlobeArea area in elevation_areas)
            {
                if (lat >= area.min_lat && lat <= area.max_lat && lon >= area.min_lon && lon <= area.max_lon)
                {
                    offset = area.get_offset(lat, lon);
                }
            }

            return offset;
        }        

        /// <returns>A new point created from the current point moved by a given distance and bearing.</returns>
        /// <param name="startPoint">Start point.</param>
        /// <param name="initialBearingRadians">Bearing in radians, clockwise from true north.</param>
        /// <param name="distanceKilometres">Distance in kilometres.</param>
        public static GeoLocation FindPointAtDistanceFrom(GeoLocation startPoint, double initialBearingRadians, double distanceKilometres)
        {
            // Uses the spherical great-circle destination formula with a mean earth radius, so
            // distRatio is the angular distance in radians. Heading east (bearing π/2) from 0,0
            // for about 111.2 km gives a distRatio of about 0.01745, an end latitude of 0 and an
            // end longitude of about 1 degree.
            const double radiusEarthKilometres = 6371.01;
            var distRatio = distanceKilometres / radiusEarthKilometres;
            var distRatioSine = Math.Sin(distRatio);
            var distRatioCosine = Math.Cos(distRatio);

            var startLatRad = DegreesToRadians(startPoint.Latitude);
            var startLonRad = DegreesToRadians(startPoint.Longitude);

            var startLatCos = Math.Cos(startLatRad);
            var startLatSin = Math.Sin(startLatRad);

            var endLatRads = Math.Asin((startLatSin * distRatioCosine) + (startLatCos * distRatioSine * Math.Cos(initialBearingRadians)));

            // Longitude is not wrapped, so a path crossing the antimeridian can yield a value
            // above 180 or below -180.
            var endLonRads = startLonRad
                + Math.Atan2(
                    Math.Sin(initialBearingRadians) * distRatioSine * startLatCos,
                    distRatioCosine - (startLatSin * Math.Sin(endLatRads)));

            return new GeoLocation()
            {
                Latitude = RadiansToDegrees(endLatRads),
                Longitude = RadiansToDegrees(endLonRads)
            };
        }
        public static double DegreesToRadians(double degrees)
        {
            const double degToRadFactor = Math.PI / 180;
            return degrees * degToRadFactor;
        }

        public static double RadiansToDegrees(double radians)
        {
            const double radToDegFactor = 180 / Math.PI;
            return radians * radToDegFactor;
        }

    }

}
