/*
 * Streams simulator dataref values to browser clients over WebSockets and carries their JSON
 * commands back into the simulator. Map installs WebSocket middleware with a 120-second keep-alive
 * and a 4096-byte receive buffer, and Acceptor turns each WebSocket request whose Origin header is
 * absent or matches this host into a SocketHandler. The constructor starts a dedicated thread
 * running ProcessThread, which pushes values to the client, while Acceptor awaits EchoLoop, which
 * reads commands and forwards them to XPInterface, SkScPadsCore or XPlaneFiles. Both loops use the
 * same socket and the session key stored under "Aviator_Session", and each stops once the socket
 * leaves the Open state.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using XPlaneConnector;

namespace WeldeNex
{
    /// <summary>
    /// One instance serves one WebSocket connection, with a push loop on its own thread and a
    /// receive loop on the request's task, both writing to or reading from the same socket.
    /// </summary>
    public class SocketHandler
    {
        /// <summary>
        /// Checked by the push thread before each pass; volatile so a write from another thread is
        /// seen without caching.
        /// </summary>
        private volatile bool _shouldStop;
        public Thread mainThread;

        /// <summary>
        /// Used both as the middleware ReceiveBufferSize and as the size of EchoLoop's receive
        /// buffer, so one ReceiveAsync call returns at most 4096 bytes.
        /// </summary>
        public const int BufferSize = 4096;

        private WebSocket socket;
        private HttpContext contexto;

        
        private object _lock = new object();


        /// <summary>
        /// Only Acceptor creates instances. The push thread starts as soon as socket and context
        /// are stored, so ProcessThread runs alongside the EchoLoop that Acceptor awaits next. An
        /// exception here is logged and swallowed, so Acceptor still gets an instance.
        /// </summary>
        private SocketHandler(WebSocket socket, HttpContext hc)
        {
            try
            {
                this.socket = socket;
                contexto = hc;

                string atkey = contexto.Session.GetString("Aviator_Session");

                mainThread = new Thread(new ThreadStart(ProcessThread));
                mainThread.Start();
            }
            catch (Exception ex)
            {
                SkScLogger.LogException(ex, "SocketHandler Creator", "ERROR");
            }
        }

        /// <summary>
        /// Resolves or creates the per-session cache, then every pass walks all datarefs, compares
        /// each with the cached value and sends the changed ones as JSON. A pass repeats about
        /// every 10 ms until the socket closes.
        /// </summary>
        public void ProcessThread()
        {
            SkSc_Session s = null;

            try
            {
                var atkey = contexto.Session.GetString("Aviator_Session");
                s = SkSc_Sessions.GetSession(atkey);

                // No session under the stored key: a new one is made, and its key is written back
                // to the HTTP session only when AddSession reports success.
                if (s == null)
                {
                    s = new SkSc_Session();

                    if(SkSc_Sessions.AddSession(s))
                        contexto.Session.SetString("Aviator_Session", s.key); 
                }

                s.ClearSession();
            }
            catch (Exception ex)
            {
                // When the lookup throws before s is assigned, s stays null and the loop below
                // exits on its first check, so nothing is pushed on this connection.
                SkScLogger.LogException(ex, "SocketHandler GetSession", "ERROR");
            }

            while (!_shouldStop)
            {                
                if (s == null || socket.State!=WebSocketState.Open)
                    break;

                try
                {
                    // Timestamp used only to log how long a refresh pass took.
                    var Start = DateTime.Now;
                    foreach (DataRefElement dataref in XPInterface.data.Values)
                    {
                        bool needs_resend = false;
                                                
                        // First sighting of a dataref on this session: scalars are cached as
                        // Value, arrays as their AsString text, and the dataref is always marked
                        // for sending even if storing it failed.
                        if (!s.userData.ContainsKey(dataref.DataRef))
                        {
                            if (dataref.ArraySize == 1)
                            {

                                try
                                {
                                    if (!s.userData.ContainsKey(dataref.DataRef))
                                        s.userData[dataref.DataRef] = dataref.Value;
                                }
                                catch { }
                            } else
                            {
                                try
                                {
                                    if (!s.userData.ContainsKey(dataref.DataRef))
                                        s.userData[dataref.DataRef] = dataref.AsString();
                                }
                                catch { }
                            }                            
                            needs_resend = true;
                        } else
                        {
                            try
                            {
                                if (dataref.ArraySize == 1)
                                {
                                    // Exact float inequality, so any change triggers a send:
                                    // cached 1.5 and new 1.5 sends nothing, new 1.50001 sends and
                                    // replaces the cache. The cast needs the cached object to be a
                                    // float; if it throws, the catch leaves needs_resend false.
                                    needs_resend = (float)s.userData[dataref.DataRef] != dataref.Value;
                                    if (needs_resend)
                                        s.userData[dataref.DataRef] = dataref.Value;
                                } else
                                {
                                    // Arrays are compared by their string form, so a change in any
                                    // element yields a different string and a send.
                                    needs_resend = Convert.ToString(s.userData[dataref.DataRef]) != dataref.AsString();
                                    if (needs_resend)
                                        s.userData[dataref.DataRef] = dataref.AsString();
                                }
                            }
                            catch { }
                        }

                        // A pending refresh forces every dataref to be sent in this pass, changed
                        // or not.
                        if (needs_resend || s.isToRefreshSession)
                        {
                            // The whole DataRefElement is serialized, giving one text message per
                            // dataref.
                            var asJSON = JsonConvert.SerializeObject(dataref);
                            // Using the string length as the byte count holds because ASCII
                            // encoding gives exactly one byte per character.
                            ArraySegment<Byte> buf = new ArraySegment<byte>(Encoding.ASCII.GetBytes(asJSON), 0, asJSON.Length);
                            // One send at a time: the next starts once this one is done.
                            socket.SendAsync(buf, WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
                        }

                        // Yields the rest of the time slice between datarefs so other threads can
                        // run during a long pass.
                        Thread.Sleep(0);
                    }

                    // The flag is cleared only after a pass finishes; if the pass throws midway,
                    // the flag stays set and the next pass resends everything again.
                    if (s.isToRefreshSession) { 
                        s.isToRefreshSession = false;
                        TimeSpan t_loop = DateTime.Now - Start;
                        SkScLogger.Log("SocketHandler loop " + s.key + " - " + XPInterface.data.Values.Count.ToString() + " / " + t_loop.TotalMilliseconds, "INFO");
                    }
                } catch (Exception ex)
                {
                    SkScLogger.LogException(ex, "SocketHandler ProcessThread", "ERROR");
                }

                // Pause between passes; a change reaches the client after about 10 ms plus the
                // pass time.
                Thread.Sleep(10);
            }

        }

        /// <summary>
        /// Runs on the request's task until the socket leaves Open: each received message is
        /// decoded, parsed as JSON and dispatched on its "type" field.
        /// </summary>
        private async Task EchoLoop()
        {
            string session = contexto.Session.GetString("Aviator_Session");
            SkSc_Session s = SkSc_Sessions.GetSession(session);

            byte[] buffer = new byte[BufferSize];
            var seg = new ArraySegment<byte>(buffer);
            bool ws_error = false;

            WebSocketReceiveResult incoming = null;

            while (socket.State == WebSocketState.Open)
            {
                try
                {
                    // A failed receive sets ws_error so that message is skipped; the loop then
                    // rechecks the socket state and receives again if it is still Open.
                    ws_error = false;
                    try
                    {
                        incoming = await socket.ReceiveAsync(seg, CancellationToken.None);
                    }
                    catch
                    {
                        ws_error = true;
                    }

                    if (!ws_error && incoming!= null)
                    {
                        // Only incoming.Count bytes are decoded, so stale bytes from earlier,
                        // longer messages in the shared buffer are ignored.
                        byte[] buf = new byte[incoming.Count];
                        Array.Copy(seg.ToArray(), 0, buf, 0, incoming.Count);
                        var comando = Encoding.Default.GetString(buf).TrimEnd('\0');

                        // A zero-length message, such as a close frame, decodes to an empty string
                        // and is skipped; the state is then no longer Open and the loop ends.
                        if (comando != string.Empty)
                        {
                            // Invalid JSON throws here and is logged by the outer catch; a missing
                            // "type" yields null, which matches no case below.
                            dynamic command_js = JsonConvert.DeserializeObject(comando);
                            string command_type = command_js.type;
                            // PING messages leave no log line, while every other typed command is
                            // logged with its full text.
                            if (command_type != null && command_type != "PING")
                            {
                                SkScLogger.Log("Command received " + comando, "INFO");
                            }

                            // Types matching no case are ignored without a reply.
                            switch (command_type) {
                                case "xpcommand":
                                    string texto = command_js.text;
                                    XPInterface.SendCommand(texto);
                                    break;
                                case "xpsetvalue":
                                    string dataref = command_js.dataref;
                                    // The dynamic value is converted to float; a value that can't
                                    // be converted throws and is logged below.
                                    float value = command_js.value;
                                    XPInterface.SetDataRefValue(dataref,value);
                                    break;
                                case "xpsetstrvalue":
                                    string dataref2 = command_js.dataref;
                                    string value2 = command_js.value;
                                    XPInterface.SetDataRefValue(dataref2, value2);
                                    break;
                                case "SCRS":
                                    XPInterface.syncCRS();
                                    break;
                                case "SLIV":
                                    XPInterface.setLivery();
                                    break;
                                case "ACFN":
                                    int acf_id = command_js.acf_id;
                                    // ACFN, PREL and ACPR pass 0 as the index argument, where
                                    // ACPR2 passes the client's acf_idx.
                                    XPInterface.ACFN(acf_id, 0);
                                    break;
                                case "PREL":
                                    int pos_id = command_js.pos_id;
                                    XPInterface.PREL(pos_id,0);
                                    break;
                                case "PRELXY":
                                    double pos_lat = (double)command_js.pos_lat;
                                    double pos_lon = (double)command_js.pos_lon;
                                    double pos_heading = (double)command_js.pos_heading;
                                    double pos_altitude = (double)command_js.pos_altitude;
                                    double pos_speed = (double)command_js.pos_speed;
                                    // Feet to metres and knots to metres per second: 1000 ft gives
                                    // 304.8 m, and 100 kt gives 51.4444 m/s.
                                    double pos_altitude_m = pos_altitude * 0.3048;
                                    double pos_speed_m = pos_speed * 0.514444;
                                    XPInterface.PREL(pos_lat,pos_lon,pos_heading,pos_altitude_m,pos_speed_m,6,0);
                                    break;
                                case "PRELAPT":
                                    string airport = command_js.airport;
                                    XPInterface.PREL(airport,0,0,0);
                                    break;
                                // The aircraft is set before the position, in that order.
                                case "ACPR":
                                    int acf_id2 = command_js.acf_id;
                                    int pos_id2 = command_js.pos_id;
                                    XPInterface.ACFN(acf_id2, 0);
                                    XPInterface.PREL(pos_id2,0);
                                    break;
                                case "ACPR2":
                                    int acf_id3 = command_js.acf_id;
                                    int pos_id3 = command_js.pos_id;
                                    int acf_idx = command_js.acf_idx;
                                    XPInterface.ACFN(acf_id3, acf_idx);
                                    XPInterface.PREL(pos_id3, acf_idx);
                                    break;
                                case "FPOS":
                                    string pos_name = command_js.pos_name;
                                    string pos_descrip = command_js.pos_descrip;
                                    string pos_url = command_js.pos_url;
                                    string pos_country = command_js.pos_country;
                                    string pos_city = command_js.pos_city;
                                    string pos_airport = command_js.pos_airport;
                                    string pos_runway = command_js.pos_runway;
                                    // A missing or empty URL is replaced by the default image path
                                    // before FPOS is called.
                                    if (String.IsNullOrEmpty(pos_url)) {
                                        pos_url = "img\\position.png";
                                    }
                                    XPInterface.FPOS(pos_name,pos_descrip,pos_url,pos_country,pos_city,pos_airport,pos_runway);
                                    break;
                                case "XPSTART":
                                    XPlaneFiles.Start_XPlane();
                                    break;
                                case "PLANEVIEW":
                                    string view_name = command_js.view_name;
                                    XPInterface.SetPlaneView(view_name);
                                    break;
                                case "SETPAD":
                                    // Builds the pad key, e.g. device "pad1" and controller 5 give
                                    // "aviator/pads/pad1/5"; nothing happens unless that key is a
                                    // known dataref. The controller must convert to a byte. Status
                                    // true writes "1" and false writes "127", the same values
                                    // SETPADON and SETPADOFF use.
                                    string p1 = "aviator/pads/" + (string)command_js.device + "/" + ((byte)command_js.controller).ToString();
                                    if (XPInterface.data.ContainsKey(p1))
                                    {
                                        string padDevice = command_js.device;
                                        byte padController = command_js.controller;
                                        bool padStatus = command_js.status;
                                        SkScPadsCore.SetPad(padDevice, padController, padStatus);

                                        XPInterface.SetAviatorDataRef("aviator/pads/" + padDevice + "/" + padController.ToString(), padStatus ? "1" : "127");
                                    }
                                    break;
                                case "SETPADON":

                                    string p2 = "aviator/pads/" + (string)command_js.device + "/" + ((byte)command_js.controller).ToString();
                                    if (XPInterface.data.ContainsKey(p2))
                                    {
                                        string padDeviceOn = command_js.device;
                                        byte padControllerOn = command_js.controller;
                                        SkScPadsCore.SetPadOn(padDeviceOn, padControllerOn);
                                        XPInterface.SetAviatorDataRef(p2, "1");
                                    }
                                    break;
                                case "SETPADOFF":

                                    string p3 = "aviator/pads/" + (string)command_js.device + "/" + ((byte)command_js.controller).ToString();
                                    if (XPInterface.data.ContainsKey(p3))
                                    {
                                        string padDeviceOff = command_js.device;
                                        byte padControllerOff = command_js.controller;
                                        SkScPadsCore.SetPadOff(padDeviceOff, padControllerOff);
                                        XPInterface.SetAviatorDataRef(p3, "127");
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from one message is logged and the loop goes on with the next
                    // receive.
                    SkScLogger.LogException(ex, "SocketHandler EchoLoop", "ERROR");
                }

                Thread.Sleep(0);
            }
        }

        /// <summary>
        /// Middleware for every request: ends at once for non-WebSocket requests, refuses foreign
        /// origins with 403, and otherwise holds the request open for the life of the socket.
        /// </summary>
        private static async Task Acceptor(HttpContext hc, Func<Task> n)
        {
            try { 
                if (!hc.WebSockets.IsWebSocketRequest)
                    return;

                // Only this server's own pages may open the socket: a browser names the page's
                // origin, which must be this host.
                string origin = hc.Request.Headers["Origin"];
                if (!String.IsNullOrEmpty(origin) && !String.Equals(origin, hc.Request.Scheme + "://" + hc.Request.Host, StringComparison.OrdinalIgnoreCase))
                {
                    hc.Response.StatusCode = StatusCodes.Status403Forbidden;
                    return;
                }

                // The socket is accepted only after the origin check, so refused requests never
                // upgrade.
                var socket = await hc.WebSockets.AcceptWebSocketAsync();
                var session = hc.Session.GetString("Aviator_Session");

                // The constructor starts the push thread; awaiting EchoLoop then keeps this
                // request alive until the socket closes.
                var handler = new SocketHandler(socket, hc);
                await handler.EchoLoop();
                
                Thread.Sleep(0);
            }
            catch (Exception ex)
            {
                SkScLogger.LogException(ex, "SocketHandler Acceptor", "ERROR");
            }
        }

        /// <summary>
        /// Must be called on the application builder with sessions already set up, because both
        /// loops read hc.Session. UseWebSockets comes before Use(Acceptor) so the upgrade support
        /// exists when Acceptor runs.
        /// </summary>
        public static void Map(IApplicationBuilder app)
        {
            try
            {
                // Keep-alive frames go out every 120 seconds.
                var webSocketOptions = new WebSocketOptions()
                {
                    KeepAliveInterval = TimeSpan.FromSeconds(120),
                    ReceiveBufferSize = BufferSize
                };

                app.UseWebSockets(webSocketOptions);
                app.Use(Acceptor);
            } catch (Exception ex)
            {
                SkScLogger.LogException(ex, "SocketHandler Map", "ERROR");
            }
        }
    }
}
