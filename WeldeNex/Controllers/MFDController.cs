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
    /// This class is used as a controller for the Multi-Function Display (MFD) page
    /// </summary>
    public class MFDController : BaseController
    {
        /// <summary>
        /// Refreshes the maps, then publishes the current aircraft's icon as wwwroot/img/plane.png
        /// before the page is served, so the page can always point at one fixed file name.
        /// </summary>
        public IActionResult Index()
        {
            SkScConfig.GetMaps();

            // Set the right plane icon for hte web page
            string imagePath = Directory.GetCurrentDirectory() + "/wwwroot/img";
            // The fallback icon is chosen first and is only used when the aircraft folder has no
            // plane.png of its own.
            string def_plne = System.IO.Path.Combine(imagePath , "default_plane.png");
            // For helicopters only the fallback changes; an aircraft-supplied plane.png still
            // takes priority.
            if (XPInterface.isHelicopter)
            {
                // Just in case we figure out a way to do helicopter icons
                def_plne = System.IO.Path.Combine(imagePath, "default_heli.png");
            }
            // This single file is overwritten for every aircraft, so whatever plane was loaded
            // last is what the page shows.
            string my_plne = System.IO.Path.Combine(imagePath, "plane.png");
            // Now try to get the real icon for the plane
            string acfPath = XPInterface.GetCurrentACFFolder();
            string pln = System.IO.Path.Combine(acfPath, "plane.png");
            // The aircraft's own icon wins over the default one.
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
                // When neither source exists, any plane.png left from an earlier request stays in
                // place and is shown unchanged.
                SkScLogger.Log("PFDController Index could not determine plane icon", "INFO");
            }

            // This check runs after the icon copy, so the icon is refreshed even when the user is
            // sent to Home instead.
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
            // The id reaches the view only as the string "modeId" in a copy of ViewData. The
            // default 0 becomes "0".
            string html = await this.RenderViewToStringAsync("/Views/Partials/_PRO_switchesPagePartial_multitab.cshtml", new ViewDataDictionary(ViewData) { { "modeId", id.ToString() } });

            return Content(html);
        }

        /// <summary>
        /// Gets the HTML for the radio page and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetRadioPartial()
        {
            // This panel takes no model or mode, so an empty object is passed.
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
        /// Renders the flight plan data grid panel with no model.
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
            // The route panel gets its mode the same way as the switches panel, as the string
            // "modeId".
            string html = await this.RenderViewToStringAsync("/Views/Partials/_routePartial.cshtml", new ViewDataDictionary(ViewData) { { "modeId", id.ToString() } });

            return Content(html);
        }

        /// <summary>
        /// Builds the view manager page Html and returns it
        /// </summary>
        /// <returns></returns>
        public async Task<IActionResult> GetViewManagerPartial(int id = 0)
        {
            // The view manager also reads "modeId"; with no id it receives "0".
            string html = await this.RenderViewToStringAsync("/Views/Partials/_viewManagerPartial.cshtml", new ViewDataDictionary(ViewData) { { "modeId", id.ToString() } });

            return Content(html);
        }
    }
}
