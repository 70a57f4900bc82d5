/*
 * Serves data to a web front end over HTTP: the airport table from the database, enabled entries
 * from JSON data files kept beside the log file (views, maps, weather presets), music stations
 * from a pipe-separated text file, the current plane's views from the simulator interface, route
 * waypoints from an FMS file, and a terrain elevation profile ahead of the aircraft. Grid-facing
 * endpoints pass their lists through DataSourceLoader.Load so the client's paging, sorting and
 * filtering options apply. Data files are read again on every request, and errors are logged and
 * answered with null JSON, null or a 500. Other endpoints forward changes to XPInterface and
 * SkScConfig, and GetRouteWaypoints clears and refills the shared SkScConfig.waypoints list.
 */
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WeldeNex.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using XPlaneConnector;

namespace WeldeNex.Controllers
{
    public class DataController : BaseController
    {

        [HttpGet]
        public object GetAirportList(DataSourceLoadOptions loadOptions)
        {
            try
            {
                // A fresh context is created per request and disposed when the block ends.
                using (var db = new aviatorContext())
                {
                    // ToList loads the whole Airports table, so Load filters and pages the list in
                    // memory rather than in the database.
                    var airportList = db.Airports.ToList();
                    return DataSourceLoader.Load(airportList, loadOptions);
                }

            }
            catch (Exception e)
            {
                SkScLogger.LogException(e, "DataController GetAirportList", "ERROR");
            }
            // Reached only when loading threw, because the success path returns inside the try.
            return StatusCode(500);
        }

        [HttpGet]
        public JsonResult XPViews()
        {
            SkScLogger.Log("XPViews initialization", "INFO");
            // Every data file is looked up in the same folder as the log file.
            var folder = Path.GetDirectoryName(SkScLogger.log_path);
            var XPViewsData = Path.Combine(folder, "xpviews.data");
            if (System.IO.File.Exists(XPViewsData))
            {
                var trimmedJson = string.Empty;
                try
                {
                    SkScLogger.Log("XPViews data loaded from: " + XPViewsData, "INFO");

                    // Only whole lines whose first non-blank characters are -- or // are dropped;
                    // text after JSON on the same line is kept, and the remaining lines are joined
                    // with no separator before parsing.
                    var xpviewsDataLines = System.IO.File.ReadAllLines(XPViewsData);

                    // remove comments 
                    trimmedJson = string.Join("",
                                xpviewsDataLines.Where(l => !((l.TrimStart().StartsWith(@"--")) || (l.TrimStart().StartsWith(@"//")))).ToArray());


                    // With no target type, the parsed value is a JSON token, so the cast below
                    // works when the file holds a top-level array.
                    dynamic xpviewsDataList = JsonConvert.DeserializeObject(trimmedJson);


                    // Only entries whose enabled property is true are returned; the Where filter
                    // runs lazily, when the result is serialized.
                    return Json(((IEnumerable)xpviewsDataList).Cast<dynamic>().Where(p => (bool)p.enabled));
                }
                catch (Exception e)
                {
                    SkScLogger.LogException(e, "DataController XPViews", "ERROR");
                }
            }
            else
            {
                SkScLogger.Log("XPViews data file NOT FOUND: " + XPViewsData, "INFO");
            }
            // Clients get null JSON both when the file is missing and when reading or parsing
            // fails.
            return Json(null);
        }

