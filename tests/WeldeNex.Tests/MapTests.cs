using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WeldeNex.Tests
{
    [Collection("server")]
    public class MapTests
    {
        readonly Server server;
        public MapTests(Server server) { this.server = server; }

        /// <summary>
        /// Builds bounds in the map's southWest/northEast shape, escaped to go in the query string
        /// as dato.
        /// </summary>
        static string Bounds(double south, double west, double north, double east) =>
            Uri.EscapeDataString($"{{\"_southWest\":{{\"lat\":{south},\"lng\":{west}}},\"_northEast\":{{\"lat\":{north},\"lng\":{east}}}}}");

        [Fact]
        public async Task MapPageShowsTheBaseMapsAndItsActionsSendWhatIsInViewOncePerSession()
        {
            SkScConfig.licenseValid = true;
            try
            {
                // The once-per-session rule depends on the session cookie. A plain Client would
                // start a new session on every request, and the second GetAirports would not come
                // back empty.
                var client = server.SessionClient();
                var page = await client.GetStringAsync("/Map/Index");
                Assert.Contains("OpenStreetMap", page);
                Assert.Contains("mapInit(\"_MAP\")", page);

                string seattle = Bounds(47.3, -122.5, 47.6, -122.2);
                async Task<JArray> Get(string action, string bounds) => JArray.Parse(await client.GetStringAsync("/Map/" + action + "?dato=" + bounds));
                Assert.Equal(new[] { "KBFI", "KRNT", "KSEA" }, (await Get("GetAirports", seattle)).Select(a => (string)a["Icao"]).OrderBy(i => i));
                // Same bounds again: airports already sent in this session are not sent a second
                // time.
                Assert.Empty(await Get("GetAirports", seattle));
                Assert.Equal(4, (await Get("GetRunways", seattle)).Count);
                Assert.Equal(3, (await Get("GetIls", seattle)).Count);
                Assert.Equal(new[] { "SEA" }, (await Get("GetVorDme", seattle)).Select(n => (string)n["Identifier"]));
                Assert.Equal(3, (await Get("GetFixes", Bounds(47.3, -122.5, 47.7, -122.2))).Count);
                // reopening the page starts the session's map afresh
                await client.GetStringAsync("/Map/Index");
                // Bounds narrowed so that only KSEA lies inside.
                Assert.Equal("KSEA", (string)(await Get("GetAirports", Bounds(47.4, -122.4, 47.5, -122.25))).Single()["Icao"]);

                var fix = JArray.Parse(await client.GetStringAsync("/Map/GetFixByID?dato=" + Uri.EscapeDataString("{\"latitude\":47.5,\"longitude\":-122.4,\"identifier\":\"SEAWA\"}")));
                Assert.Equal(47.5, (double)fix.Single()["Latitude"]);
                Assert.Equal(4, JArray.Parse(await client.GetStringAsync("/Map/GetBoundary/KSEA")).Count);

                var full = JObject.Parse(await client.GetStringAsync("/Map/GetFullAirportData/KSEA"));
                Assert.Equal(2, full["runways"].Count());
                Assert.Equal(new[] { "16L", "34R" }, full["ils"].Select(i => (string)i["Runway"]).OrderBy(r => r));
                Assert.True((bool)full["runways"].First(r => (string)r["RunwayA"] == "16L")["rwyA_hasILS"]);
                Assert.Equal("SEA", (string)full["vordme"][0]["Identifier"]);

                // Answers with the chosen map number, which the next Index renders as selectedMap.
                Assert.Equal("2", await client.GetStringAsync("/Map/SetSelectedMap/2?sufix=_MAP"));
                Assert.Contains("var selectedMap = 2;", await client.GetStringAsync("/Map/Index"));
            }
            finally
            {
                SkScConfig.licenseValid = false;
            }
        }
    }
}
