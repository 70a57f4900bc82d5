using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using WeldeNex.Models;
using XPlaneConnector;
using Xunit;

namespace WeldeNex.Tests
{
    /// <summary>
    /// The shared "server" collection makes xUnit run these tests one after another, so the static
    /// state they change (XPInterface.data, SkScConfig.licenseValid) is never raced between tests.
    /// </summary>
    [Collection("server")]
    public class ExtrasTests
    {
        readonly Server server;
        public ExtrasTests(Server server) { this.server = server; }

        /// <summary>
        /// Puts a value into XPInterface.data as if X-Plane had sent it, so controllers can read it
        /// without a simulator link.
        /// </summary>
        static void Received(string dataref, float value) =>
            XPInterface.data[dataref] = new DataRefElement { DataRef = dataref, Value = value };

        /// <summary>
        /// Runs the body with a licence and with the C172 selected in PFD mode. The per-aircraft
        /// files checked below are read from XPInterface.GetCurrentACFFolder().
        /// </summary>
        async Task WithAircraft(Func<HttpClient, Task> run)
        {
            // Reset in the finally block, so later tests see an unlicensed app even when the body
            // throws.
            SkScConfig.licenseValid = true;
            try
            {
                var client = server.Client();
                long id;
                using (var db = new aviatorContext()) id = db.Aircraft.First(a => a.Icao == "C172").Id;
                // The response is not checked here. Only the selection's side effects on the
                // aircraft datarefs matter to the body.
                await client.GetAsync("/Home/SelectPlane/" + id + "?mode=PFD");
                await run(client);
            }
            finally { SkScConfig.licenseValid = false; }
        }

        [Fact]
        public async Task CameraViewsAreListedSavedAndDeleted()
        {
            await WithAircraft(async client =>
            {
                Assert.Contains("viewsPlane", await client.GetStringAsync("/View/Index"));
                Assert.Equal(7, JArray.Parse(await client.GetStringAsync("/Data/XPViews")).Count);
                // All six head axes are fed before the save, so every value the view stores is
                // 0.5, not only the x checked below.
                foreach (var axis in new[] { "x", "y", "z", "psi", "the", "phi" }) Received("sim/graphics/view/pilots_head_" + axis, 0.5f);
                // %20 is the space in "Copilot seat".
                await client.GetStringAsync("/Data/PlaneAddView/Copilot%20seat");
                var views = JArray.Parse(await client.GetStringAsync("/Data/PlaneViews"));
                Assert.Equal(0.5, (double)views.Single(v => (string)v["name"] == "Copilot seat")["pilots_head_x"]);
                // The view must also be written to the aircraft's views.data, not just kept in
                // memory.
                Assert.Contains("Copilot seat", File.ReadAllText(Path.Combine(XPInterface.GetCurrentACFFolder(), "views.data")));
                // Deleting goes by POST with a "key" form field, while adding is a GET with the
                // name in the route.
                await client.PostAsync("/Data/PlaneDeleteView", new FormUrlEncodedContent(new Dictionary<string, string> { ["key"] = "Copilot seat" }));
                Assert.DoesNotContain("Copilot seat", await client.GetStringAsync("/Data/PlaneViews"));
            });
        }

        [Fact]
        public async Task WeatherPresetsAreSavedListedAndDeleted()
        {
            await WithAircraft(async client =>
            {
                // Every weather dataref gets 0.25, so any of them stored in the preset,
                // rain_percent included, reads back 0.25.
                foreach (var d in XPInterface.WeatherDatarefs) Received(d, 0.25f);
                await client.GetStringAsync("/Data/WeatherPreset/Light%20rain");
                var preset = JArray.Parse(await client.GetStringAsync("/Data/WeatherPresets")).Single(p => (string)p["name"] == "Light rain");
                Assert.Equal(0.25, (double)preset["sim/weather/rain_percent"]);
                // The same route with deletePreset=true removes the preset instead of saving it.
                await client.GetStringAsync("/Data/WeatherPreset/Light%20rain?deletePreset=true");
                Assert.DoesNotContain("Light rain", await client.GetStringAsync("/Data/WeatherPresets"));
            });
        }

