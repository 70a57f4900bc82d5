using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WeldeNex.Tests
{
    /// <summary>The test's own UDP socket in X-Plane's place: records what it is sent and answers RREF requests.</summary>
    public class FakeXPlane : IDisposable
    {
        public readonly UdpClient Socket;
        public readonly ConcurrentQueue<byte[]> Packets = new ConcurrentQueue<byte[]>();
        /// <summary>
        /// Keyed by dataref name. index and freq are as the client sent them, and "from" is where
        /// replies go.
        /// </summary>
        public readonly ConcurrentDictionary<string, (int index, int freq, IPEndPoint from)> Subscriptions = new ConcurrentDictionary<string, (int, int, IPEndPoint)>();
        readonly CancellationTokenSource stop = new CancellationTokenSource();

        public FakeXPlane(int port = 0)
        {
            // Port 0 lets the OS pick a free port, which Port reads back.
            Socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            // 4 << 20 = 4 MiB, so a burst of subscriptions is not dropped before the loop reads
            // it.
            Socket.Client.ReceiveBufferSize = 4 << 20;
            Task.Run(async () =>
            {
                while (!stop.IsCancellationRequested)
                {
                    UdpReceiveResult r;
                    // Any receive failure, including the cancellation from Dispose, ends the loop.
                    try { r = await Socket.ReceiveAsync(stop.Token); } catch { break; }
                    var p = r.Buffer;
                    if (Kind(p) == "RREF")
                        Subscriptions[Text(p, 13, 400)] = (BitConverter.ToInt32(p, 9), BitConverter.ToInt32(p, 5), r.RemoteEndPoint);
                    // Packets are never dequeued, so Next can return the same packet again on
                    // later calls.
                    Packets.Enqueue(p);
                }
            });
        }

        public int Port => ((IPEndPoint)Socket.Client.LocalEndPoint).Port;

        public static string Kind(byte[] p) => Encoding.ASCII.GetString(p, 0, 4);
        /// <summary>
        /// The text is cut at the first NUL and at the end of the packet.
        /// </summary>
        public static string Text(byte[] p, int offset, int size) => Encoding.ASCII.GetString(p, offset, Math.Min(size, p.Length - offset)).Split('\0')[0];

        /// <summary>Waits for the first packet of that kind that matches.</summary>
        public byte[] Next(string kind, Func<byte[], bool> match = null, int ms = 15000)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until)
            {
                var found = Packets.FirstOrDefault(p => Kind(p) == kind && (match == null || match(p)));
                if (found != null) return found;
                Thread.Sleep(10);
            }
            throw new TimeoutException("no " + kind + " packet");
        }

        public void WaitFor(string dataref) =>
            Xunit.Assert.True(SpinWait.SpinUntil(() => Subscriptions.ContainsKey(dataref), 15000), "no subscription of " + dataref);

        /// <summary>Answers the subscriptions of those datarefs with an RREF reply.</summary>
        public void Reply(params (string dataref, float value)[] values)
        {
            var packet = Encoding.ASCII.GetBytes("RREF,").ToList();
            IPEndPoint to = null;
            foreach (var v in values)
            {
                // Waits for each subscription first. A dataref never subscribed fails the test
                // after 15 s.
                WaitFor(v.dataref);
                var s = Subscriptions[v.dataref];
                // The reply goes to the endpoint of the last dataref's subscription.
                to = s.from;
                packet.AddRange(BitConverter.GetBytes(s.index));
                // After the 5-byte "RREF," header, each entry is a 4-byte index and a 4-byte
                // float. Two values make 5 + 16 = 21 bytes.
                packet.AddRange(BitConverter.GetBytes(v.value));
            }
            Socket.Send(packet.ToArray(), packet.Count, to);
        }

        public void ReplyString(string dataref, string text, int size) =>
            Reply(Enumerable.Range(0, size).Select(i => (dataref + "[" + i + "]", i < text.Length ? (float)text[i] : 0f)).ToArray());

        public void Dispose()
        {
            // Cancelling first lets the loop's pending receive end and break.
            stop.Cancel();
            Socket.Dispose();
        }
    }
}
