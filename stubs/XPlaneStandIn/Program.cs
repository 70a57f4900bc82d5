// Stand-in for X-Plane's UDP interface, on 127.0.0.1:49000 (or the port given as the first
// argument). It keeps a table of dataref values (datarefs.txt), answers RREF subscriptions at their
// rate with the current values, applies DREF writes (a string is written one character a time to
// name[i]), prints every CMND, ACFN, PREL and QUIT with its fields, and takes "name value" lines on
// standard input to change the table by hand.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Serves dataref values from a fixed text table, so unlike X-Plane, where a running simulation
/// moves them, values change only through DREF packets or standard input, apart from the time
/// datarefs.
/// </summary>
class Program
{
    static readonly ConcurrentDictionary<string, float> values = new ConcurrentDictionary<string, float>();
    static readonly ConcurrentDictionary<string, char[]> strings = new ConcurrentDictionary<string, char[]>();
    // subscriptions by sender and index: dataref name, rate, next time it is due
    static readonly ConcurrentDictionary<(IPEndPoint, int), (string name, int freq, DateTime due)> subscriptions = new ConcurrentDictionary<(IPEndPoint, int), (string, int, DateTime)>();
    static readonly DateTime started = DateTime.UtcNow;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 49000;
        string table = Path.Combine(AppContext.BaseDirectory, "datarefs.txt");
        foreach (var line in File.ReadAllLines(table)) Apply(line);

        var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        udp.Client.ReceiveBufferSize = 4 << 20;   // the server subscribes hundreds of datarefs at once
        Console.WriteLine($"X-Plane stand-in listening on 127.0.0.1:{port}");
        new Thread(() => Answer(udp)) { IsBackground = true }.Start();
        new Thread(() => { string line; while ((line = Console.ReadLine()) != null) Apply(line); }) { IsBackground = true }.Start();

        var from = new IPEndPoint(IPAddress.Any, 0);
        while (true)
        {
            byte[] packet;
            try { packet = udp.Receive(ref from); }
            catch (SocketException) { continue; }
            try { Handle(packet, from); }
            catch (Exception e) { Console.WriteLine("bad packet: " + e.Message); }
        }
    }

    static void Apply(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        var m = Regex.Match(line, "^(\\S+)\\s+(?:\"(.*)\"|(\\S+))$");
        if (!m.Success) return;
        if (m.Groups[2].Success) strings[m.Groups[1].Value] = m.Groups[2].Value.ToCharArray();
        else values[m.Groups[1].Value] = float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
    }

    static float Read(string name)
    {
        var m = Regex.Match(name, "^(.*)\\[(\\d+)\\]$");
        if (m.Success && strings.TryGetValue(m.Groups[1].Value, out var text))
        {
            int i = int.Parse(m.Groups[2].Value);
            return i < text.Length ? text[i] : 0;
        }
        values.TryGetValue(name, out float value);
        // Time datarefs count wall-clock seconds since this process started, added to the table
        // value; in X-Plane they follow the simulator's own clock instead.
        if (name.StartsWith("sim/time/") || name == "sim/network/misc/network_time_sec")
            value += (float)(DateTime.UtcNow - started).TotalSeconds;
        return value;
    }

    static string Text(byte[] p, int offset, int size) => Encoding.ASCII.GetString(p, offset, Math.Min(size, p.Length - offset)).Split('\0')[0];

    static void Handle(byte[] p, IPEndPoint from)
    {
        string kind = Encoding.ASCII.GetString(p, 0, 4);
        switch (kind)
        {
            case "RREF":
                int freq = BitConverter.ToInt32(p, 5), index = BitConverter.ToInt32(p, 9);
                string name = Text(p, 13, 400);
                var key = (from, index);
                if (freq == 0) subscriptions.TryRemove(key, out _);
                else subscriptions[key] = (name, freq, DateTime.UtcNow);
                break;
            case "DREF":
                float value = BitConverter.ToSingle(p, 5);
                string dref = Text(p, 9, 500);
                var m = Regex.Match(dref, "^(.*)\\[(\\d+)\\]$");
                if (m.Success && strings.ContainsKey(m.Groups[1].Value))
                {
                    var chars = strings[m.Groups[1].Value].ToList();
                    int i = int.Parse(m.Groups[2].Value);
                    while (chars.Count <= i) chars.Add('\0');
                    chars[i] = (char)(int)value;
                    strings[m.Groups[1].Value] = chars.TakeWhile(c => c != '\0').ToArray();
                }
                else values[dref] = value;
                Console.WriteLine($"DREF {dref} = {value.ToString(CultureInfo.InvariantCulture)}");
                break;
            // Commands, aircraft loads, placements and quit requests are only printed here, while
            // X-Plane carries them out, so no dataref changes in response.
            case "CMND":
                Console.WriteLine("CMND " + Text(p, 5, p.Length - 5));
                break;
            case "ACFN":
                Console.WriteLine($"ACFN index={BitConverter.ToInt32(p, 5)} path={Text(p, 9, 150)} livery={BitConverter.ToInt32(p, 161)}");
                break;
            case "PREL":
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "PREL type_start={0} index={1} airport={2} runway={3} runway_dir={4} lat={5} lon={6} ele_m={7} psi={8} speed_ms={9}",
                    BitConverter.ToInt32(p, 5), BitConverter.ToInt32(p, 9), Text(p, 13, 8), BitConverter.ToInt32(p, 21), BitConverter.ToInt32(p, 25),
                    BitConverter.ToDouble(p, 29), BitConverter.ToDouble(p, 37), BitConverter.ToDouble(p, 45), BitConverter.ToDouble(p, 53), BitConverter.ToDouble(p, 61)));
                break;
            case "QUIT":
                Console.WriteLine("QUIT");
                break;
            default:
                Console.WriteLine("unknown packet " + kind);
                break;
        }
    }

    /// <summary>Sends each sender the values whose rate has come due, up to 100 a packet.</summary>
    static void Answer(UdpClient udp)
    {
        while (true)
        {
            var now = DateTime.UtcNow;
            foreach (var sender in subscriptions.Where(s => s.Value.due <= now).GroupBy(s => s.Key.Item1))
            {
                foreach (var chunk in sender.OrderBy(s => s.Key.Item2).Chunk(100))
                {
                    var packet = new List<byte>(Encoding.ASCII.GetBytes("RREF,"));
                    foreach (var s in chunk)
                    {
                        packet.AddRange(BitConverter.GetBytes(s.Key.Item2));
                        packet.AddRange(BitConverter.GetBytes(Read(s.Value.name)));
                        subscriptions[s.Key] = (s.Value.name, s.Value.freq, now.AddSeconds(1.0 / s.Value.freq));
                    }
                    try { udp.Send(packet.ToArray(), packet.Count, sender.Key); } catch (SocketException) { }
                }
            }
            Thread.Sleep(20);
        }
    }
}
