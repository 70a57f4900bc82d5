/*
 * Serves the aircraft list page and its data endpoints. The two list actions load Aircraft rows
 * (all rows or favorites only) into memory and let DevExtreme's DataSourceLoader apply the grid's
 * paging, sorting and filtering. GetAircraftImage returns a thumbnail from inside the simulator's
 * Aircraft folder, and UpdateAircraft applies a JSON edit to one row. Failures are logged and
 * answered with status 500 or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using System.IO;
using static WeldeNex.Models.aviatorContext;
using DevExtreme.AspNet.Mvc;
using DevExtreme.AspNet.Data;
using Newtonsoft.Json;
using WeldeNex.Models;

namespace WeldeNex.Controllers
{
    public class AircraftController : BaseController
    {
        private object _lock = new object();

        public IActionResult Index()
        {
            ViewData["BackOnly"] = "YES";
            TempData["Title"] = "AIRCRAFT LIST";
            return View();
        }

        [HttpGet]
        public object GetAircraftList(DataSourceLoadOptions loadOptions)
        {
            try
            {
                // query db
                using (aviatorContext db = new aviatorContext())
                {
                    // The whole table is read first, and loadOptions is then applied to the
                    // in-memory list.
                    List<Aircraft> res = db.Aircraft.ToList();

                    return DataSourceLoader.Load(res, loadOptions);
                }
            }
            catch (Exception ex)
            {
                SkScLogger.LogException(ex, "AircraftController GetAircraftList", "ERROR");
            }
            return StatusCode(500);
        }
        [HttpGet]
        public object GetFavAircraftList(DataSourceLoadOptions loadOptions)
        {
            try
            {
                // query db
                using (aviatorContext db = new aviatorContext())
                {
                    // Favorite is stored as an integer, and only rows with the value 1 are
                    // returned.
                    List<Aircraft> res = db.Aircraft.Where(a => a.Favorite == 1).ToList();
                    return DataSourceLoader.Load(res, loadOptions);
                }
            }
            catch (Exception ex)
            {
                SkScLogger.LogException(ex, "AircraftController GetFavAircraftList", "ERROR");
            }
            return StatusCode(500);
        }
        [HttpGet]
        public FileResult GetAircraftImage(string id)
        {
            try
            {
                // Only thumbnails under the simulator's Aircraft folder are served.
                string aircraftFolder = Path.GetFullPath(Path.Combine(XPlaneFiles.xplane_path, "Aircraft")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // The full path must start with the folder path including its trailing separator,
                // so a sibling folder such as "AircraftOld" does not match.
                if (System.IO.File.Exists(id) && Path.GetFullPath(id).StartsWith(aircraftFolder, StringComparison.Ordinal))
                {
                    byte[] img = System.IO.File.ReadAllBytes(id);
                    return File(img, "image/png");
                }
                else
                {
                    // A missing file or a path outside the folder gives an empty PNG response
                    // rather than an error.
                    return File(new byte[] { }, "image/png");
                }
            }
            catch (Exception ex)
            {
                SkScLogger.LogException(ex, "AircraftController GetAircraftImage", "ERROR");
            }
            return null;
        }
        [HttpPut]
        public IActionResult UpdateAircraft(int key, string values)
        {
            try
            {
                using (aviatorContext db = new aviatorContext())
                {
                    // First throws when no row has this key; the catch logs it and the action
                    // returns null.
                    var dbaircraft = db.Aircraft.First(a => a.Id == key);
                    // Only the properties present in the JSON overwrite the tracked entity before
                    // SaveChanges stores them.
                    JsonConvert.PopulateObject(values, dbaircraft);
                    db.SaveChanges();
                }
                return Ok();
            }
            catch (Exception ex)
            {
                SkScLogger.LogException(ex, "AircraftController UpdateAircraft", "ERROR");
            }
            return null;
        }
    }
}
