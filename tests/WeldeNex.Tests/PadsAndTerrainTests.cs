using System;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Commons.Music.Midi;
using NetGlobe;
using Newtonsoft.Json.Linq;
using XPlaneConnector;
using Xunit;

namespace WeldeNex.Tests
{
    [Collection("server")]
    public class PadsAndTerrainTests
    {
        readonly Server server;
        public PadsAndTerrainTests(Server server) { this.server = server; }

        [Fact]
        public async Task PadMessagesBecomeValuesAndPagesLightThePads()
        {
            // Set before Start, which reads it to pick the LPD8 port.
            Environment.SetEnvironmentVariable("MIDI_PORTS", "LPD8");
            SkScPadsCore.Start();
            Assert.True(SkScPadsCore.padControllerRunning);
            Assert.True(SkScPadsCore.padControllerActive);
            var output = StandInMidiAccess.OpenOutputs["LPD8"];
            Assert.Equal(256, output.Sent.Count);   // every pad turned off at start
            // Cleared so the counts below include only replies to this test's messages.
            output.Sent.Clear();

            // 176 is a MIDI control change on channel 1, for controller 3 with value 64. The value
            // lands as text in the pad's dataref.
            StandInMidiAccess.OpenInputs["LPD8"].Receive(176, 3, 64);
            Assert.Equal("64", XPInterface.data["aviator/pads/L/3"].Data);

            var ws = await server.Host.CreateWebSocketClient().ConnectAsync(new Uri(server.Host.BaseAddress, "ws"), CancellationToken.None);
            float before = XPInterface.data["aviator/pads/L/3"].Value;
            await ws.SendAsync(Encoding.ASCII.GetBytes("{\"type\":\"SETPADON\",\"device\":\"L\",\"controller\":3}"), WebSocketMessageType.Text, true, CancellationToken.None);
            Assert.True(SpinWait.SpinUntil(() => output.Sent.Count == 2 && XPInterface.data["aviator/pads/L/3"].Data == "1", 15000));
            // 144 is a MIDI note on for pad 3; it is the first of the two messages.
            Assert.Equal(new byte[] { 144, 3, 1 }, output.Sent.First());
            Assert.True(XPInterface.data["aviator/pads/L/3"].Value > before);   // the pages are sent the change

            await ws.SendAsync(Encoding.ASCII.GetBytes("{\"type\":\"SETPAD\",\"device\":\"L\",\"controller\":3,\"status\":false}"), WebSocketMessageType.Text, true, CancellationToken.None);
            Assert.True(SpinWait.SpinUntil(() => output.Sent.Count == 4 && XPInterface.data["aviator/pads/L/3"].Data == "127", 15000));
            // 128 is a MIDI note off for pad 3; it is the third message sent.
            Assert.Equal(new byte[] { 128, 3, 0x7f }, output.Sent.ElementAt(2));
            await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
        }

        /// <summary>
        /// The order matters because MakeTiles places each tile by its index: four tiles per band
        /// from west to east, and four bands from north to south.
        /// </summary>
        static readonly string[] Tiles = { "a10g", "b10g", "c10g", "d10g", "e10g", "f10g", "g10g", "h10g", "i10g", "j10g", "k10g", "l10g", "m10g", "n10g", "o10g", "p10g" };

