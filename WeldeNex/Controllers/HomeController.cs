/*
 * Serves the home page and chooses the current aircraft. Index can restart the simulator interface
 * and shows the Update view while SkScLogger.updateStatus is positive. SelectPlane tries several
 * sources in turn: the file path reported through FlyWithLua, then an aircraft number the plugin
 * flagged in the simulator data, then the id argument, and finally the aircraft whose ICAO matches
 * the simulator's. It ends with a redirect to the Index action of the controller named by mode.
 * GetSelectedAircraftList has two overloads: one queries the Aircraft table, and the other wraps
 * it for a DevExtreme grid.
 */
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WeldeNex.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using XPlaneConnector;


namespace WeldeNex.Controllers
{
    public class HomeController : BaseController
    {
        // ***** APP FUNCTIONS *******************
        public IActionResult Index(int id = 0)
        {
            // Any positive id restarts the simulator interface before the page is built.
            if (id > 0) XPInterface.ReStart();

            if (SkScLogger.updateStatus() > 0) return View("Update");

            return View();
        }

        public IActionResult SelectOption(int id = 0)
        {
            return View();
        }
        public IActionResult SelectMode(int id = 0)
        {
            return View();
        }
        public IActionResult DemoExpired(int id = 0)
        {
            return View();
        }

        public IActionResult SelectPlane(int id = -1, string mode = "")
        {
            try
            {
                // ************* FLY WITH LUA
                long flwlid = -1;
                // Both paths have "/" and "\" mapped to "|" before comparing, so "A/b.acf" matches
                // "A\b.acf". A match selects that aircraft and returns at once, skipping every
                // later step.
                if (SkScConfig.isAviator4FWLInstalled && !String.IsNullOrEmpty(SkScConfig.FWL_SelectedPlane))
                {
                    string search_data = SkScConfig.FWL_SelectedPlane;
                    SkScLogger.Log("FWL aviator.info: " + search_data, "INFO");

                    if (!String.IsNullOrEmpty(search_data))
                    {
                        using (aviatorContext context = new aviatorContext())
                        {
                            Aircraft tacf = context.Aircraft.Where(a => a.AcfFile.Replace("/", "|").Replace("\\", "|") == search_data.Replace("/", "|").Replace("\\", "|")).FirstOrDefault();
                            if (tacf != null)
                            {
                                flwlid = tacf.Id;
                                SkScLogger.Log("Plane selected by FWL aviator.info " + tacf.Id + " " + tacf.AcfFile, "INFO");
                                XPInterface.SetCurrentAircrat(tacf);

                                return RedirectToAction("Index", mode);
                            }
                            else
                            {
                                SkScLogger.Log("Plane in aviator.info not found: " + search_data, "INFO");
                            }
                        }
                    }
                }


                // A flag of "1" means the plugin has published a new aircraft number. That number
                // overwrites the id argument, and the flag is reset to "0" so the same number is
                // not applied again on the next call. A non-numeric value throws, and the catch
                // below handles it.
                if (XPInterface.data.ContainsKey("aviator/aircraft/acfn_flag") && XPInterface.data["aviator/aircraft/acfn_flag"].Data == "1")
                {
                    // ACFA updated by plugin. Must be read here
                    id = Convert.ToInt32(XPInterface.data["aviator/aircraft/acfn"].Data, CultureInfo.GetCultureInfo("en-US"));
                    SkScLogger.Log("Plane ID detected by acfn_flag: " + XPInterface.data["aviator/aircraft/acfn"].Data + " " + id.ToString(), "INFO");
                    XPInterface.SetAviatorDataRef("aviator/aircraft/acfn_flag", "0");
                }

                // Any id of 0 or more is treated as a direct table key. The default of -1 falls
                // through to the ICAO match.
                if (id >= 0)
                {

                    using (aviatorContext context = new aviatorContext())
                    {
                        Aircraft acf = context.Aircraft.Where(a => a.Id == id).FirstOrDefault();
                        // An id with no row leaves the current aircraft unchanged.
                        if (acf == null)
                        {
                            SkScLogger.Log("Plane id not found: " + id, "INFO");
                            return RedirectToAction("Index", mode);
                        }

                        SkScLogger.Log("Plane selected by user action or ACFN " + acf.Id + " " + acf.AcfFile, "INFO");
                        XPInterface.SetCurrentAircrat(acf);

                        if (flwlid == acf.Id)
                        {
                            SkScLogger.Log("FWL aviator.info plane MATCH!", "INFO");
                        }

                        return RedirectToAction("Index", mode);
                    }
                }
                else
                {
                    List<Aircraft> acf_list = GetSelectedAircraftList(0);
                    // With several candidates, the user picks one in this action's view, and mode
                    // is kept in TempData for it. A single candidate is selected automatically,
                    // and none leaves the current aircraft unchanged.
                    if (acf_list.Count > 1)
                    {
                        SkScLogger.Log("Redirecting to plane selector for manual action", "INFO");

                        TempData["efis_mode"] = mode;
                        return View();
                    }
                    else
                    {
                        if (acf_list.Count > 0)
                        {
                            SkScLogger.Log("Plane selected by single match " + acf_list[0].Id + " " + acf_list[0].AcfFile, "INFO");
                            XPInterface.SetCurrentAircrat(acf_list[0]);

                            if (flwlid == acf_list[0].Id)
                            {
                                SkScLogger.Log("FWL aviator.info plane MATCH!", "INFO");
                            }


                        }
                        else
                        {
                            SkScLogger.Log("GetSelectedAircraftList did not return any match", "INFO");
                        }
                    }
                }

                return RedirectToAction("Index", mode);
            }
            catch (Exception e)
            {
                // Exceptions are logged and end in the same redirect as success.
                SkScLogger.LogException(e, "SelectPlane", "ERROR");
            }


            return RedirectToAction("Index", mode);
        }

