using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using XPlaneConnector;

#pragma warning disable 1591
namespace WeldeNex.Controllers
{
    /// <summary>
    /// This class is used as a controller for the Primary Flight Display (PFD) page
    /// </summary>
    public class PFDController : BaseController
    {
        /// <summary>
        /// Same flow as the MFD page. It refreshes maps, copies the aircraft or default icon to
        /// wwwroot/img/plane.png, then may redirect to Home.
        /// </summary>
        public IActionResult Index()
        {
            SkScConfig.GetMaps();

            // Set the right plane icon for hte web page
            string imagePath = Directory.GetCurrentDirectory() + "/wwwroot/img";
            // The default icon path is only a fallback for aircraft whose folder holds no
            // plane.png.
            string def_plne = System.IO.Path.Combine(imagePath , "default_plane.png");
            // Helicopters switch only the fallback image. An icon in the aircraft folder is still
            // preferred.
            if (XPInterface.isHelicopter)
            {
                // Just in case we figure out a way to do helicopter icons
                def_plne = System.IO.Path.Combine(imagePath, "default_heli.png");
            }
            // One shared output file, replaced on each visit to this page.
            string my_plne = System.IO.Path.Combine(imagePath, "plane.png");
            // Now try to get the real icon for the plane
            string acfPath = XPInterface.GetCurrentACFFolder();
            string pln = System.IO.Path.Combine(acfPath, "plane.png");
            // The aircraft folder's own icon takes priority over the bundled default.
            if (System.IO.File.Exists(pln))
            {
                // The copy overwrites the icon of the last aircraft.
                System.IO.File.Copy(pln, my_plne, true);
                SkScLogger.Log("PFDController Index plane icon set from " + pln, "INFO");
            }
            else if (System.IO.File.Exists(def_plne))
            {
                System.IO.File.Copy(def_plne, my_plne, true);
                SkScLogger.Log("PFDController Index plane icon set from " + def_plne, "INFO");
            }
            else
            {
                // With no source available, the previous plane.png, if any, remains and keeps
                // being served.
                SkScLogger.Log("PFDController Index could not determine plane icon", "INFO");
            }

            // Checked after the icon work, so a redirect still leaves the icon updated.
            var updateStatus = SkScLogger.updateStatus();
            if (updateStatus > 0)
            {
                // Reroute the user to the Setup screen, becuase we updated some files and we need to collect more information
                return RedirectToAction("Index", "Home");
            }

            return View();
        }

        /// <summary>
        /// Builds the switches page content and returns it
        /// </summary>
        /// <param name="id">id of the switches function to laod</param>
        /// <returns></returns>
        public async Task<IActionResult> GetSwitchesPartial(int id = 0)
        {
            // The mode id is handed to the view as the string "modeId" in a ViewData copy. No id
            // gives "0".
            string html = await this.RenderViewToStringAsync("/Views/Partials/_PRO_switchesPagePartial_multitab.cshtml", new ViewDataDictionary(ViewData) { { "modeId", id.ToString() } });

            return Content(html);
        }

        /// <summary>
        /// Gets the HTML for the radio page and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetRadioPartial()
        {
            // Panels without a mode are rendered with an empty anonymous model.
            string html = await this.RenderViewToStringAsync("/Views/Partials/_radioPagePartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Gets the HTML for the fuel page and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetFuelPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_fuelPartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Builds the orientation page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetViewPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_viewPartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Builds the weather page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetWeatherPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_weatherPartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Builds the SIM loader page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetSIMPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_simPartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Builds the music page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetMusicPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_musicPartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Builds the airport page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetAirportPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_airportTabPanelPartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Builds the EFIS Fuel page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetEfisFuelPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_efisFuelPartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Builds the Elevation page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetElevationPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_elevationPartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Builds the WebFMC page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetWebFMCPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_WebFMCPartial.cshtml", new { });

            return Content(html);
        }


        /// <summary>
        /// Builds the engine page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetEnginePartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_mfdEnginePartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Renders the flight plan data grid with no model and no mode.
        /// </summary>
        public async Task<IActionResult> GetFplPartial()
        {
            string html = await this.RenderViewToStringAsync("/Views/Partials/_fplDataGridPartial.cshtml", new { });

            return Content(html);
        }

        /// <summary>
        /// Builds the route page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetRoutePartial(int id = 0)
        {
            // The route panel reads its mode from "modeId", defaulting to "0".
            string html = await this.RenderViewToStringAsync("/Views/Partials/_routePartial.cshtml", new ViewDataDictionary(ViewData) { { "modeId", id.ToString() } });

            return Content(html);
        }

        /// <summary>
        /// Builds the route popup Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetRoutePopupPartial(int id = 0)
        {
            // The route popup shares the same "modeId" convention as the route panel.
            string html = await this.RenderViewToStringAsync("/Views/Partials/_routePopupPartial.cshtml", new ViewDataDictionary(ViewData) { { "modeId", id.ToString() } });

            return Content(html);
        }

        /// <summary>
        /// Builds the route waypoint info Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetRouteWpInfoPartial(int id = 0)
        {
            // The waypoint info panel also receives its mode only through "modeId".
            string html = await this.RenderViewToStringAsync("/Views/Partials/_routeRouteWpInfoPartial.cshtml", new ViewDataDictionary(ViewData) { { "modeId", id.ToString() } });

            return Content(html);
        }


        /// <summary>
        /// Builds the view manager page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetViewManagerPartial(int id = 0)
        {
            // The view manager's mode arrives as the "modeId" string, "0" when no id is given.
            string html = await this.RenderViewToStringAsync("/Views/Partials/_viewManagerPartial.cshtml", new ViewDataDictionary(ViewData) { { "modeId", id.ToString() } });

            return Content(html);
        }
    }
}