        [Fact]
        public async Task MusicFolderStationsAndAPlayableCopy()
        {
            await WithAircraft(async client =>
            {
                string music = Path.Combine(server.Folder, "Data", "music");
                Directory.CreateDirectory(Path.Combine(music, "rock"));
                // Only the .mp3 extension matters, not the content. notes.txt must not show up,
                // since the root listing below expects just "rock".
                File.WriteAllText(Path.Combine(music, "rock", "live.mp3"), "ID3");
                File.WriteAllText(Path.Combine(music, "notes.txt"), "not music");
                Assert.Contains("FileManager", await client.GetStringAsync("/Music/Index"));

                // The arguments are URL-escaped JSON, and an empty pathInfo lists the music root.
                var root = JObject.Parse(await client.GetStringAsync("/Music/MusicContent?command=GetDirContents&arguments=" + Uri.EscapeDataString("{\"pathInfo\":[]}")));
                Assert.Equal(new[] { "rock" }, root["result"].Select(i => (string)i["name"]));
                var rock = JObject.Parse(await client.GetStringAsync("/Music/MusicContent?command=GetDirContents&arguments=" + Uri.EscapeDataString("{\"pathInfo\":[{\"key\":\"rock\",\"name\":\"rock\"}]}")));
                // Keys use "/" between folder and file.
                Assert.Equal("rock/live.mp3", (string)rock["result"].Single()["key"]);

                // %7C is "|", the folder separator in this route. The reply is the file name of a
                // copy placed under wwwroot/music.
                string copy = await client.GetStringAsync("/Music/SelectMusic/rock%7Clive.mp3");
                Assert.EndsWith(".mp3", copy);
                Assert.True(File.Exists(Path.Combine(server.Folder, "wwwroot", "music", copy)));
                // A path that climbs out of the music folder with ".." gets an empty answer.
                Assert.Equal("", await client.GetStringAsync("/Music/SelectMusic/..%7C..%7Cappsettings.json"));

                var stations = JObject.Parse(await client.GetStringAsync("/Data/Music"));
                // Two Ambient stations are expected, and the order of categories is asserted as
                // well.
                Assert.Equal(new[] { "Ambient", "Ambient", "Jazz" }, stations["data"].Select(g => (string)g["Category"]));
            });
        }

        [Fact]
        public async Task EngineEditorSavesTheAircraftsGauges()
        {
            await WithAircraft(async client =>
            {
                Assert.Contains("engine-editor", await client.GetStringAsync("/EngineEditor/Index"));
                // The engine.data header carries this aircraft name.
                XPInterface.SetAviatorDataRef("aviator/aircraft/name", "Cessna 172SP");
                // "dato" holds the gauge list as a JSON string, not as form fields.
                await client.PostAsync("/EngineEditor/SaveEngineConfig", new FormUrlEncodedContent(new Dictionary<string, string>
                    { ["dato"] = "[{\"id\":\"RPM\",\"enginePosition\":1,\"dataref\":\"sim/cockpit2/engine/indicators/prop_speed_rpm\",\"max\":2800}]" }));
                string saved = File.ReadAllText(Path.Combine(XPInterface.GetCurrentACFFolder(), "engine.data"));
                Assert.Contains("\"max\":2800", saved);
                Assert.StartsWith("-- SkyScout engine data for Cessna 172SP", saved);
            });
        }

        [Fact]
        public async Task PassengersEditionsDataTemplateAndActiveEdition()
        {
            await WithAircraft(async client =>
            {
                Assert.Contains("pfx-editions", await client.GetStringAsync("/Pfx/Index"));
                var edition = JArray.Parse(await client.GetStringAsync("/Pfx/GetEditions")).Single();
                Assert.Equal("Default", (string)edition["folder"]);
                Assert.Equal("SkyScout Air", (string)JObject.Parse(await client.GetStringAsync("/Pfx/Data/" + (string)edition["data"]))["airline"]);
                Assert.Contains("default edition", await client.GetStringAsync("/Pfx/Template/" + (string)edition["template"]));
                Assert.Equal(3, JArray.Parse(await client.GetStringAsync("/Pfx/GetATC")).Count);
                // This file is resolved against the working directory, not server.Folder.
                string active = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot", "img", "pfx_active_edition.jpg");
                // File.Delete throws when the folder is missing but not when the file is. Deleting
                // first makes the check after SetEdition prove that the call wrote it.
                Directory.CreateDirectory(Path.GetDirectoryName(active));
                File.Delete(active);
                await client.GetStringAsync("/Pfx/SetEdition/" + (string)edition["image"]);
                Assert.True(File.Exists(active));
            });
        }

        [Fact]
        public async Task SettingsAreWrittenAndTheSwitchStatesSaved()
        {
            await WithAircraft(async client =>
            {
                // The "id" field carries the setting's value.
                await client.PostAsync("/Data/SetSetting", new FormUrlEncodedContent(new Dictionary<string, string> { ["group"] = "WEBFMC", ["setting"] = "URL", ["id"] = "http://localhost:8080" }));
                Assert.Equal("http://localhost:8080", SkScConfig.getSetting("WEBFMC", "URL", ""));
                Assert.Contains("http://localhost:8080", await client.GetStringAsync("/PFD/GetWebFMCPartial"));
                // Here the value (3) travels in the route, and group and setting in the query.
                await client.GetStringAsync("/Data/SetSettingInt/3?group=MAPS&setting=SELECTED_TEST");
                Assert.Equal("3", SkScConfig.getSetting("MAPS", "SELECTED_TEST", ""));

                // Every listed dataref is set to 1, so the saved status has a value for each.
                // Entries without a dataref are skipped.
                foreach (var entry in XPInterface.activeConfiguration) if ((string)entry.dataref != null) Received((string)entry.dataref, 1);
                foreach (var entry in XPInterface.activeSwitches) if ((string)entry.dataref != null) Received((string)entry.dataref, 1);
                await client.GetStringAsync("/Data/SaveDataStatus");
                var status = JObject.Parse(File.ReadAllText(Path.Combine(XPInterface.GetCurrentACFFolder(), "data_status.data")));
                // The status file stores the values as strings.
                Assert.Equal("1", (string)status["sim/cockpit/electrical/beacon_lights_on"]);
            });
        }
    }
}
