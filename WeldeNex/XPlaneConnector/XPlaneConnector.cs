using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace XPlaneConnector
{
    /// <summary>
    /// UDP link to X-Plane: RREF subscriptions whose replies update one DataRefElement per name,
    /// and the DREF, CMND, ACFN, PREL and QUIT packets that drive the simulator.
    /// </summary>
    public class XPlaneConnector
    {
        class Subscription
        {
            public DataRefElement Element;
            public Action<DataRefElement> Callback;
            public int CharIndex = -1;   // the character a string subscription's index reads
            public char[] Chars;         // shared by the indexes of one string subscription
            public bool Received;
        }

        readonly IPEndPoint xplane;
        readonly ConcurrentDictionary<int, Subscription> subscriptions = new ConcurrentDictionary<int, Subscription>();
        readonly XPCLogger logger = new XPCLogger();
        UdpClient client;
        CancellationTokenSource cancel;
        Task receiver;
        int lastIndex;

        public XPlaneConnector(string ip, int port)
        {
            xplane = new IPEndPoint(IPAddress.Parse(ip), port);
        }

        /// <summary>Opens the socket and starts reading X-Plane's replies. forceLinux binds the socket explicitly to every interface.</summary>
        public void Start(bool forceLinux = false)
        {
            client = forceLinux ? new UdpClient(new IPEndPoint(IPAddress.Any, 0)) : new UdpClient(0);
            cancel = new CancellationTokenSource();
            var token = cancel.Token;
            logger.Log("XPlaneConnector started, X-Plane at " + xplane);
            receiver = Task.Run(async () =>
            {
                while (!token.IsCancellationRequested)
                {
                    try
                    {
                        var packet = await client.ReceiveAsync(token);
                        ParseResponse(packet.Buffer);
                    }
                    catch (OperationCanceledException) { break; }
                    catch (ObjectDisposedException) { break; }
                    catch (Exception e) { logger.LogException(e, "XPlaneConnector receive"); }
                }
            });
        }

        /// <summary>Unsubscribes everything, stops reading and closes the socket, waiting at most timeout ms.</summary>
        public void Stop(int timeout = 5000)
        {
            if (client == null) return;
            foreach (var index in subscriptions.Keys.ToList())
                SendRref(index, 0, "");
            subscriptions.Clear();
            cancel.Cancel();
            receiver?.Wait(timeout);
            client.Dispose();
            client = null;
            logger.Log("XPlaneConnector stopped");
        }

        public void Subscribe(string dataref, int frequency, Action<DataRefElement> onchange)
        {
            var element = new DataRefElement { DataRef = dataref, ArraySize = 1 };
            int index = Interlocked.Increment(ref lastIndex);
            subscriptions[index] = new Subscription { Element = element, Callback = onchange };
            SendRref(index, frequency, dataref);
        }

        /// <summary>Reads a string dataref as size characters, name[0] to name[size-1], each its own RREF index.</summary>
        public void SubscribeAsString(string dataref, int size, int frequency, Action<DataRefElement> onchange)
        {
            var element = new DataRefElement { DataRef = dataref, ArraySize = size, Data = "" };
            var chars = new char[size];
            for (int i = 0; i < size; i++)
            {
                int index = Interlocked.Increment(ref lastIndex);
                subscriptions[index] = new Subscription { Element = element, Callback = onchange, CharIndex = i, Chars = chars };
                SendRref(index, frequency, dataref + "[" + i + "]");
            }
        }

        public void Unsubscribe(string dataref)
        {
            foreach (var item in subscriptions.Where(s => s.Value.Element.DataRef == dataref).ToList())
            {
                SendRref(item.Key, 0, item.Value.CharIndex < 0 ? dataref : dataref + "[" + item.Value.CharIndex + "]");
                subscriptions.TryRemove(item.Key, out _);
            }
        }

        /// <summary>An RREF reply is "RREF" and one byte, then pairs of (int index, float value).</summary>
        public void ParseResponse(byte[] buffer)
        {
            if (buffer.Length < 5 || Encoding.ASCII.GetString(buffer, 0, 4) != "RREF") return;
            var changed = new List<Subscription>();   // in packet order
            for (int pos = 5; pos + 8 <= buffer.Length; pos += 8)
            {
                int index = BitConverter.ToInt32(buffer, pos);
                float value = BitConverter.ToSingle(buffer, pos + 4);
                if (!subscriptions.TryGetValue(index, out var s)) continue;
                // the callback runs when a value changes, and for its first reading
                if (s.CharIndex < 0)
                {
                    if (s.Element.Value == value && s.Received) continue;
                    s.Element.Value = value;
                    s.Received = true;
                    if (!changed.Contains(s)) changed.Add(s);
                }
                else
                {
                    s.Chars[s.CharIndex] = (char)(int)value;
                    string text = new string(s.Chars.TakeWhile(c => c != '\0').ToArray());
                    bool first = !s.Received;
                    s.Received = true;
                    if (text == s.Element.Data && !first) continue;
                    s.Element.Data = text;
                    if (!changed.Any(c => c.Element == s.Element)) changed.Add(s);
                }
            }
            foreach (var s in changed)
                s.Callback?.Invoke(s.Element);
        }

        void SendRref(int index, int frequency, string dataref)
        {
            var packet = Header("RREF").Concat(BitConverter.GetBytes(frequency)).Concat(BitConverter.GetBytes(index)).Concat(Text(dataref, 400));
            Send(packet.ToArray());
        }

        public void SendCommand(string command)
        {
            Send(Header("CMND").Concat(Encoding.ASCII.GetBytes(command)).ToArray());
        }

        public void SetDataRefValue(string dataref, float value)
        {
            Send(Header("DREF").Concat(BitConverter.GetBytes(value)).Concat(Text(dataref, 500)).ToArray());
        }

        public void SetDataRefValue(string dataref, int value) => SetDataRefValue(dataref, (float)value);

        public void SetDataRefValue(string dataref, byte value) => SetDataRefValue(dataref, (float)value);

        /// <summary>A string dataref is written one character at a time to name[i], ending with a 0.</summary>
        public void SetDataRefValue(string dataref, string value)
        {
            value = value ?? "";
            for (int i = 0; i < value.Length; i++)
                SetDataRefValue(dataref + "[" + i + "]", (float)value[i]);
            SetDataRefValue(dataref + "[" + value.Length + "]", 0f);
        }

        public void QuitXPlane()
        {
            Send(Header("QUIT"));
        }

        /// <summary>Loads an aircraft: plane index, path relative to the X-Plane folder (150 bytes), 2 pad bytes, livery index.</summary>
        public void ACFN(string relativeAcfPath, int livery, int acfIndex = 0)
        {
            var packet = Header("ACFN").Concat(BitConverter.GetBytes(acfIndex)).Concat(Text(relativeAcfPath, 150)).Concat(new byte[2]).Concat(BitConverter.GetBytes(livery));
            Send(packet.ToArray());
        }

        /// <summary>Places an aircraft: start type, plane index, airport id (8 bytes), runway index and direction, then latitude, longitude, elevation (m), true heading and speed (m/s) as doubles.</summary>
        public void PREL(double lat, double lon, double psi, double eleMeters, double speedMs, int typeStart, int acfIndex, string airportId, int runway, int runwayDir)
        {
            var packet = Header("PREL").Concat(BitConverter.GetBytes(typeStart)).Concat(BitConverter.GetBytes(acfIndex))
                .Concat(Text(airportId ?? "", 8)).Concat(BitConverter.GetBytes(runway)).Concat(BitConverter.GetBytes(runwayDir))
                .Concat(BitConverter.GetBytes(lat)).Concat(BitConverter.GetBytes(lon)).Concat(BitConverter.GetBytes(eleMeters))
                .Concat(BitConverter.GetBytes(psi)).Concat(BitConverter.GetBytes(speedMs));
            Send(packet.ToArray());
        }

        static byte[] Header(string name) => Encoding.ASCII.GetBytes(name + "\0");

        static byte[] Text(string text, int size)
        {
            var bytes = new byte[size];
            var chars = Encoding.ASCII.GetBytes(text);
            Array.Copy(chars, bytes, Math.Min(chars.Length, size - 1));
            return bytes;
        }

        void Send(byte[] packet)
        {
            if (client == null)
            {
                logger.Log("XPlaneConnector not started, packet dropped: " + Encoding.ASCII.GetString(packet, 0, 4));
                return;
            }
            client.Send(packet, packet.Length, xplane);
        }
    }
}
