using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Linq;
using Xunit;

namespace WeldeNex.Tests
{
    /// <summary>
    /// Needs no server, only node on the PATH and the repository's js files.
    /// </summary>
    public class RouteTests
    {
        /// <summary>Runs the pages' site.js and route.js in node, then the given script; returns what it prints.</summary>
        static string RunRouteScript(string script)
        {
            string js = Path.Combine(Server.Repo, "WeldeNex", "wwwroot", "js");
            // Both scripts run in one context, so route.js sees the globals from site.js. window
            // is the context itself and $ is a no-op, so page code finds both. The value of the
            // script's last expression is printed, so scripts end with JSON.stringify.
            string program = "const vm = require('vm'), fs = require('fs');" +
                "const ctx = { location: { pathname: '/PFD/Index' }, $: function () { }, console: console }; ctx.window = ctx; vm.createContext(ctx);" +
                "vm.runInContext(fs.readFileSync(" + JsonString(Path.Combine(js, "site.js")) + ", 'utf8'), ctx);" +
                "vm.runInContext(fs.readFileSync(" + JsonString(Path.Combine(js, "route.js")) + ", 'utf8'), ctx);" +
                "console.log(vm.runInContext(" + JsonString(script) + ", ctx));";
            var node = Process.Start(new ProcessStartInfo("node", new[] { "-e", program }) { RedirectStandardOutput = true, RedirectStandardError = true });
            if (!node.WaitForExit(60000)) { node.Kill(); Assert.Fail("node did not finish"); }
            string output = node.StandardOutput.ReadToEnd();
            Assert.True(node.ExitCode == 0, node.StandardError.ReadToEnd());
            return output.Trim();
        }

        static string JsonString(string s) => Newtonsoft.Json.JsonConvert.ToString(s);

        [Fact]
        public void LegsHaveTheCourseLengthDistanceAndTimeOfEachWaypoint()
        {
            var route = JArray.Parse(RunRouteScript(
                "stored_data['sim/flightmodel/position/groundspeed'] = 60 / 1.94384;" +
                "route_ActiveRoute = [{ identifier: 'KSEA', latitude: 47.449889, longitude: -122.311778 }," +
                " { identifier: 'SEA', latitude: 47.435389, longitude: -122.309611 }, { identifier: 'KBFI', latitude: 47.53, longitude: -122.301944 }];" +
                "route_ActiveIndex = 1; route_CalculateRouteLegs(); JSON.stringify(route_ActiveRoute)"));
            Assert.Equal(new[] { 1, 2, 3 }, route.Select(w => (int)w["id"]));
            Assert.Equal(174, (int)route[1]["heading"]);
            Assert.Equal(0.876, (double)route[1]["leg"], 2);
            Assert.Equal(3, (int)route[2]["heading"]);
            Assert.Equal(6.56, (double)route[2]["distance"], 2);
            Assert.Equal("00:06", (string)route[2]["eta"]);
            // route_ActiveIndex 1 marks the second waypoint as the current one.
            Assert.Equal(">", (string)route[1]["current"]);
            Assert.Equal("", (string)route[0]["current"]);
        }

        [Fact]
        public void ShortestHeadingChangeAndItsSteps()
        {
            // -20 because the short way from 10 to 350 is 20 degrees to the left. 23 splits into
            // four steps of 5 and three steps of 1.
            Assert.Equal("[-20,170,180,[5,5,5,5,1,1,1]]", RunRouteScript(
                "JSON.stringify([GetHeadingDiff(10, 350), GetHeadingDiff(0, 170), GetHeadingDiff(90, 270), getIntDividedIntoMultiple(23, 5, 1)])"));
        }
    }
}
