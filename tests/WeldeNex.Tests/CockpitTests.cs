using System.Linq;
using System.Net;
using System.Threading.Tasks;
using WeldeNex.Models;
using Xunit;

namespace WeldeNex.Tests
{
    [Collection("server")]
    public class CockpitTests
    {
        readonly Server server;
        public CockpitTests(Server server) { this.server = server; }

        public static readonly string[] Panels = { "Switches", "Radio", "Fuel", "View", "Weather", "SIM", "Music", "Airport", "EfisFuel", "Elevation", "WebFMC", "Engine", "Fpl", "Route", "ViewManager" };

        [Theory]
        [InlineData("PFD", "RoutePopup", "RouteWpInfo")]
        [InlineData("MFD")]
        [InlineData("XPD")]
        public async Task EveryPanelOfEachCockpitPageRenders(string page, params string[] extra)
        {
            SkScConfig.licenseValid = true;
            try
            {
                var client = server.Client();
                long id;
                using (var db = new aviatorContext()) id = db.Aircraft.First(a => a.Icao == "C172").Id;
                await client.GetAsync("/Home/SelectPlane/" + id + "?mode=" + page);
                var index = await client.GetAsync("/" + page + "/Index");
                Assert.Equal(HttpStatusCode.OK, index.StatusCode);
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
    }
}
