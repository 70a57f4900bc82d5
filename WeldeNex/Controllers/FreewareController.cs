/*
 * Index refreshes the licence state through SkScConfig.GetLicense and then redirects to the home
 * page, rendering no view of its own.
 */
using DevExtreme.AspNet.Mvc;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using WeldeNex.Models;
using System;
using System.Net.Mail;
using XPlaneConnector;



#pragma warning disable CA1416

namespace WeldeNex.Controllers
{
    public class FreewareController : BaseController
    {

        public IActionResult Index()
        {
            SkScConfig.GetLicense();
            return RedirectToAction("Index", "Home");
        }
    }
}
