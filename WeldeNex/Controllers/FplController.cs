/*
 * Backs the route manager page with two kinds of work: grid reads and edits of the Fpl table, and
 * file moves between X-Plane's "Output/FMS plans" folder and a "route" folder beside the database
 * file. The active route is the file route/route.fms. ActivateFPL copies a stored plan into it,
 * GetFPLfromFMC fills it from a file the simulator writes on command, and ClearRoute deletes it.
 * Each action opens its own aviatorContext and disposes it before returning. IsInsideFolder checks
 * any path built from a stored filename before that file is copied or moved.
 */
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using WeldeNex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using XPlaneConnector;

namespace WeldeNex.Controllers
{
    public class FplController : BaseController
    {
        public IActionResult Index()
        {
            ViewData["BackOnly"] = "YES";
            TempData["Title"] = "ROUTE MANAGER";
            return View();
        }

        // FPL SECTION

        [HttpGet]
        public object GetFPLList(DataSourceLoadOptions loadOptions)
        {
            try
            {
                // The whole table is loaded, and DevExtreme then applies paging, sorting and
                // filtering in memory. Any failure is logged and answered with an error status.
                using (aviatorContext context = new aviatorContext())
                {
                    List<Fpl> list = context.Fpl.ToList();
                    return DataSourceLoader.Load(list, loadOptions);


                }

            }
            catch (Exception exc)
            {
                SkScLogger.LogException(exc, "FplController GetFPLList", "ERROR");
                return StatusCode(500);
            }
        }


        [HttpPut]
        public IActionResult UpdateFpl(int key, string values)
        {
            try
            {
                using (aviatorContext context = new aviatorContext())
                {
                    // First throws when no row has this key. The catch below logs the exception
                    // and returns null rather than Ok.
                    var item = context.Fpl.First(i => i.Id == key);

                    // values holds the JSON of the edited fields. PopulateObject sets only the
                    // properties present in it on the tracked entity, and SaveChanges then writes
                    // those changes.
                    JsonConvert.PopulateObject(values, item);
                    context.SaveChanges();
                }

            }
            catch (Exception exc)
            {
                SkScLogger.LogException(exc, "FplController UpdateFpl", "ERROR");
                return null;
            }
            return Ok();
        }

        [HttpDelete]
        public void DeleteFpl(int key)
        {
            // A deleted plan's file is moved into route/deleted rather than erased. The database
            // row is removed even when the file is missing or fails the folder check, and any
            // failure here propagates, since this action has no try block.
            using (aviatorContext context = new aviatorContext())
            {
                string fms_folder = System.IO.Path.Combine(XPlaneFiles.xplane_path, "Output", "FMS plans");
                string route_folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(aviatorContext.database_path), "route", "deleted");

                if (!System.IO.Directory.Exists(route_folder)) System.IO.Directory.CreateDirectory(route_folder);


                var item = context.Fpl.First(i => i.Id == key);
                string source = System.IO.Path.Combine(fms_folder, item.Filename);
                string dest = System.IO.Path.Combine(route_folder, item.Filename);

                // A stored filename such as "..\x.fms" or an absolute path would leave the folder
                // after Path.Combine, so both ends of the move must resolve inside their folders.
                // An existing file of the same name in the deleted folder is replaced.
                if (IsInsideFolder(fms_folder, source) && IsInsideFolder(route_folder, dest) && System.IO.File.Exists(source))
                {
                    if (System.IO.File.Exists(dest)) System.IO.File.Delete(dest);
                    System.IO.File.Move(source, dest);
                }

                context.Fpl.Remove(item);
                context.SaveChanges();
            }
        }


        [HttpGet]
        public JsonResult Scan4Fpl()
        {
            // Always answers true, whatever the import finds.
            XPlaneFiles.ImportFMSs();

            return Json(true);

        }

