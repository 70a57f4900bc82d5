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
    /// <summary>
    /// All classes in the "server" collection share one Server, and xUnit runs them one at a time.
    /// Edits made here (the renamed aircraft, imported data, static flags) are seen by the tests
    /// that follow.
    /// </summary>
    [Collection("server")]
    public class ListsTests
    {
        readonly Server server;
        public ListsTests(Server server) { this.server = server; }

        /// <summary>
        /// Sets the static licence flag only for the call. The finally clears it even when run
        /// throws, so no later test inherits a valid licence.
        /// </summary>
        async Task<T> Licensed<T>(Func<HttpClient, Task<T>> run)
        {
            SkScConfig.licenseValid = true;
            try { return await run(server.Client()); }
            finally { SkScConfig.licenseValid = false; }
        }

        /// <summary>
        /// Sends the fields form-encoded: "key" plus a JSON "values" string holding only the
        /// changed fields, which is the shape the update and delete actions read.
        /// </summary>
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
                // Single: after the edit exactly one aircraft is a favourite, and it has the new
                // name.
                Assert.Equal("My Skyhawk", (string)favourites["data"].Single()["Name"]);

                // the thumbnail comes from the Aircraft folder, and no file from anywhere else
                string thumbnail = (string)list["data"].Single(a => (long)a["Id"] == id)["Thumbnail"];
                Assert.NotEmpty(await client.GetByteArrayAsync("/Aircraft/GetAircraftImage?id=" + Uri.EscapeDataString(thumbnail)));
                // Server writes appsettings.json into this folder, so the empty answer means the
                // action refused a path outside the Aircraft folder, not that the file is missing.
                Assert.Empty(await client.GetByteArrayAsync("/Aircraft/GetAircraftImage?id=" + Uri.EscapeDataString(Path.Combine(server.Folder, "appsettings.json"))));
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
                // Split yields one more piece than there are "ACF TOTAL time" lines. Only the
                // growth of this number matters, not its value.
                int imports = File.ReadAllText(log).Split("ACF TOTAL time").Length;
                // an update.inf left by an interrupted update
                File.WriteAllText(Path.Combine(server.Folder, "Data", "update.inf"), "Interrupted");
                var redirect = await client.GetAsync("/Airports/UpdateXPdata");
                Assert.Equal(HttpStatusCode.Redirect, redirect.StatusCode);
                var updated = Path.Combine(server.Folder, "Data", "updated.inf");
                // The redirect comes back before the work ends, so updated.inf is awaited for up
                // to 10 seconds.
                Assert.True(SpinWait.SpinUntil(() => File.Exists(updated), 10000));
                // the import goes on in the background with the aircraft; the log tells when it is done
                Assert.True(SpinWait.SpinUntil(() => File.ReadAllText(log).Split("ACF TOTAL time").Length > imports, 20000));
                // Removed so later tests in the collection do not find it.
                File.Delete(updated);
                using (var db = new aviatorContext())
                {
                    // These are the same counts as after the first import: reimporting replaces
                    // the rows rather than adding to them.
                    Assert.Equal(3, db.Airports.Count());
                    Assert.Equal(7, db.EarthNav.Count());
                    Assert.Equal(3, db.EarthFix.Count());
                    Assert.Equal(4, db.Runways.Count());
                }

                // a boundary ring of bezier nodes ends at its bezier close node, before the pavement
                string apt = Path.Combine(server.Folder, "apt.dat");
                // Written to the test folder, not the X-Plane folder, and passed straight to the
                // importer. Only the first coordinate pair of each node reaches Boundaries; the
                // bezier control points and the taxiway nodes after the close node are left out.
                File.WriteAllLines(apt, new[] { "I", "1100 Version", "", "1 100 0 0 KTST Test Field", "130 Airport Boundary",
                    "111 47.0 -122.0", "112 47.0 -121.9 47.01 -121.95", "114 47.1 -121.9 47.11 -121.95",
                    "110 1 0.25 0.00 Taxiway", "111 47.05 -121.95", "113 47.06 -121.96", "", "99" });
                try
                {
                    XPlaneFiles.Import_apt_dat(apt);
                    using (var db = new aviatorContext())
                        Assert.Equal("[{\"Item1\":47.0,\"Item2\":-122.0},{\"Item1\":47.0,\"Item2\":-121.9},{\"Item1\":47.1,\"Item2\":-121.9}]",
                            db.Airports.Single(a => a.Icao == "KTST").Boundaries);
                }
                finally
                {
                    // Reimports the default apt.dat so that later tests see the default airports
                    // again.
                    XPlaneFiles.Import_apt_dat(Path.Combine(server.XPlane, "Resources", "default scenery", "default apt dat", "Earth nav data", "apt.dat"));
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

                // The status is not checked here; the database row shows whether the edit was
                // saved.
                await client.SendAsync(Form(HttpMethod.Put, "/Fpl/UpdateFpl", new Dictionary<string, string> { ["key"] = id.ToString(), ["values"] = "{\"Description\":\"Boeing hop\"}" }));
                using (var db = new aviatorContext()) Assert.Equal("Boeing hop", db.Fpl.Single(f => f.Id == id).Description);

                await client.GetStringAsync("/Fpl/ActivateFPL?id=" + id);
                var route = JArray.Parse(await client.GetStringAsync("/Data/GetRouteWaypoints"));
                Assert.Equal(new[] { "KSEA", "SEA", "ELMAA", "KBFI" }, route.Select(w => (string)w["identifier"]));

                // a plan whose file is gone fails, and the active route stays
                long gone;
                using (var db = new aviatorContext())
                {
                    var row = new Fpl { Filename = "gone.fms" };
                    db.Fpl.Add(row);
                    db.SaveChanges();
                    // The Id is filled in by SaveChanges.
                    gone = row.Id;
                }
                Assert.Equal("false", await client.GetStringAsync("/Fpl/ActivateFPL?id=" + gone));
                // Still four waypoints: the failed activation left the KSEA-KBFI route active.
                Assert.Equal(4, JArray.Parse(await client.GetStringAsync("/Data/GetRouteWaypoints")).Count);
                // The row is removed so that the plan count after Scan4Fpl is the two plans plus
                // the new file.
                using (var db = new aviatorContext()) { db.Fpl.Remove(db.Fpl.Single(f => f.Id == gone)); db.SaveChanges(); }
                // route was read before the failed activation. Each waypoint carries its airport
                // row under metadata.
                Assert.Equal("Seattle Tacoma Intl", (string)route[0]["metadata"]["airport"]["Name"]);

                // the page drops ELMAA and saves the route under a new name
                route.RemoveAt(2);
                // "id" is the file name without .fms, and the route is sent as the JSON text of
                // the edited array.
                var save = await client.PostAsync("/Fpl/SaveFPLTo", new FormUrlEncodedContent(new Dictionary<string, string> { ["id"] = "KSEA-KBFI-direct", ["route_ActiveRoute_str"] = route.ToString() }));
                Assert.Equal(HttpStatusCode.OK, save.StatusCode);
                dynamic saved = XPlaneFiles.FMSLoad(Path.Combine(server.XPlane, "Output", "FMS plans", "KSEA-KBFI-direct.fms"));
                Assert.Equal("KSEA", (string)saved.departure);
                Assert.Equal("KBFI", (string)saved.destination);
                Assert.Equal(3, ((List<dynamic>)saved.waypoints).Count);
                Assert.Equal(3000.0, (double)saved.waypoints[1].altitude);
                // Saving also makes the saved route the active one, which now has three waypoints.
                Assert.Equal(3, JArray.Parse(await client.GetStringAsync("/Data/GetRouteWaypoints")).Count);
                await client.GetStringAsync("/Fpl/Scan4Fpl");
                // Scan4Fpl picks up the new file, so 2 plans become 3.
                Assert.Equal(3, (int)JObject.Parse(await client.GetStringAsync("/Fpl/GetFPLList?requireTotalCount=true"))["totalCount"]);

                using (var db = new aviatorContext()) id = db.Fpl.Single(f => f.Filename == "KSEA-KBFI-direct.fms").Id;
                var delete = await client.SendAsync(Form(HttpMethod.Delete, "/Fpl/DeleteFpl", new Dictionary<string, string> { ["key"] = id.ToString() }));
                Assert.Equal(HttpStatusCode.OK, delete.StatusCode);
                // Deleting moves the file into Data/route/deleted rather than erasing it, and
                // drops the row.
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
                    // Seeded straight into the database; no create action is used.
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
