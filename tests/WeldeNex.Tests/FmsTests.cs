using System.Collections.Generic;
using System.IO;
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
            string plans = Path.Combine(server.XPlane, "Output", "FMS plans");
            dynamic v3 = XPlaneFiles.FMSLoad(Path.Combine(plans, "KSEA-KBFI.fms"));
            Assert.Equal(3L, (long)v3.oversion);
            Assert.Equal("KSEA", (string)v3.departure);
            Assert.Equal("KBFI", (string)v3.destination);
            var w = (List<dynamic>)v3.waypoints;
            Assert.Equal(4, w.Count);
            Assert.Equal("SEATTLE VORTAC", ((EarthNav)w[1].metadata).Name);
            Assert.Equal(3000.0, (double)w[1].altitude);

            dynamic v1100 = XPlaneFiles.FMSLoad(Path.Combine(plans, "KBFI-KRNT.fms"));
            Assert.Equal(1100L, (long)v1100.oversion);
            Assert.Equal("KRNT", (string)v1100.destination);
            Assert.Equal("DRCT", (string)v1100.waypoints[1].via);
            Assert.Equal(47.38, (double)v1100.waypoints[1].latitude);
        }
    }
}
