/*
 * Turns a numeric error code into a view template name and a message, stores both in TempData, and
 * returns the default view. Test answers a plain "OK" text response.
 */
using DevExtreme.AspNet.Mvc;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using WeldeNex.Models;
using System;

namespace WeldeNex.Controllers
{
    public class ErrorController : Controller
    {
        public IActionResult Index(int id = -1)
        {
            // Codes 1 to 3 each pick their own template, and only code 1 carries a message, taken
            // from SkScConfig.licenseReason. Any other value, including the default -1, falls back
            // to the unknown-error template with an empty message.
            switch (id)
            {
                case 1:
                    TempData["error_template"] = "invalid_licenseTemplate";
                    TempData["error_message"] = SkScConfig.licenseReason;
                    break;
                case 2:
                    TempData["error_template"] = "pro_licenseTemplate";
                    TempData["error_message"] = "";
                    break;
                case 3:
                    TempData["error_template"] = "max_sessionTemplate";
                    TempData["error_message"] = "";
                    break;
                default:
                    TempData["error_template"] = "unknownerrorTemplate";
                    TempData["error_message"] = "";
                    break;


            }

            return View();
        }

        public IActionResult Test()
        {
            return Content("OK");
        }
    }
}
