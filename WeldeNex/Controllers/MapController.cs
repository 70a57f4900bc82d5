/*
 * Serves map data as JSON for a map view. The bounding-box actions take a JSON box with _southWest
 * and _northEast lat/lng corners, query the matching rows, skip keys already recorded in the
 * caller's session sets, then add the returned keys to those sets. A later request for an
 * overlapping box therefore returns only rows not yet sent in that session, until Index calls
 * ClearMapCache. The other actions find a fix near a point, read an airport's stored boundary,
 * assemble full airport details and store a selected-map setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace WeldeNex.Controllers
{
    public class MapController : BaseController
    {
        /// <summary>
        /// Being static, this one lock serializes set updates across all controller instances and
        /// all sessions, so an update for one session also waits on updates for any other.
        /// </summary>
        private static object _lock = new object();

        public IActionResult Index()
        {
            var sessid = HttpContext.Session.GetString("Aviator_Session");
            var ses = SkSc_Sessions.GetSession(sessid);
            ses.ClearMapCache();

            return View();
        }

        public JsonResult GetAirports(string dato)
        {
            var sessid = HttpContext.Session.GetString("Aviator_Session");
            var ses = SkSc_Sessions.GetSession(sessid);
            // dato is expected to look like
            // {"_southWest":{"lat":40,"lng":-5},"_northEast":{"lat":42,"lng":-3}}. wlat/elat hold
            // the south and north latitudes and wlng/elng the west and east longitudes. That
            // example box matches latitudes 40..42 and longitudes -5..-3, with both ends included.
            // If wlng is greater than elng, no row can satisfy both longitude tests.
            dynamic obj = Newtonsoft.Json.JsonConvert.DeserializeObject(dato);
            double wlat = obj._southWest.lat;
            double elat = obj._northEast.lat;
            double wlng = obj._southWest.lng;
            double elng = obj._northEast.lng;

            using (var dbContext = new Models.aviatorContext())
            {
                // The session's set is read inside the query, so airports already sent are left
                // out. This query runs before the lock is taken.
                List<Models.Airports> result = dbContext.Airports.Where(a => !ses.mappedAirports.Contains(a.Icao) && a.Latitude >= wlat && a.Latitude <= elat && a.Longitude >= wlng && a.Longitude <= elng).ToList();

                // The lock is shared by every controller instance, so concurrent requests from the
                // same session add to its set one at a time.
                lock (_lock)
                {
                    foreach (Models.Airports apt in result)
                    {
                        // The check before Add keeps each code recorded only once, even if
                        // mappedAirports itself allows duplicates.
                        if (!ses.mappedAirports.Contains(apt.Icao))
                        {
                            ses.mappedAirports.Add(apt.Icao);
                        }
                    }
                }
                return Json(result);
            }
        }

        public JsonResult GetRunways(string dato)
        {
            var sessid = HttpContext.Session.GetString("Aviator_Session");
            var ses = SkSc_Sessions.GetSession(sessid);
            dynamic obj = Newtonsoft.Json.JsonConvert.DeserializeObject(dato);
            double wlat = obj._southWest.lat;
            double elat = obj._northEast.lat;
            double wlng = obj._southWest.lng;
            double elng = obj._northEast.lng;

            using (var dbContext = new Models.aviatorContext())
            {
                // Unlike the other bounding-box actions, this one runs its query inside the lock
                // as well as the set update.
                lock (_lock)
                {
                    // Only end A of a runway is tested against the box. Rows are excluded by their
                    // Airport, not by runway. Once any runway of an airport is returned, later
                    // requests skip every runway of that airport, even one whose end A lay outside
                    // the earlier box.
                    var result = dbContext.Runways.Where(a => !ses.mappedRunways.Contains(a.Airport)
                    && a.LatitudeA >= wlat 
                    && a.LatitudeA <= elat 
                    && a.LongitudeA >= wlng 
                    && a.LongitudeA <= elng).ToList();

                    foreach (Models.Runways apt in result.ToList())
                    {
                        if (!ses.mappedRunways.Contains(apt.Airport))
                        {
                            ses.mappedRunways.Add(apt.Airport);
                        }
                    }
                    return Json(result);
                }
            }

        }

        public JsonResult GetIls(string dato)
        {
            var sessid = HttpContext.Session.GetString("Aviator_Session");
            var ses = SkSc_Sessions.GetSession(sessid);
            dynamic obj = Newtonsoft.Json.JsonConvert.DeserializeObject(dato);
            double wlat = obj._southWest.lat;
            double elat = obj._northEast.lat;
            double wlng = obj._southWest.lng;
            double elng = obj._northEast.lng;

            using (var dbContext = new Models.aviatorContext())
            {
                // Takes rows with RowCode 4, the same code GetFullAirportData uses for its ils
                // list and per-runway flags. These rows are also keyed by Airport, so an airport's
                // rows are sent in one batch per session.
                List<Models.EarthNav> result = dbContext.EarthNav.Where(a => a.RowCode == 4 
                && !ses.mappedIls.Contains(a.Airport) 
                && a.Latitude >= wlat 
                && a.Latitude <= elat 
                && a.Longitude >= wlng 
                && a.Longitude <= elng).ToList();

                lock (_lock)
                {
                    foreach (Models.EarthNav nav in result)
                    {
                        if (!ses.mappedIls.Contains(nav.Airport))
                        {
                            ses.mappedIls.Add(nav.Airport);
                        }
                    }
                }
                return Json(result);
            }
        }

        public JsonResult GetVorDme(string dato)
        {
            var sessid = HttpContext.Session.GetString("Aviator_Session");
            var ses = SkSc_Sessions.GetSession(sessid);
            dynamic obj = Newtonsoft.Json.JsonConvert.DeserializeObject(dato);
            double wlat = obj._southWest.lat;
            double elat = obj._northEast.lat;
            double wlng = obj._southWest.lng;
            double elng = obj._northEast.lng;

            using (var dbContext = new Models.aviatorContext())
            {
                // Keyed by Name. Two navaids sharing a name can both come back in one request.
                // After that, either one is filtered out of every later request, wherever it lies.
                List<Models.EarthNav> result = dbContext.EarthNav.Where(a => a.RowCode == 3 
                && !ses.mappedVorDme.Contains(a.Name) 
                && a.Latitude >= wlat 
                && a.Latitude <= elat 
                && a.Longitude >= wlng 
                && a.Longitude <= elng).ToList();

                lock (_lock)
                {
                    foreach (Models.EarthNav nav in result)
                    {
                        if (!ses.mappedVorDme.Contains(nav.Name))
                        {
                            ses.mappedVorDme.Add(nav.Name);
                        }
                    }
                }
                return Json(result);
            }
        }

        public JsonResult GetFixes(string dato)
        {
            var sessid = HttpContext.Session.GetString("Aviator_Session");
            var ses = SkSc_Sessions.GetSession(sessid);
            dynamic obj = Newtonsoft.Json.JsonConvert.DeserializeObject(dato);
            double wlat = obj._southWest.lat;
            double elat = obj._northEast.lat;
            double wlng = obj._southWest.lng;
            double elng = obj._northEast.lng;
            
            using (var dbContext = new Models.aviatorContext())
            {
                // Keyed by Identifier, so a fix that shares an identifier with a fix already sent
                // is not returned again in this session.
                List<Models.EarthFix> result = dbContext.EarthFix.Where(a => !ses.mappedFixes.Contains(a.Identifier) && a.Latitude >= wlat && a.Latitude <= elat && a.Longitude >= wlng && a.Longitude <= elng).ToList();

                lock (_lock)
                {
                    foreach (Models.EarthFix fix in result)
                    {
                        if (!ses.mappedFixes.Contains(fix.Identifier))
                        {
                            ses.mappedFixes.Add(fix.Identifier);
                        }
                    }
                }

                return Json(result);
            }
        }

        public JsonResult GetFixByID(string dato)
        {
            // dato carries latitude, longitude and identifier. This action does not read or change
            // the session.
            dynamic obj = Newtonsoft.Json.JsonConvert.DeserializeObject(dato);
            using (var dbContext = new Models.aviatorContext())
            {
                // The distance is the sum of the latitude and longitude differences in degrees,
                // and it must be below 1. From (10.0, 20.0), a fix at (10.3, 20.5) scores 0.8 and
                // is kept. One at (10.6, 20.5) scores 1.1 and is dropped. Results come nearest
                // first.
                string sql = "SELECT *, (ABS({0} - latitude) + ABS({1} - longitude)) as distance  FROM earth_fix  where identifier = {2} and(ABS({0} - latitude) + ABS({1} - longitude)) < 1 ORDER BY ABS({0} - latitude) + ABS({1} - longitude) ASC";
                double latitude = (double)obj.latitude;
                double longitude = (double)obj.longitude;
                string identifier = (string)obj.identifier;
                // FromSqlRaw turns the {0}..{2} placeholders into database parameters filled from
                // the three arguments.
                List<Models.EarthFix> result = dbContext.EarthFix.FromSqlRaw(sql, latitude, longitude, identifier).ToList();
                return Json(result);
            }
        }

        public JsonResult GetBoundary(string Id)
        {
            var sessid = HttpContext.Session.GetString("Aviator_Session");
            var ses = SkSc_Sessions.GetSession(sessid);
            using (var dbContext = new Models.aviatorContext())
            {
                List<Tuple<double, double>> Boundary = new List<Tuple<double, double>>();

                // Unknown Id or a null Boundaries column leaves the empty list, so the client gets
                // [] rather than null.
                Models.Airports apt = dbContext.Airports.Where(a => a.Icao == Id).FirstOrDefault();

                if (apt != null && apt.Boundaries != null)
                {
                    // Boundaries holds JSON in the shape Newtonsoft reads into Tuple<double,
                    // double>, one item per boundary point.
                    Boundary = JsonConvert.DeserializeObject<List<Tuple<double, double>>>(apt.Boundaries);
                }
                
                
                return Json(Boundary);

            }
        }

        /// <summary>
        /// The returned object has airport, runways, ils and vordme properties. It is null when no
        /// airport has this code.
        /// </summary>
        public JsonResult GetFullAirportData(string id)
        {
            var sessid = HttpContext.Session.GetString("Aviator_Session");
            var ses = SkSc_Sessions.GetSession(sessid);
            using (var dbContext = new Models.aviatorContext())
            {
                Models.Airports apt = dbContext.Airports.Where(a => a.Icao == id).FirstOrDefault();
                if (apt != null)
                {
                    dynamic result = new System.Dynamic.ExpandoObject();
                    result.airport = apt;
                    result.runways = dbContext.Runways.Where(a => a.Airport == id).ToList();

                    result.ils = dbContext.EarthNav.Where(a => a.RowCode == 4 && a.Airport == id).ToList();

                    // Search Related navaids 
                    string sql = "SELECT *, (ABS({0} - latitude) + ABS({1} - longitude)) as distance  FROM earth_nav  where(rowCode = 3 or rowCode = 12 or rowCode = 13) and(ABS({0} - latitude) + ABS({1} - longitude)) < 1 ORDER BY ABS({0} - latitude) + ABS({1} - longitude) ASC";
                    // Nearby navaids use the same degree-sum distance as GetFixByID, measured from
                    // the airport's own coordinates. Rows must have rowCode 3, 12 or 13 and are
                    // ordered nearest first.
                    result.vordme = dbContext.EarthNav.FromSqlRaw(sql, apt.Latitude, apt.Longitude).ToList();

                    foreach (var item in result.runways)
                    {
                        // Convert.ChangeType returns the same object when it already has the
                        // target type, so the flags set below change the runways already placed in
                        // result.runways and appear in the JSON.
                        Models.Runways rwy = Convert.ChangeType(item, typeof(Models.Runways));
                        // Each runway costs two count queries, one per end. A flag is true when an
                        // ILS row for this airport names that runway end.
                        rwy.rwyA_hasILS = dbContext.EarthNav.Where(e => e.Airport == rwy.Airport && e.RowCode == 4 && e.Runway == rwy.RunwayA).Count() > 0;
                        rwy.rwyB_hasILS = dbContext.EarthNav.Where(e => e.Airport == rwy.Airport && e.RowCode == 4 && e.Runway == rwy.RunwayB).Count() > 0;
                    }

                    return Json(result);
                }
                else
                {
                    return Json(null);
                }

            }
        }

        [HttpGet]
        public JsonResult SetSelectedMap(int id = 0, string sufix = "")
        {
            // id and sufix default to 0 and an empty string when the query omits them. The
            // response echoes what GetSelectedMap reports for the same sufix after the set.
            SkScConfig.SetSelectedMap(id, sufix);
            return Json(SkScConfig.GetSelectedMap(sufix));
        }
    }
}
