using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using WeldeNex.Models;
using Xunit;

namespace WeldeNex.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so the static SkScConfig.licenseValid
    /// switched on by one test is never seen or reset by another in the middle of it.
    /// </summary>
    [Collection("server")]
    public class CockpitTests
    {
        readonly Server server;
        public CockpitTests(Server server) { this.server = server; }

        /// <summary>
        /// Each name is requested as /{page}/Get{name}Partial, so a new partial action needs its
        /// name added here to be covered.
        /// </summary>
        public static readonly string[] Panels = { "Switches", "Radio", "Fuel", "View", "Weather", "SIM", "Music", "Airport", "EfisFuel", "Elevation", "WebFMC", "Engine", "Fpl", "Route", "ViewManager" };

        [Theory]
        [InlineData("PFD", "RoutePopup", "RouteWpInfo")]
        [InlineData("MFD")]
        [InlineData("XPD")]
        public async Task EveryPanelOfEachCockpitPageRenders(string page, params string[] extra)
        {
            // The flag is static and outlives this test. The finally block puts it back to false
            // even when an assertion throws.
            SkScConfig.licenseValid = true;
            try
            {
                var client = server.Client();
                long id;
                using (var db = new aviatorContext()) id = db.Aircraft.First(a => a.Icao == "C172").Id;
                // The plane and mode are selected first because the page and its panels are
                // rendered for that selection. This response is not checked; a failed selection
                // shows up in the requests below.
                await client.GetAsync("/Home/SelectPlane/" + id + "?mode=" + page);
                var index = await client.GetAsync("/" + page + "/Index");
                Assert.Equal(HttpStatusCode.OK, index.StatusCode);
                // Every failing panel is collected before asserting, so one run reports all of
                // them. An empty body counts as a failure just like a non-200 status.
                var failed = Panels.Concat(extra).Where(panel =>
                {
                    var response = client.GetAsync("/" + page + "/Get" + panel + "Partial").Result;
                    return response.StatusCode != HttpStatusCode.OK || response.Content.ReadAsStringAsync().Result.Length == 0;
                }).ToList();
                Assert.Empty(failed);
            }
            finally
            {
                SkScConfig.licenseValid = false;
            }
        }

        [Fact]
        public async Task DialogsShowAboveThePopupsTheirPanelsOpenIn()
        {
            SkScConfig.licenseValid = true;
            try
            {
                // the PFD's panels open in DevExtreme popups, which stack from z-index 1501 up; their
                // sweetalert2 dialogs (SAVE FPL AS, CLEAR ROUTE...) must stand above every one of them
                var client = server.Client();
                // Checking that the page links site.css ties the rule below to a stylesheet the
                // page really loads.
                Assert.Contains("href=\"/css/site.css\"", await client.GetStringAsync("/PFD/Index"));
                var css = File.ReadAllText(Path.Combine(Server.Repo, "WeldeNex", "wwwroot", "css", "site.css"));
                // Only a rule that starts a line with ".swal2-container {" is found. A selector
                // list or an indented rule makes the match fail.
                var rule = Regex.Match(css, @"(?m)^\.swal2-container\s*\{[^}]*z-index:\s*(\d+)");
                // The css is the assertion message. A z-index of 2501 fails and 2502 passes.
                Assert.True(rule.Success && int.Parse(rule.Groups[1].Value) > 1501 + 1000, css);
            }
            finally
            {
                SkScConfig.licenseValid = false;
            }
        }

        /// <summary>Runs the panel's inline scripts and then the test's script in node (panel.js); returns what that gives.</summary>
        static JObject RunPanel(string html, string[] present, string test)
        {
            // Only bare <script> tags are taken, so the <script type="text/html"> templates are
            // not run as code. Singleline lets a script span lines, and the lazy match keeps each
            // script separate.
            var scripts = Regex.Matches(html, "<script>(.*?)</script>", RegexOptions.Singleline).Select(m => m.Groups[1].Value).ToArray();
            var node = Process.Start(new ProcessStartInfo("node", new[] { Path.Combine(Server.Repo, "tests", "WeldeNex.Tests", "panel.js") })
                { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true });
            // Node receives one JSON array [scripts, present, test]. Closing stdin marks the end
            // of that input, so panel.js can start.
            node.StandardInput.Write(JsonConvert.SerializeObject(new object[] { scripts, present, test }));
            node.StandardInput.Close();
            string output = node.StandardOutput.ReadToEnd();
            // A hung node run fails after 60 seconds, and its stderr becomes the failure message.
            Assert.True(node.WaitForExit(60000) && node.ExitCode == 0, node.StandardError.ReadToEnd());
            return JObject.Parse(output);
        }

        [Fact]
        public async Task SwitchesAndWeatherPanelsSendWhatTheirControlsShow()
        {
            SkScConfig.licenseValid = true;
            // This folder is created inside the server's X-Plane tree and deleted recursively in
            // finally, so later tests see no leftover switches.data.
            string aviator = Path.Combine(server.XPlane, "Aircraft", "Cessna 172SP", "aviator");
            try
            {
                // a tab name with two spaces, a knob with no list of values, a switch with no tab
                Directory.CreateDirectory(aviator);
                File.WriteAllText(Path.Combine(aviator, "switches.data"), "[" +
                    "{\"tab_name\": \"Engine  Start Panel\", \"type\": \"knob\", \"title\": \"MAGNETOS\", \"dataref\": \"sim/cockpit2/engine/actuators/ignition_key[0]\", \"commands_up\": [\"sim/magnetos/magnetos_up_1\"], \"commands_down\": [\"sim/magnetos/magnetos_down_1\"]}," +
                    "{\"tab_name\": \"Engine  Start Panel\", \"type\": \"switch\", \"title\": \"FUEL PUMP\", \"dataref\": \"sim/cockpit2/engine/actuators/fuel_pump_on[0]\", \"on\": 1, \"off\": 0}," +
                    "{\"type\": \"switch\", \"title\": \"PITOT HEAT\", \"dataref\": \"sim/cockpit2/ice/ice_pitot_heat_on_pilot\", \"on\": 1, \"off\": 0}]");
                var client = server.Client();
                long id;
                using (var db = new aviatorContext()) id = db.Aircraft.First(a => a.Icao == "C172" && !a.Name.Contains("G1000")).Id;
                await client.GetAsync("/Home/SelectPlane/" + id + "?mode=PFD");

                // every control is placed on the tab's panel, and the knob turned from 9 to 10 steps up
                var switches = RunPanel(await client.GetStringAsync("/PFD/GetSwitchesPartial"), new[] { "switch-navs", "switch-panes" },
                    "fire('change', '#switch1', '9'); fire('change', '#switch1', '10'); ({ errors, slots: placed['#switch-panel-Engine__Start_Panel'], sent })");
                Assert.Empty(switches["errors"]);
                // All three controls are counted on this tab's panel, including PITOT HEAT, which
                // has no tab_name.
                Assert.Equal(3, switches["slots"].Count());
                // Only entries sent as "command" are compared, so dataref writes for the same knob
                // are ignored.
                Assert.Equal(new[] { "sim/magnetos/magnetos_up_1", "sim/magnetos/magnetos_up_1" },
                    switches["sent"].Where(s => (string)s[0] == "command").Select(s => (string)s[1]));

                // the weather's controls live in tab templates, rendered after the panel's script has run
                var weather = RunPanel(await client.GetStringAsync("/PFD/GetWeatherPartial"), new string[0],
                    "fire('input', '#weatherVisibilitySlider', '10'); fire('change', '#runway_friction', '2'); ({ sent })");
                // A slider value of 10 is sent as metres: 10 × 1609.34 = 16093.4, compared to one
                // decimal place.
                Assert.Equal(16093.4, (double)weather["sent"].Single(s => (string)s[1] == "sim/weather/visibility_reported_m")[2], 1);
                // The friction value goes out as the string "2", as the control holds it, not as a
                // number.
                Assert.Equal("2", (string)weather["sent"].Single(s => (string)s[1] == "sim/weather/runway_friction")[2]);
            }
            finally
            {
                SkScConfig.licenseValid = false;
                Directory.Delete(aviator, true);
            }
        }
    }
}