        /// <summary>
        /// Grid endpoint. Any failure is logged and answered with an error status.
        /// </summary>
        [HttpGet]
        public object GetSelectedAircraftList(int id, DataSourceLoadOptions loadOptions)
        {
            try
            {
                List<Aircraft> list = GetSelectedAircraftList(id);
                return DataSourceLoader.Load(list, loadOptions);
            }
            catch (Exception exc)
            {
                SkScLogger.LogException(exc, "HomeController GetAircraftList", "ERROR");
                return StatusCode(500);
            }
        }

        /// <summary>
        /// NonAction keeps this overload from being reachable as a route, since it is only a helper
        /// for the grid action and SelectPlane.
        /// </summary>
        [NonAction]
        public List<Aircraft> GetSelectedAircraftList(int id)
        {
            try
            {
                string acf_icao = string.Empty;
                // The ICAO code comes from the simulator data with special characters removed, and
                // it stays empty when the simulator has not reported it.
                if (XPInterface.data.ContainsKey("sim/aircraft/view/acf_ICAO")) acf_icao = SkScConfig.RemoveSpecialCharacters(XPInterface.data["sim/aircraft/view/acf_ICAO"].AsString());
                SkScLogger.Log("GetSelectedAircraftList in with " + id.ToString() + " " + acf_icao, "INFO");

                using (aviatorContext context = new aviatorContext())
                {
                    // The base condition selects every row. Only when id is 0 or less and an ICAO
                    // is known is "and icao = {0}" added. FromSqlRaw turns {0} into a database
                    // parameter, so the ICAO value is never spliced into the SQL text. For
                    // example, id 0 with ICAO "C172" returns only rows whose icao is "C172", while
                    // id 5 returns all rows.
                    string sql = "select * from aircraft where id >= 0";
                    List<object> sql_params = new List<object>();
                    if (id <= 0 && !String.IsNullOrEmpty(acf_icao))
                    {
                        sql += " and icao = {0}";
                        sql_params.Add(acf_icao);
                    }

                    SkScLogger.Log("GetSelectedAircraftList SQL " + sql, "INFO");
                    return context.Aircraft
                        .FromSqlRaw(sql, sql_params.ToArray())
                        .ToList();
                }
            }
            catch (Exception exc)
            {
                SkScLogger.LogException(exc, "HomeController GetAircraftList B", "ERROR");
                // A failed query is logged and returns null instead of a list.
                return null;
            }
        }
    }
}
