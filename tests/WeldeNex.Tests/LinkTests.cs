using System;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WeldeNex.Models;
using XPlaneConnector;
using Xunit;
using Connector = XPlaneConnector.XPlaneConnector;

namespace WeldeNex.Tests
{
    [Collection("server")]
    public class LinkTests
    {
        readonly Server server;
        public LinkTests(Server server) { this.server = server; }

        [Fact]
        public void ConnectorWritesXPlanePacketsAndKeepsOneElementPerSubscription()
        {
            using (var xp = new FakeXPlane())
            {
                // The connector is pointed straight at the fake's free port.
                var connector = new Connector("127.0.0.1", xp.Port);
                connector.Start(false);
                DataRefElement seen = null, text = null;
                connector.Subscribe("sim/flightmodel/position/latitude", 3, e => seen = e);
                connector.SubscribeAsString("sim/aircraft/view/acf_ICAO", 4, 1, e => text = e);

                var rref = xp.Next("RREF", p => FakeXPlane.Text(p, 13, 400) == "sim/flightmodel/position/latitude");
                // 413 bytes: the 5-byte header, freq, index, and a 400-byte name.
                Assert.Equal(413, rref.Length);
                // The frequency passed to Subscribe (3) sits at byte 5.
                Assert.Equal(3, BitConverter.ToInt32(rref, 5));
                xp.Reply(("sim/flightmodel/position/latitude", 47.5f));
                xp.ReplyString("sim/aircraft/view/acf_ICAO", "C17", 4);
                Assert.True(SpinWait.SpinUntil(() => seen != null && text != null, 15000));
                var first = seen;
                xp.Reply(("sim/flightmodel/position/latitude", 48f));
                Assert.True(SpinWait.SpinUntil(() => seen.Value == 48f, 15000));
                // A second value updates the same element in place, so there is one element per
                // subscription.
                Assert.Same(first, seen);
                Assert.Equal("C17", text.AsString());

                connector.QuitXPlane();
                xp.Next("QUIT");
                connector.Stop(1000);
                // Stopping unsubscribes by sending RREF with frequency 0.
                Assert.Equal(0, BitConverter.ToInt32(xp.Next("RREF", p => BitConverter.ToInt32(p, 5) == 0), 5));
            }
        }

        /// <summary>
        /// Sent as one complete text frame.
        /// </summary>
        static async Task Send(WebSocket ws, string json) =>
            await ws.SendAsync(Encoding.ASCII.GetBytes(json), WebSocketMessageType.Text, true, CancellationToken.None);

        /// <summary>
        /// Skips messages until one contains the text, throwing after 5 s in all. A message over
        /// 8192 bytes is read in parts, and each part is checked on its own.
        /// </summary>
        static async Task<string> ReceiveUntil(WebSocket ws, string text)
        {
            var buffer = new byte[8192];
            using (var timeout = new CancellationTokenSource(5000))
                while (true)
                {
                    var r = await ws.ReceiveAsync(buffer, timeout.Token);
                    var message = Encoding.ASCII.GetString(buffer, 0, r.Count);
                    if (message.Contains(text)) return message;
                }
        }

