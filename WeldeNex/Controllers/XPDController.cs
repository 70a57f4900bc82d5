/*
 * Returns HTML fragments for page panels. Each Get…Partial action renders one fixed Razor partial
 * to a string with RenderViewToStringAsync and sends that string as the content, so client script
 * can insert it into a page that is already loaded. Index is the only action that returns a full
 * view. Most partials receive an empty object. The switches, route and view manager partials
 * instead receive a copy of this controller's ViewData that carries a modeId entry, so one partial
 * can serve several modes.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace WeldeNex.Controllers
{
    public class XPDController : BaseController
    {
        public IActionResult Index()
        {
            return View();
        }


        public async Task<IActionResult> GetSwitchesPartial(int id = 0)
        {
            // The id becomes the string entry modeId. When id is omitted it defaults to 0, so the
            // partial sees "0". The new dictionary starts from this controller's ViewData, so any
            // entries already set there are passed along.
            var viewData = new ViewDataDictionary(this.ViewData) { { "modeId", id.ToString() } };
            var result = await this.RenderViewToStringAsync("/Views/Partials/_PRO_switchesPagePartial_multitab.cshtml", viewData);
            return this.Content(result);
        }

        public async Task<IActionResult> GetRadioPartial()
        {
            // No request data reaches this partial; an empty object is passed in its place.
            var result = await this.RenderViewToStringAsync("/Views/Partials/_radioPagePartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetFuelPartial()
        {
            // As with every parameterless action here, the rendered string is the whole response
            // body.
            var result = await this.RenderViewToStringAsync("/Views/Partials/_fuelPartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetViewPartial()
        {
            var result = await this.RenderViewToStringAsync("/Views/Partials/_viewPartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetWeatherPartial()
        {
            var result = await this.RenderViewToStringAsync("/Views/Partials/_weatherPartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetSIMPartial()
        {
            var result = await this.RenderViewToStringAsync("/Views/Partials/_simPartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetMusicPartial()
        {
            var result = await this.RenderViewToStringAsync("/Views/Partials/_musicPartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetAirportPartial()
        {
            // The path starts with a slash, so Razor resolves it from the application root and not
            // from this controller's own view folder.
            var result = await this.RenderViewToStringAsync("/Views/Partials/_airportTabPanelPartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetEfisFuelPartial()
        {
            var result = await this.RenderViewToStringAsync("/Views/Partials/_efisFuelPartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetElevationPartial()
        {
            var result = await this.RenderViewToStringAsync("/Views/Partials/_elevationPartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetWebFMCPartial()
        {
            var result = await this.RenderViewToStringAsync("/Views/Partials/_WebFMCPartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetEnginePartial()
        {
            // An action name need not match its file name: this action renders the mfdEngine
            // partial.
            var result = await this.RenderViewToStringAsync("/Views/Partials/_mfdEnginePartial.cshtml", new object());
            return this.Content(result);
        }

        public async Task<IActionResult> GetFplPartial()
        {
            var result = await this.RenderViewToStringAsync("/Views/Partials/_fplDataGridPartial.cshtml", new object());
            return this.Content(result);
        }

        /// <summary>
        /// Handles modeId the same way as GetSwitchesPartial, here for the route partial.
        /// </summary>
        public async Task<IActionResult> GetRoutePartial(int id = 0)
        {
            var viewData = new ViewDataDictionary(this.ViewData) { { "modeId", id.ToString() } };
            var result = await this.RenderViewToStringAsync("/Views/Partials/_routePartial.cshtml", viewData);
            return this.Content(result);
        }

        /// <summary>
        /// Also passes modeId, here to the view manager partial.
        /// </summary>
        public async Task<IActionResult> GetViewManagerPartial(int id = 0)
        {
            var viewData = new ViewDataDictionary(this.ViewData) { { "modeId", id.ToString() } };
            var result = await this.RenderViewToStringAsync("/Views/Partials/_viewManagerPartial.cshtml", viewData);
            return this.Content(result);
        }
    }
}
