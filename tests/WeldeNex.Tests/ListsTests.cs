using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using WeldeNex.Models;
using Xunit;

namespace WeldeNex.Tests
{
    [Collection("server")]
    public class ListsTests
    {
        readonly Server server;
        public ListsTests(Server server) { this.server = server; }

        async Task<T> Licensed<T>(Func<HttpClient, Task<T>> run)
        {
            SkScConfig.licenseValid = true;
            try { return await run(server.Client()); }
            finally { SkScConfig.licenseValid = false; }
        }

        static HttpRequestMessage Form(HttpMethod method, string url, Dictionary<string, string> fields) =>
            new HttpRequestMessage(method, url) { Content = new FormUrlEncodedContent(fields) };

        [Fact]
        public async Task AircraftGridListsAndSavesAnEdit()
        {
            await Licensed(async client =>
            {
                Assert.Contains("AircraftGrid", await client.GetStringAsync("/Aircraft/Index"));
                var list = JObject.Parse(await client.GetStringAsync("/Aircraft/GetAircraftList?requireTotalCount=true"));
                Assert.Equal(3, (int)list["totalCount"]);
                long id = (long)list["data"].Single(a => (string)a["Name"] == "Cessna 172SP G1000")["Id"];
                var put = await client.SendAsync(Form(HttpMethod.Put, "/Aircraft/UpdateAircraft",
                    new Dictionary<string, string> { ["key"] = id.ToString(), ["values"] = "{\"Name\":\"My Skyhawk\",\"Favorite\":1}" }));
                Assert.Equal(HttpStatusCode.OK, put.StatusCode);
                var favourites = JObject.Parse(await client.GetStringAsync("/Aircraft/GetFavAircraftList?requireTotalCount=true"));
                Assert.Equal("My Skyhawk", (string)favourites["data"].Single()["Name"]);
                return 0;
            });
        }

        [Fact]
        public async Task AirportsListAndReimportKeepTheCounts()
        {
            await Licensed(async client =>
            {
                Assert.Contains("airportTabs", await client.GetStringAsync("/Airports/Index"));
                var list = JObject.Parse(await client.GetStringAsync("/Data/GetAirportList?requireTotalCount=true"));
                Assert.Equal(3, (int)list["totalCount"]);

                string log = Path.Combine(server.Folder, "Data", "Log.txt");
                int imports = File.ReadAllText(log).Split("ACF TOTAL time").Length;
                var redirect = await client.GetAsync("/Airports/UpdateXPdata");
                Assert.Equal(HttpStatusCode.Redirect, redirect.StatusCode);
                var updated = Path.Combine(server.Folder, "Data", "updated.inf");
                Assert.True(SpinWait.SpinUntil(() => File.Exists(updated), 10000));
                // the import goes on in the background with the aircraft; the log tells when it is done
                Assert.True(SpinWait.SpinUntil(() => File.ReadAllText(log).Split("ACF TOTAL time").Length > imports, 20000));
                File.Delete(updated);
                using (var db = new aviatorContext())
                {
                    Assert.Equal(3, db.Airports.Count());
                    Assert.Equal(7, db.EarthNav.Count());
                    Assert.Equal(3, db.EarthFix.Count());
                    Assert.Equal(4, db.Runways.Count());
                }
                return 0;
            });
        }

