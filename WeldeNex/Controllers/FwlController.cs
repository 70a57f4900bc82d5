/*
 * Stores the aircraft file path reported by the FlyWithLua side in SkScConfig.FWL_SelectedPlane,
 * where HomeController.SelectPlane later matches it against Aircraft.AcfFile.
 */
using DevExtreme.AspNet.Mvc;
using Microsoft.AspNetCore.Mvc;
using WeldeNex.Models;
using System;


namespace WeldeNex.Controllers
{
    public class FwlController : BaseController
    {

        public IActionResult SelectedACF(string id)
        {
            // "%2F" becomes a backslash and "+" becomes a space, while other escapes are kept as
            // they are.
            id = id.Replace("%2F", "\\").Replace("+", " ");
            SkScLogger.Log("FWL SelectedACF " + id, "INFO");


            SkScConfig.FWL_SelectedPlane = id;
            return Content("OK");
        }


    }
}