        /// <summary>The sixteen GLOBE tiles at their real sizes, sparse, with a few elevations written in.</summary>
        static string MakeTiles(params (int tile, float lat, float lon, short metres)[] values)
        {
            string folder = Path.Combine(Path.GetTempPath(), "globe-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < 16; i++)
            {
                // Tiles hold 120 cells per degree. The outer bands are 4800 rows (40 degrees), the
                // middle ones 6000 rows (50 degrees), and all are 10800 columns (90 degrees).
                int rows = i < 4 || i > 11 ? 4800 : 6000;
                using (var f = new FileStream(Path.Combine(folder, Tiles[i]), FileMode.Create))
                {
                    // Two bytes per cell, and unwritten cells read as 0. Tile 0 is 2 × 4800 ×
                    // 10800 = 103,680,000 bytes.
                    f.SetLength(2L * rows * 10800);
                    foreach (var v in values.Where(v => v.tile == i))
                    {
                        int north = i < 4 ? 90 : i < 8 ? 50 : i < 12 ? 0 : -50, west = -180 + 90 * (i % 4);
                        // The row is clamped to the last row. Latitude 50 in tile 0 gives (90 −
                        // 50) × 120 = 4800, clamped to 4799; latitude 49.999 in tile 4 gives row
                        // 0.
                        int row = Math.Min(rows - 1, (int)((north - v.lat) * 120)), column = (int)((v.lon - west) * 120);
                        f.Position = 2L * (row * 10800L + column);
                        // Little-endian: the low byte is written first.
                        f.Write(new[] { (byte)v.metres, (byte)(v.metres >> 8) }, 0, 2);
                    }
                }
            }
            return folder;
        }

        [Fact]
        public async Task ElevationProfileAheadOfTheAircraftComesFromTheTiles()
        {
            const float lat = 47.463f, lon = -122.308f;
            // Bearing π is due south, matching true_psi 180 below. The points lie at 1 and 2 in
            // the same distance unit that t_distance uses.
            var ahead = NetGlobeRepository.FindPointAtDistanceFrom(new NetGlobeRepository.GeoLocation { Latitude = lat, Longitude = lon }, Math.PI, 1.0);
            var further = NetGlobeRepository.FindPointAtDistanceFrom(new NetGlobeRepository.GeoLocation { Latitude = lat, Longitude = lon }, Math.PI, 2.0);
            string folder = MakeTiles((4, lat, lon, 120), (4, (float)ahead.Latitude, (float)ahead.Longitude, 300),
                                      (4, (float)further.Latitude, (float)further.Longitude, -500),   // GLOBE's missing value
                                      (0, 50f, -180f, 77), (4, 49.999f, -180f, 66));                  // both sides of a tile edge
            SkScConfig.licenseValid = true;
            try
            {
                NetGlobeRepository.init(folder);

                // Latitude 50 resolves to tile 0's last row, and 49.999 to tile 4's first row.
                Assert.Equal(77, NetGlobeRepository.get_elevation(50f, -180f));
                Assert.Equal(66, NetGlobeRepository.get_elevation(49.999f, -180f));
                // The -500 missing value reads back as 0.
                Assert.Equal(0, NetGlobeRepository.get_elevation((float)further.Latitude, (float)further.Longitude));

                XPInterface.data["sim/flightmodel/position/latitude"] = new DataRefElement { DataRef = "sim/flightmodel/position/latitude", Value = lat };
                XPInterface.data["sim/flightmodel/position/longitude"] = new DataRefElement { DataRef = "sim/flightmodel/position/longitude", Value = lon };
                XPInterface.data["sim/flightmodel/position/true_psi"] = new DataRefElement { DataRef = "sim/flightmodel/position/true_psi", Value = 180 };
                var profile = JArray.Parse(await server.Client().GetStringAsync("/Data/GetElevationData?t_distance=3&t_resolution=0.2")).Select(v => (double)v).ToArray();
                // 3 / 0.2 gives 15 samples, so index 5 is 1.0 ahead and index 10 is 2.0 ahead, the
                // two points written above.
                Assert.Equal(15, profile.Length);
                // Metres come back as feet: 120 × 3.28084 ≈ 393.7.
                Assert.Equal(120 * 3.28084, profile[0], 1);
                Assert.Equal(300 * 3.28084, profile[5], 1);
                Assert.Equal(0, profile[10]);
                Assert.Contains("elevation_canvas", await server.Client().GetStringAsync("/PFD/GetElevationPartial"));
            }
            finally
            {
                SkScConfig.licenseValid = false;
                // The position datarefs are shared static state; removing them keeps later tests
                // from reading this position.
                foreach (var d in new[] { "latitude", "longitude", "true_psi" }) XPInterface.data.TryRemove("sim/flightmodel/position/" + d, out _);
                Directory.Delete(folder, true);
            }
        }
    }
}