        [Fact]
        public async Task FlightPlansAreEditedActivatedSavedAndDeleted()
        {
            await Licensed(async client =>
            {
                Assert.Contains("FplGrid", await client.GetStringAsync("/Fpl/Index"));
                var plans = JObject.Parse(await client.GetStringAsync("/Fpl/GetFPLList?requireTotalCount=true"));
                Assert.Equal(2, (int)plans["totalCount"]);
                long id = (long)plans["data"].First(p => (string)p["Filename"] == "KSEA-KBFI.fms")["Id"];

                await client.SendAsync(Form(HttpMethod.Put, "/Fpl/UpdateFpl", new Dictionary<string, string> { ["key"] = id.ToString(), ["values"] = "{\"Description\":\"Boeing hop\"}" }));
                using (var db = new aviatorContext()) Assert.Equal("Boeing hop", db.Fpl.Single(f => f.Id == id).Description);

                await client.GetStringAsync("/Fpl/ActivateFPL?id=" + id);
                var route = JArray.Parse(await client.GetStringAsync("/Data/GetRouteWaypoints"));
                Assert.Equal(new[] { "KSEA", "SEA", "ELMAA", "KBFI" }, route.Select(w => (string)w["identifier"]));
                Assert.Equal("Seattle Tacoma Intl", (string)route[0]["metadata"]["airport"]["Name"]);

                // the page drops ELMAA and saves the route under a new name
                route.RemoveAt(2);
                var save = await client.PostAsync("/Fpl/SaveFPLTo", new FormUrlEncodedContent(new Dictionary<string, string> { ["id"] = "KSEA-KBFI-direct", ["route_ActiveRoute_str"] = route.ToString() }));
                Assert.Equal(HttpStatusCode.OK, save.StatusCode);
                dynamic saved = XPlaneFiles.FMSLoad(Path.Combine(server.XPlane, "Output", "FMS plans", "KSEA-KBFI-direct.fms"));
                Assert.Equal("KSEA", (string)saved.departure);
                Assert.Equal("KBFI", (string)saved.destination);
                Assert.Equal(3, ((List<dynamic>)saved.waypoints).Count);
                Assert.Equal(3000.0, (double)saved.waypoints[1].altitude);
                Assert.Equal(3, JArray.Parse(await client.GetStringAsync("/Data/GetRouteWaypoints")).Count);
                await client.GetStringAsync("/Fpl/Scan4Fpl");
                Assert.Equal(3, (int)JObject.Parse(await client.GetStringAsync("/Fpl/GetFPLList?requireTotalCount=true"))["totalCount"]);

                using (var db = new aviatorContext()) id = db.Fpl.Single(f => f.Filename == "KSEA-KBFI-direct.fms").Id;
                var delete = await client.SendAsync(Form(HttpMethod.Delete, "/Fpl/DeleteFpl", new Dictionary<string, string> { ["key"] = id.ToString() }));
                Assert.Equal(HttpStatusCode.OK, delete.StatusCode);
                Assert.True(File.Exists(Path.Combine(server.Folder, "Data", "route", "deleted", "KSEA-KBFI-direct.fms")));
                Assert.False(File.Exists(Path.Combine(server.XPlane, "Output", "FMS plans", "KSEA-KBFI-direct.fms")));
                using (var db = new aviatorContext()) Assert.False(db.Fpl.Any(f => f.Id == id));
                return 0;
            });
        }

        [Fact]
        public async Task PositionsAreListedEditedAndDeleted()
        {
            await Licensed(async client =>
            {
                long id;
                using (var db = new aviatorContext())
                {
                    var p = new Positions { Name = "Gate A", Latitude = 47.44, Longitude = -122.30, Elevation = 130, Psi = 180, Speed = 0, TypeStart = 6 };
                    db.Positions.Add(p);
                    db.SaveChanges();
                    id = p.Id;
                }
                Assert.Contains("PositionsGrid", await client.GetStringAsync("/Positions/Index"));
                var list = JObject.Parse(await client.GetStringAsync("/Positions/GetPositionsList"));
                Assert.Equal("Gate A", (string)list["data"].Single(p => (long)p["Id"] == id)["Name"]);

                var put = await client.SendAsync(Form(HttpMethod.Put, "/Positions/UpdatePosition", new Dictionary<string, string> { ["key"] = id.ToString(), ["values"] = "{\"Name\":\"Gate B\"}" }));
                Assert.Equal(HttpStatusCode.OK, put.StatusCode);
                using (var db = new aviatorContext()) Assert.Equal("Gate B", db.Positions.Single(p => p.Id == id).Name);
                await client.SendAsync(Form(HttpMethod.Delete, "/Positions/DeletePosition", new Dictionary<string, string> { ["key"] = id.ToString() }));
                using (var db = new aviatorContext()) Assert.False(db.Positions.Any(p => p.Id == id));

                // the test host hands the server's error to the caller, where Kestrel answers 500
                await Assert.ThrowsAsync<InvalidOperationException>(() => client.SendAsync(Form(HttpMethod.Delete, "/Positions/DeletePosition", new Dictionary<string, string> { ["key"] = "9999" })));
                return 0;
            });
        }
    }
}
