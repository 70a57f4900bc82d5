/*
 * Shows the airport list page and starts a refresh of simulator data. UpdateXPdata runs
 * XPlaneFiles.UpdateXPdata on a background task, waits one second and then redirects home while
 * the refresh may still be running.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Threading.Tasks;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using WeldeNex.Models;
using static WeldeNex.Models.aviatorContext;

namespace WeldeNex.Controllers
{
    public class AirportsController : BaseController
    {
        #region MVC ACTIONS
        public IActionResult Index()
        {
            ViewData["BackOnly"] = "YES";
            TempData["Title"] = "AIRPORT LIST";
            return View();
        }
        [HttpGet]
        public IActionResult UpdateXPdata()
        {
            Task.Factory.StartNew(() =>
            {
                XPlaneFiles.UpdateXPdata();
            });
            Thread.Sleep(1000);
            return RedirectToAction("Index", "Home");
        }
        #endregion

        #region API functions
        private object _lock = new object();
        #endregion
    }
}