        [HttpGet]
        public object Music(DataSourceLoadOptions loadOptions)
        {
            SkScLogger.Log("Music stations initialization", "INFO");
            var folder = Path.GetDirectoryName(SkScLogger.log_path);
            var MusicData = Path.Combine(folder, "music.data");
            if (System.IO.File.Exists(MusicData))
            {
                var trimmedJson = string.Empty;
                try
                {
                    SkScLogger.Log("Music stations data loaded from: " + MusicData, "INFO");

                    var musicDataStations = System.IO.File.ReadAllLines(MusicData);

                    var stations = new List<dynamic>();

                    // Counts only lines that became stations, giving each station a zero-based
                    // index in file order.
                    int stationIndex = 0;
                    // Stations listed before any --Genre= line fall into this default category.
                    var genre = "Misc";
                    foreach (var station in musicDataStations)
                    {
                        try
                        {
                            // For example, --Genre=Jazz splits into --Genre and Jazz, so Jazz
                            // becomes the category for the stations that follow. Text after a
                            // second = is dropped.
                            if (!string.IsNullOrEmpty(station.Trim()) && (station.Trim().StartsWith("--Genre=")))
                            {
                                var tmpData = station.Split("=", StringSplitOptions.RemoveEmptyEntries);
                                genre = tmpData[1];
                            }

                            // Genre lines also start with --, so they are never parsed as stations
                            // here.
                            if (!string.IsNullOrEmpty(station.Trim()) && (!station.Trim().StartsWith("--")))
                            {
                                // A station line has the form Name|url. A line with no | throws at
                                // tmpData[1]; the inner catch logs it and skips it without
                                // advancing stationIndex.
                                var tmpData = station.Split("|", StringSplitOptions.RemoveEmptyEntries);

                                dynamic s = new ExpandoObject();
                                s.Name = tmpData[0];
                                s.url = tmpData[1];
                                s.index = stationIndex;
                                s.Category = genre;
                                stations.Add(s);
                                stationIndex++;
                            }
                        }
                        catch (Exception loopEx)
                        {
                            SkScLogger.Log("DataController Music station data error: " + station, "INFO");
                            SkScLogger.LogException(loopEx, "DataController Music", "ERROR");
                        }

                    }


                    // The plain list goes through Load, so the client's grid options apply to the
                    // parsed stations.
                    return DataSourceLoader.Load(stations, loadOptions);
                }
                catch (Exception e)
                {
                    SkScLogger.LogException(e, "DataController Music", "ERROR");
                }
            }
            else
            {
                SkScLogger.Log("Music stations data file NOT FOUND: " + MusicData, "INFO");
            }
            // A missing file or a failure outside the per-line handling yields null JSON.
            return Json(null);


        }
        [HttpGet]
        public JsonResult Maps()
        {
            SkScLogger.Log("Maps initialization", "INFO");
            var folder = Path.GetDirectoryName(SkScLogger.log_path);
            // Same comment stripping and enabled filtering as XPViews, applied to maps.data.
            var MapsData = Path.Combine(folder, "maps.data");
            if (System.IO.File.Exists(MapsData))
            {
                var trimmedJson = string.Empty;
                try
                {
                    SkScLogger.Log("Maps data loaded from: " + MapsData, "INFO");

                    var mapsDataLines = System.IO.File.ReadAllLines(MapsData);

                    // remove comments 
                    trimmedJson = string.Join("",
                                mapsDataLines.Where(l => !((l.TrimStart().StartsWith(@"--")) || (l.TrimStart().StartsWith(@"//")))).ToArray());
                    dynamic mapsDataList = JsonConvert.DeserializeObject(trimmedJson);


                    return Json(((IEnumerable)mapsDataList).Cast<dynamic>().Where(p => (bool)p.enabled));
                }
                catch (Exception e)
                {
                    SkScLogger.LogException(e, "DataController Maps data", "ERROR");
                }
            }
            else
            {
                SkScLogger.Log("Maps data file NOT FOUND: " + MapsData, "INFO");
            }
            return Json(null);
        }
        //  -- WeatherPresets
        [HttpGet]
        public JsonResult WeatherPresets()
        {
            SkScLogger.Log("WeatherPresets initialization", "INFO");
            var folder = Path.GetDirectoryName(SkScLogger.log_path);
            // Same comment stripping and enabled filtering as XPViews, applied to weather.data.
            var PresetsData = Path.Combine(folder, "weather.data");
            if (System.IO.File.Exists(PresetsData))
            {
                var trimmedJson = string.Empty;
                try
                {
                    SkScLogger.Log("WeatherPresets data loaded from: " + PresetsData, "INFO");

                    var weatherDataLines = System.IO.File.ReadAllLines(PresetsData);

                    // remove comments 
                    trimmedJson = string.Join("",
                                weatherDataLines.Where(l => !((l.TrimStart().StartsWith(@"--")) || (l.TrimStart().StartsWith(@"//")))).ToArray());


                    dynamic weatherPresetDataList = JsonConvert.DeserializeObject(trimmedJson);


                    return Json(((IEnumerable)weatherPresetDataList).Cast<dynamic>().Where(p => (bool)p.enabled));
                }
                catch (Exception e)
                {
                    SkScLogger.LogException(e, "DataController WeatherPresets", "ERROR");
                }
            }
            else
            {
                SkScLogger.Log("WeatherPresets data file NOT FOUND: " + PresetsData, "INFO");
            }
            return Json(null);
        }
        //--------- PlaneViews