        /// <summary>
        /// Copies the chosen plan to route/route.fms beside the database. It returns true, even for
        /// an unknown id, and false when the copy fails.
        /// </summary>
        [HttpGet]
        public JsonResult ActivateFPL(int id, int mode = -1)
        {
            try
            {
                using (aviatorContext context = new aviatorContext())
                {
                    var item = context.Fpl.Where(r => r.Id == id).FirstOrDefault();
                    if (item != null)
                    {
                        string fms_folder = System.IO.Path.Combine(XPlaneFiles.xplane_path, "Output", "FMS plans");
                        string route_folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(aviatorContext.database_path), "route");
                        string route_file = System.IO.Path.Combine(route_folder, "route.fms");

                        string fms_filename = System.IO.Path.Combine(fms_folder, item.Filename);
                        // Path.Combine returns the second argument alone when it is rooted, so an
                        // absolute Filename would point anywhere without this check.
                        if (IsInsideFolder(fms_folder, fms_filename))
                        {
                            // The copy overwrites the active route, which stays as it is when
                            // the plan's file is missing.
                            System.IO.File.Copy(fms_filename, route_file, true);
                        }
                        else
                        {
                            SkScLogger.Log("FplController ActivateFPL : file outside FMS plans folder " + item.Filename, "INFO");
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                SkScLogger.LogException(exc, "FplController ActivateFPL", "ERROR");
                return Json(false);
            }

            return Json(true);
        }

        [HttpGet]
        public JsonResult GetFPLfromFMC(int id, int mode = -1)
        {
            // The simulator is asked to write sksc_route.fms into the X-Plane folder, which is
            // then copied over route/route.fms. The answer is always true, even when no file
            // arrives or the copy throws.
            string fms_filename = System.IO.Path.Combine(XPlaneFiles.xplane_path, "sksc_route.fms");
            string route_folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(aviatorContext.database_path), "route");
            string route_file = System.IO.Path.Combine(route_folder, "route.fms");

            try
            {
                // Deleting the old export first means the file can only exist afterwards if a new
                // one was written.
                if (System.IO.File.Exists(fms_filename)) System.IO.File.Delete(fms_filename);
                XPInterface.SendCommand("Aviator4FWL/FMS/saveAllFmsEntries");
                // Polls up to 10 times at 100 ms, so it waits about one second for the file to
                // appear.
                for (int b = 0; !System.IO.File.Exists(fms_filename) && b < 10; b++) System.Threading.Thread.Sleep(100);

                if (System.IO.File.Exists(fms_filename))
                {
                    // After the file appears, there is one more second of waiting before the copy,
                    // so a file still being written is not copied half-finished.
                    System.Threading.Thread.Sleep(1000);
                    if (System.IO.File.Exists(route_file)) System.IO.File.Delete(route_file);
                    System.IO.File.Copy(fms_filename, route_file);

                }
                else
                {
                    SkScLogger.Log("FplController GetFPLfromFMC : file not received from FMC", "INFO");
                }

            }
            catch (Exception exc)
            {
                SkScLogger.LogException(exc, "FplController GetFPLfromFMC", "ERROR");
            }


            return Json(true);
        }
     


        [HttpGet]
        public JsonResult ClearRoute(int id = 0)
        {
            try
            {
                // Clearing drops the in-memory waypoint list, route/route.fms and the
                // _aviator_active_route.fms copy in the plans folder, then re-imports the plan
                // files. Errors are logged, and the answer is still true.
                SkScConfig.waypoints.Clear();
                string fms_folder = System.IO.Path.Combine(XPlaneFiles.xplane_path, "Output", "FMS plans");
                string route_folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(aviatorContext.database_path), "route");
                string route_file = System.IO.Path.Combine(route_folder, "route.fms");
                string routeFMS_file = System.IO.Path.Combine(fms_folder, "_aviator_active_route.fms");


                if (System.IO.File.Exists(route_file)) System.IO.File.Delete(route_file);
                if (System.IO.File.Exists(routeFMS_file)) System.IO.File.Delete(routeFMS_file);
                XPlaneFiles.ImportFMSs();

            }
            catch (Exception exc)
            {
                SkScLogger.LogException(exc, "FplController ClearRoute", "ERROR");

            }
            return Json(true);
        }

        /// <summary>
        /// The id is ignored, and the action only redirects back to the route manager.
        /// </summary>
        public IActionResult ChangeRoute(int id = 0)
        {
            return RedirectToAction("Index", "Fpl");
        }

        private object _lock = new object();

        /// <summary>
        /// The folder is normalised to exactly one trailing separator before a case-insensitive
        /// prefix test. For example, with folder C:\X\FMS plans, C:\X\FMS plans\a.fms passes, while
        /// C:\X\FMS plans2\a.fms fails because of the separator, and C:\X\FMS plans\..\a.fms fails
        /// after GetFullPath resolves the "..".
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string full_folder = System.IO.Path.GetFullPath(folder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return System.IO.Path.GetFullPath(path).StartsWith(full_folder, StringComparison.OrdinalIgnoreCase);
        }


        [HttpGet]
        [HttpPost]
        public JsonResult SaveFPLTo(string id, string route_ActiveRoute_str)
        {
            // Untyped deserialization gives a Json.NET token tree, handled as dynamic. The same
            // route is written under the name in id and then also saved as the active route. The
            // action accepts both GET and POST.
            dynamic route_ActiveRoute = JsonConvert.DeserializeObject(route_ActiveRoute_str);

            SkScLogger.Log("FplController SaveFPLTo " + id, "INFO");

            XPlaneFiles.FMSSave(id, route_ActiveRoute);
            XPlaneFiles.FMSSaveActiveRoute(route_ActiveRoute);

            return Json(true);
        }


        [HttpGet]
        [HttpPost]
        public JsonResult SaveActiveRoute(string route_ActiveRoute_str)
        {
            // Unlike SaveFPLTo, this writes only the active route and no named plan.
            dynamic route_ActiveRoute = JsonConvert.DeserializeObject(route_ActiveRoute_str);

            SkScLogger.Log("FplController SaveActiveRoute ", "INFO");

            XPlaneFiles.FMSSaveActiveRoute(route_ActiveRoute);


            return Json(true);
        }




    }
}
