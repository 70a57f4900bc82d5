using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using WeldeNex.Models;
using XPlaneConnector;
using Xunit;

namespace WeldeNex.Tests
{
    [Collection("server")]
    public class HomeTests
    {
        readonly Server server;
        public HomeTests(Server server) { this.server = server; }

        [Fact]
        public async Task HomeShowsItsLinksAndAnUpdateNoticeOnce()
        {
            var client = server.Client();
            var home = await client.GetStringAsync("/");
            Assert.Contains("/Home/SelectPlane?mode=PFD", home);
            Assert.Contains("/Activate/StorePurchase", home);

            // The flag file is shown once and then deleted, so the third load lacks the notice.
            string flag = Path.Combine(server.Folder, "Data", "updated.inf");
            File.WriteAllText(flag, "Updated to the new airport data");
            var update = await client.GetStringAsync("/");
            Assert.Contains("Updated to the new airport data", update);
            Assert.False(File.Exists(flag));
            Assert.DoesNotContain("Updated to the new airport data", await client.GetStringAsync("/"));
        }

        [Fact]
        public async Task SelectPlaneLoadsTheAircraftOrShowsThePickerForSeveralMatches()
        {
            // Selecting a plane is tested with a licence. The flag is reset in the finally block.
            SkScConfig.licenseValid = true;
            try
            {
                var client = server.Client();
                int id;
                using (var db = new aviatorContext())
                    id = (int)db.Aircraft.First(a => a.Icao == "R22").Id;

                var response = await client.GetAsync("/Home/SelectPlane/" + id + "?mode=PFD");
                Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
                Assert.Equal("/PFD", response.Headers.Location.OriginalString);
                // The selection is published as aviator/aircraft datarefs.
                Assert.Equal(id.ToString(), XPInterface.data["aviator/aircraft/id"].Data);
                Assert.Equal("Robinson R22 Beta II", XPInterface.data["aviator/aircraft/name"].Data);
                Assert.Equal("R22", XPInterface.data["aviator/aircraft/acf_filename"].Data);
                Assert.Equal("1", XPInterface.data["aviator/aircraft/helicopter"].Data);
                // An unknown id still redirects and keeps the previous aircraft selected.
                response = await client.GetAsync("/Home/SelectPlane/999?mode=PFD");
                Assert.Equal("/PFD", response.Headers.Location.OriginalString);
                Assert.Equal("R22", XPInterface.data["aviator/aircraft/acf_filename"].Data);

                // With the simulator reporting ICAO C172, two aircraft match, so the picker is
                // shown (totalCount 2) instead of a redirect.
                XPInterface.data["sim/aircraft/view/acf_ICAO"] = new DataRefElement { DataRef = "sim/aircraft/view/acf_ICAO", Data = "C172", ArraySize = 40 };
                var picker = await client.GetStringAsync("/Home/SelectPlane?mode=MFD");
                Assert.Contains("planeSelector", picker);
                // The mode is carried into the picker's links.
                Assert.Contains("?mode=MFD", picker);
                var list = await client.GetStringAsync("/Home/GetSelectedAircraftList?requireTotalCount=true");
                Assert.Contains("\"totalCount\":2", list);

                string acf;
                using (var db = new aviatorContext())
                    acf = db.Aircraft.First(a => a.Name == "Cessna 172SP G1000").AcfFile;
                // With this ACF chosen through Fwl, the same ambiguous ICAO now loads the G1000
                // directly.
                Assert.Equal("OK", await client.GetStringAsync("/Fwl/SelectedACF/" + System.Uri.EscapeDataString(acf)));
                response = await client.GetAsync("/Home/SelectPlane?mode=XPD");
                Assert.Equal("/XPD", response.Headers.Location.OriginalString);
                Assert.Equal("Cessna_172SP_G1000", XPInterface.data["aviator/aircraft/acf_filename"].Data);
            }
            finally
            {
                SkScConfig.licenseValid = false;
                // The Fwl choice and the fake ICAO are cleared so later tests in the collection
                // don't inherit them.
                SkScConfig.FWL_SelectedPlane = null;
                XPInterface.data.TryRemove("sim/aircraft/view/acf_ICAO", out _);
            }
        }
    }
}