        [HttpGet]
        public JsonResult PlaneViews()
        {

            // The view list comes from the simulator interface; a null result is passed on as null
            // JSON.
            dynamic XPViewsList = XPInterface.GetThisPlaneViews();

            if (XPViewsList != null)
            {

                // Names are lowercased before comparison, so pilot, copilot and cockpit views are
                // left out whatever their case.
                dynamic filtered = ((IEnumerable)XPViewsList).Cast<dynamic>()
                    .Where(p => (((string)p.name).ToLower() != "pilot")
                                && (((string)p.name).ToLower() != "copilot")
                                && (((string)p.name).ToLower() != "cockpit"));

                return Json(filtered);
            }
            else
            {
                return Json(null);
            }

        }

        [HttpGet]
        public JsonResult PlaneAddView(string id, bool deleteView = false)
        {
            // Routing leaves an encoded slash of the name as %2F.
            XPInterface.ThisPlaneViewsAdd(id?.Replace("%2F", "/"), deleteView);
            // Returns true no matter what the interface call did.
            return Json(true);
        }


        [HttpPost]
        [HttpDelete]
        [HttpGet]
        public void PlaneDeleteView(string id = null)
        {
            // Form posts carry the view name in the form field key, while GET requests use the
            // route id. The true flag gives the same delete mode that PlaneAddView passes as
            // deleteView.
            string key = Request.HasFormContentType ? (string)Request.Form["key"] : id;
            XPInterface.ThisPlaneViewsAdd(key, true);
        }


        [HttpGet]
        public JsonResult WeatherPreset(string id, bool deletePreset = false)
        {
            // Works like PlaneAddView, but the id is passed on without decoding %2F.
            XPInterface.WeatherPresets(id, deletePreset);
            return Json(true);
        }




        [HttpGet]
        public object ActiveMaps(DataSourceLoadOptions loadOptions)
        {
            // Exposes the shared active map list through Load, so grid options apply.
            return DataSourceLoader.Load(SkScConfig.activeMaps, loadOptions);
        }

        string MakeValidFileName(string name)
        {
            string invalidChars = System.Text.RegularExpressions.Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));
            // The first alternative matches a trailing run of dots together with any invalid
            // characters just before it, and the second matches any run of invalid characters.
            // Each match becomes a single underscore; on Windows, a:b?.. becomes a_b_.
            string invalidRegStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