        [Fact]
        public async Task LiveLinkStreamsXPlaneValuesToThePageAndSendsItsCommands()
        {
            // Fixed at 49000, the port X-Plane listens on, since XPInterface.Start is given no
            // address or port.
            using (var xp = new FakeXPlane(49000))
            {
                XPInterface.Start(false);
                try
                {
                    // Reply waits for each subscription, so these values go out only once
                    // XPInterface has subscribed. The position lies at KSEA.
                    xp.Reply(("sim/flightmodel/position/latitude", 47.4630f), ("sim/flightmodel/position/longitude", -122.3080f),
                             ("sim/flightmodel/position/elevation", 131f), ("sim/flightmodel/position/true_psi", 180f),
                             ("sim/flightmodel/position/true_airspeed", 0f), ("sim/time/total_flight_time_sec", 100f));
                    xp.ReplyString("sim/aircraft/view/acf_ICAO", "C172", 40);
                    Assert.True(SpinWait.SpinUntil(() => XPInterface.data.ContainsKey("aviator/airport/from/name"), 15000));
                    Assert.Equal("KSEA", XPInterface.data["aviator/airport/from/name"].Data);
                    Assert.Equal("16L", XPInterface.data["aviator/airport/from/runway"].Data);

                    // a new flight (the flight time drops) forgets the airport, so the next tail number finds it again
                    float found = XPInterface.data["aviator/airport/from/name"].Value;
                    xp.Reply(("sim/time/total_flight_time_sec", 5f));
                    xp.ReplyString("sim/aircraft/view/acf_tailnum", "N172SP", 40);
                    // The name's Value rising shows that the lookup ran again after the flight
                    // time dropped from 100 to 5.
                    Assert.True(SpinWait.SpinUntil(() => XPInterface.data["aviator/airport/from/name"].Value > found, 15000));

                    // a page of another site may not open the socket; this server's own pages may
                    var foreign = server.Host.CreateWebSocketClient();
                    foreign.ConfigureRequest = r => r.Headers["Origin"] = "http://elsewhere.example";
                    // A foreign Origin makes the handshake fail, so connecting throws.
                    await Assert.ThrowsAnyAsync<InvalidOperationException>(() => foreign.ConnectAsync(new Uri(server.Host.BaseAddress, "ws"), CancellationToken.None));
                    var page = server.Host.CreateWebSocketClient();
                    page.ConfigureRequest = r => r.Headers["Origin"] = "http://localhost";
                    var ws = await page.ConnectAsync(new Uri(server.Host.BaseAddress, "ws"), CancellationToken.None);
                    // Streamed values arrive as JSON keyed by dataref name.
                    Assert.Contains("47.463", await ReceiveUntil(ws, "\"sim/flightmodel/position/latitude\""));

                    await Send(ws, "{\"type\":\"xpcommand\",\"text\":\"sim/operation/pause_toggle\"}");
                    xp.Next("CMND", p => FakeXPlane.Text(p, 5, 500) == "sim/operation/pause_toggle");
                    await Send(ws, "{\"type\":\"xpsetvalue\",\"dataref\":\"sim/cockpit/radios/com1_freq_hz\",\"value\":12180}");
                    // DREF: the float at byte 5 and the name from byte 9, padded to 500, so 509
                    // bytes.
                    var dref = xp.Next("DREF", p => FakeXPlane.Text(p, 9, 500) == "sim/cockpit/radios/com1_freq_hz");
                    Assert.Equal(509, dref.Length);
                    Assert.Equal(12180f, BitConverter.ToSingle(dref, 5));
                    await Send(ws, "{\"type\":\"xpsetstrvalue\",\"dataref\":\"sim/aircraft/view/acf_tailnum\",\"value\":\"N9\"}");
                    // A string value is set one character per DREF, so index 1 carries '9' of
                    // "N9".
                    xp.Next("DREF", p => FakeXPlane.Text(p, 9, 500) == "sim/aircraft/view/acf_tailnum[1]" && BitConverter.ToSingle(p, 5) == '9');
                    await Send(ws, "{\"type\":\"PRELAPT\",\"airport\":\"KBFI\"}");
                    // The airport id sits at byte 13, 8 bytes wide.
                    xp.Next("PREL", p => FakeXPlane.Text(p, 13, 8) == "KBFI");
                    await Send(ws, "{\"type\":\"PRELXY\",\"pos_lat\":47.5,\"pos_lon\":-122.3,\"pos_heading\":90,\"pos_altitude\":1000,\"pos_speed\":100}");
                    var prel = xp.Next("PREL", p => BitConverter.ToDouble(p, 29) == 47.5);
                    // 69 bytes, with the latitude double at byte 29 and the altitude double at 45.
                    Assert.Equal(69, prel.Length);
                    // The altitude is sent in metres: 1000 ft × 0.3048 = 304.8.
                    Assert.Equal(304.8, BitConverter.ToDouble(prel, 45), 3);

                    int before;
                    // Counting first lets the new row be found by skipping the rows already there.
                    using (var db = new aviatorContext()) before = db.Positions.Count();
                    await Send(ws, "{\"type\":\"FPOS\",\"pos_name\":\"Gate\",\"pos_airport\":\"KSEA\",\"pos_runway\":\"16L\"}");
                    Positions saved = null;
                    // read now and then, not in a tight loop, so the test's reads leave SQLite free for the write
                    Assert.True(SpinWait.SpinUntil(() =>
                    {
                        Thread.Sleep(200);
                        using (var db = new aviatorContext()) return (saved = db.Positions.OrderBy(p => p.Id).Skip(before).FirstOrDefault()) != null;
                    }, 15000));
                    // The position is saved from the streamed latitude, 47.4630.
                    Assert.Equal(47.463, (double)saved.Latitude, 3);

                    long acfId;
                    using (var db = new aviatorContext()) acfId = db.Aircraft.First(a => a.Icao == "R22").Id;
                    // Loading the R22 at the saved position sends ACFN with its path, then PREL at
                    // that latitude.
                    await Send(ws, "{\"type\":\"ACPR\",\"acf_id\":" + acfId + ",\"pos_id\":" + saved.Id + "}");
                    var acfn = xp.Next("ACFN");
                    Assert.Equal(165, acfn.Length);
                    // The relative .acf path is read from byte 9.
                    Assert.Equal("Aircraft/Robinson R22/R22.acf", FakeXPlane.Text(acfn, 9, 150));
                    xp.Next("PREL", p => Math.Abs(BitConverter.ToDouble(p, 29) - 47.463) < 0.001);
                    System.IO.File.WriteAllText(System.IO.Path.Combine(XPInterface.GetCurrentACFFolder(), "views.data"),
                        "[{\"name\":\"Wing\",\"pilots_head_x\":2.5,\"pilots_head_y\":1,\"pilots_head_z\":0,\"pilots_head_psi\":90,\"pilots_head_the\":0,\"pilots_head_phi\":0}]");
                    await Send(ws, "{\"type\":\"PLANEVIEW\",\"view_name\":\"Wing\"}");
                    // The view is applied as one DREF per head axis. The first (x = 2.5) and the
                    // last (phi) are checked.
                    Assert.Equal(2.5f, BitConverter.ToSingle(xp.Next("DREF", p => FakeXPlane.Text(p, 9, 500) == "sim/graphics/view/pilots_head_x"), 5));
                    xp.Next("DREF", p => FakeXPlane.Text(p, 9, 500) == "sim/graphics/view/pilots_head_phi");
                    await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                }
                finally
                {
                    // Stopped in the finally block so the link is not left running for the next
                    // tests.
                    XPInterface.Stop(2000);
                }
            }
        }
    
        [Fact]
        public async Task XPlaneStartRunsTheSimulatorsLinuxExecutable()
        {
            string marker = System.IO.Path.Combine(server.Folder, "xplane-started");
            string exe = System.IO.Path.Combine(server.XPlane, "X-Plane-x86_64");
            // A shell script where the executable is looked for. Running it writes the marker
            // file.
            System.IO.File.WriteAllText(exe, "#!/bin/sh\necho started > \"" + marker + "\"\n");
            // The execute bit lets the script run. This call works only on Unix.
            System.IO.File.SetUnixFileMode(exe, System.IO.UnixFileMode.UserRead | System.IO.UnixFileMode.UserWrite | System.IO.UnixFileMode.UserExecute);
            var ws = await server.Host.CreateWebSocketClient().ConnectAsync(new Uri(server.Host.BaseAddress, "ws"), CancellationToken.None);
            await Send(ws, "{\"type\":\"XPSTART\"}");
            // The process starts on its own, so the marker is polled for up to 5 s.
            Assert.True(SpinWait.SpinUntil(() => System.IO.File.Exists(marker), 5000));
            await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
        }
    }
}
