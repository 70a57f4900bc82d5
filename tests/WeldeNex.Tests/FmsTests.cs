using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;
using WeldeNex.Models;
using Xunit;

namespace WeldeNex.Tests
{
    [Collection("server")]
    public class FmsTests
    {
        readonly Server server;
        public FmsTests(Server server) { this.server = server; }

        [Fact]
        public void FMSLoadReadsBothFormatsWithTheNavDataOfEachWaypoint()
        {
            // The fixture's X-Plane folder holds both sample plans.
            string plans = Path.Combine(server.XPlane, "Output", "FMS plans");
            dynamic v3 = XPlaneFiles.FMSLoad(Path.Combine(plans, "KSEA-KBFI.fms"));
            // oversion is the file format version: 3 here and 1100 below.
            Assert.Equal(3L, (long)v3.oversion);
            Assert.Equal("KSEA", (string)v3.departure);
            Assert.Equal("KBFI", (string)v3.destination);
            var w = (List<dynamic>)v3.waypoints;
            Assert.Equal(4, w.Count);
            // A waypoint's metadata is the navaid it was matched to.
            Assert.Equal("SEATTLE VORTAC", ((EarthNav)w[1].metadata).Name);
            Assert.Equal(3000.0, (double)w[1].altitude);

            dynamic v1100 = XPlaneFiles.FMSLoad(Path.Combine(plans, "KBFI-KRNT.fms"));
            Assert.Equal(1100L, (long)v1100.oversion);
            Assert.Equal("KRNT", (string)v1100.destination);
            Assert.Equal("DRCT", (string)v1100.waypoints[1].via);
            Assert.Equal(47.38, (double)v1100.waypoints[1].latitude);

            // a decimal comma culture changes neither the airport's navaids nor the saved numbers
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE, default formatting would write 47,449889. The saved line must still use
            // dots.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                dynamic plan = XPlaneFiles.FMSLoad(Path.Combine(plans, "KSEA-KBFI.fms"));
                Assert.Contains(((IEnumerable<EarthNav>)plan.waypoints[0].metadata.vordme), n => n.Identifier == "SEA");
                string saved = Path.Combine(server.Folder, "de.fms");
                // The altitude is given as the string "433" and is still written as a plain
                // number.
                XPlaneFiles.FMSSaveTo(saved, JArray.Parse("[{\"type\":1,\"identifier\":\"KSEA\",\"altitude\":\"433\",\"latitude\":47.449889,\"longitude\":-122.311778}]"));
                Assert.Contains("1 KSEA ADES 433 47.449889 -122.311778", File.ReadAllLines(saved));
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }
    }
}