            return System.Text.RegularExpressions.Regex.Replace(name, invalidRegStr, "_");
        }

        [HttpGet]
        public object GetRouteWaypoints(DataSourceLoadOptions loadOptions)
        {
            try
            {
                // The route file is route/route.fms under the folder that holds the database file.
                string routePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(aviatorContext.database_path), "route", "route.fms");


                if (System.IO.File.Exists(routePath))
                {
                    dynamic data = XPlaneFiles.FMSLoad(routePath);

                    // The shared list is cleared and refilled, so other users of
                    // SkScConfig.waypoints see the latest route. Ids are one-based in file order.
                    SkScConfig.waypoints.Clear();
                    int id = 0;
                    foreach (var w in data.waypoints)
                    {
                        id += 1;
                        SkScConfig.waypoints.Add(new RouteWaypoint { id = id,
                            type = (int)w.type,
                            identifier = w.id,
                            via = w.via,
                            altitude = w.altitude,
                            latitude = w.latitude,
                            longitude = w.longitude,
                            metadata = w.metadata,
                        });
                    }
                    // Returns the shared list itself and does not apply loadOptions.
                    return SkScConfig.waypoints;

                }
            }
            catch (Exception e)
            {
                SkScLogger.LogException(e, "DataController GetRouteWaypoints", "ERROR");
            }
            // Null when the route file does not exist or loading failed.
            return null;

        }

        [HttpGet]
        public JsonResult SaveDataStatus(string id = null)
        {
            SkScLogger.Log("Saving plane settings", "INFO");
            XPInterface.SaveDataStatus();
            return Json(true);
        }

        private object _lock = new object();

        [HttpGet]
        public JsonResult GetElevationData(int id = 0, int t_distance = 50, float t_resolution = 0.2f)
        {
            float latitude = 0.0f;
            float longitude = 0.0f;
            float track = 0.0f;


            // The cast truncates: the defaults 50 / 0.2 give 250 points, while a resolution of 0.3
            // gives 166.67, truncated to 166.
            int totalpoints = (int)(t_distance / t_resolution);
            float[] data = new float[totalpoints];





            // Each position value is read only when the simulator has supplied it; missing values
            // stay 0.
            if (XPInterface.data.ContainsKey("sim/flightmodel/position/latitude"))
            {
                latitude = XPInterface.data["sim/flightmodel/position/latitude"].Value;
            }
            if (XPInterface.data.ContainsKey("sim/flightmodel/position/longitude"))
            {
                longitude = XPInterface.data["sim/flightmodel/position/longitude"].Value;
            }
            if (XPInterface.data.ContainsKey("sim/flightmodel/position/true_psi"))
            {
                track = XPInterface.data["sim/flightmodel/position/true_psi"].Value;
            }

            //dir     true heading, Aircraft position/heading in °from N

            float travel_distance = 0.0f;

            // Point 0 is the ground under the aircraft. The factor 3.28084 converts metres to
            // feet.
            data[0] = (float)(NetGlobe.NetGlobeRepository.get_elevation(latitude, longitude) * 3.28084);

            // Point i lies i × t_resolution from the aircraft along its true heading; with the
            // defaults that is 0.2, 0.4, … up to 49.8 distance units.
            for (int i = 1; i < totalpoints; i++)
            {
                travel_distance = travel_distance + t_resolution;

                // The start point is always the aircraft position, not the previous sample: only
                // the distance grows, and the bearing stays fixed.
                NetGlobe.NetGlobeRepository.GeoLocation prev = new NetGlobe.NetGlobeRepository.GeoLocation
                {
                    Latitude = latitude,
                    Longitude = longitude,
                };

                // The heading is held in degrees and converted to radians for the distance
                // calculation.
                NetGlobe.NetGlobeRepository.GeoLocation next = NetGlobe.NetGlobeRepository.FindPointAtDistanceFrom(prev, NetGlobe.NetGlobeRepository.DegreesToRadians(track), travel_distance);

                data[i] = (float)(NetGlobe.NetGlobeRepository.get_elevation((float)next.Latitude, (float)next.Longitude) * 3.28084);
            }

            return Json(data);
        }
        [HttpGet]
        [HttpPost]
        public JsonResult SetSettingInt(int id, string group, string setting)
        {
            // The integer value arrives as id and is stored under the given group and setting.
            SkScConfig.setSettingInt(group, setting, id);

            return Json(true);
        }

        [HttpGet]
        [HttpPost]
        public JsonResult SetSetting(string id, string group, string setting)
        {
            // Same as SetSettingInt, but the value is stored as a string.
            SkScConfig.setSetting(group, setting, id);

            return Json(true);
        }


    }
}
