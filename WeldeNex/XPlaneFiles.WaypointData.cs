/*
 * Attaches database detail to a dynamic waypoint as its metadata, choosing the lookup by the
 * waypoint's type. Type 1 is treated as an airport ICAO code: a match brings its runways, ILS
 * entries, nearby navaids and per-runway ILS flags, while no match falls back to the nearest
 * earth_nav entry with that identifier and adopts its row code and coordinates. Types 2, 3, 12 and
 * 13 take the nearest earth_nav entry with that identifier within a small radius, and any other
 * type clears the metadata. Errors are logged and swallowed.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using WeldeNex.Models;
using System;
using System.Globalization;
using System.Linq;

namespace WeldeNex
{
    public static partial class XPlaneFiles
    {
        public static void GetWaypointData(dynamic waypoint)
        {
            try
            {
                // The dynamic cast throws if type is missing or not numeric, which lands in the
                // catch below.
                switch ((int)waypoint.type)
                {
                    case 1:
                        using (var db = new aviatorContext())
                        {
                            // Copying the id into a typed anonymous object keeps the LINQ
                            // predicates free of dynamic operations, which expression trees cannot
                            // hold.
                            var apt = new { id = (string)waypoint.id };
                            dynamic data = new System.Dynamic.ExpandoObject();
                            Airports airport = db.Airports.Where(a => a.Icao == apt.id).FirstOrDefault();
                            if (airport != null)
                            {
                                data.airport = airport;
                                data.runways = db.Runways.Where(a => a.Airport == apt.id).ToArray();
                                // Row code 4 entries tied to this airport are its ILS records.
                                data.ils = db.EarthNav.Where(a => a.Airport == apt.id && a.RowCode == 4).ToArray();


                                // Lists row codes 3, 12 and 13 near the airport. Distance is the
                                // sum of the absolute latitude and longitude differences in
                                // degrees, and only points under 1 are kept, nearest first. For
                                // example, offsets of 0.3 and 0.5 give 0.8 and are kept, while 0.6
                                // and 0.5 give 1.1 and are dropped.
                                // The coordinates go in as parameters {0} and {1}, so no culture
                                // formats them into the text.
                                var query = "SELECT *, (ABS({0} - latitude) + ABS({1} - longitude)) as distance " +
                        " FROM earth_nav " +
                        " where(rowCode = 3 or rowCode = 12 or rowCode = 13)" +
                        " and(ABS({0} - latitude) + ABS({1} - longitude)) < 1" +
                        " ORDER BY ABS({0} - latitude) + ABS({1} - longitude) ASC";

                                // The existing comment's navaid list is parameterised with the
                                // airport's stored coordinates, not the waypoint's.
                                data.vordme = db.EarthNav.FromSqlRaw(query, airport.Latitude, airport.Longitude).ToList();

                                foreach (var r in data.runways)
                                {
                                    Runways rwy = Convert.ChangeType(r, typeof(Runways));
                                    // A runway end has an ILS when any row code 4 entry for the
                                    // same airport names that end.
                                    rwy.rwyA_hasILS = db.EarthNav.Where(e => e.Airport == rwy.Airport && e.RowCode == 4 && e.Runway == rwy.RunwayA).Count() > 0;
                                    rwy.rwyB_hasILS = db.EarthNav.Where(e => e.Airport == rwy.Airport && e.RowCode == 4 && e.Runway == rwy.RunwayB).Count() > 0;
                                }

                                waypoint.metadata = data;
                            }
                            else
                            {
                                // Nearest entry by squared degree distance with no cutoff. For
                                // example, a waypoint at 10, 20 with entries at 10.5, 20 (0.25)
                                // and 11, 21 (2) picks the first.
                                var q = "SELECT ((latitude - {0})*(latitude - {0})) + ((longitude - {1})*(longitude - {1})) as distance, * FROM earth_nav where identifier = {2} order by distance limit 1";
                                // Invariant culture makes string coordinates such as "10.5" parse
                                // with a dot whatever the server locale.
                                waypoint.metadata = db.EarthNav.FromSqlRaw(q, (double)Convert.ToDouble(waypoint.latitude, CultureInfo.InvariantCulture), (double)Convert.ToDouble(waypoint.longitude, CultureInfo.InvariantCulture), (string)Convert.ToString(waypoint.id, CultureInfo.InvariantCulture)).FirstOrDefault();
                                if (waypoint.metadata != null)
                                {
                                    // The waypoint takes the found row code as its type and the
                                    // stored coordinates as its position.
                                    waypoint.type = (int)waypoint.metadata.RowCode;
                                    waypoint.latitude = (double)waypoint.metadata.Latitude;
                                    waypoint.longitude = (double)waypoint.metadata.Longitude;
                                }
                            }
                        }
                        break;
                    case 2:
                    case 3:
                    case 12:
                    case 13:
                        using (var db = new aviatorContext())
                        {
                            // Ubicamos el VOR o DME mas cercano a la posicion de la waypoint y le agregamos toda la info para el plan de vuelo
                            var q = "SELECT ((latitude - {0})*(latitude - {0})) + ((longitude - {1})*(longitude - {1})) as distance, * FROM earth_nav where identifier = {2} and distance < 0.1 order by distance limit 1";
                            // Keeps only entries whose squared distance is under 0.1. Offsets of
                            // 0.2 and 0.2 give 0.08 and match, while 0.3 and 0.2 give 0.13 and
                            // yield null.
                            waypoint.metadata = db.EarthNav.FromSqlRaw(q, (double)Convert.ToDouble(waypoint.latitude, CultureInfo.InvariantCulture), (double)Convert.ToDouble(waypoint.longitude, CultureInfo.InvariantCulture), (string)Convert.ToString(waypoint.id, CultureInfo.InvariantCulture)).FirstOrDefault();
                        }
                        break;
                    default:
                        // Unrecognised types carry no metadata.
                        waypoint.metadata = null;
                        break;
                }
                return;
            }
            catch (Exception ex) { SkScLogger.LogException(ex, "XPlaneFiles GetWaypointData", "ERROR"); }
            // After a logged exception, fields already assigned to the waypoint stay as they were
            // set.
            return;
        }
    }
}
