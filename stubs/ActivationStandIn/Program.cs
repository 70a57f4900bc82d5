// Stand-in for the activation server, on http://127.0.0.1:9890/ (or the port given as the first
// argument). It answers the activation path the way a licence server refuses a serial number it
// does not know, and never grants a licence.
using System;
using System.Net;
using System.Text;

class Program
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 9890;
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Console.WriteLine($"Activation stand-in listening on http://127.0.0.1:{port}/ (refuses every activation)");
        while (true)
        {
            var context = listener.GetContext();
            bool activation = context.Request.Url.AbsolutePath.StartsWith("/SkyScoutAPI/api/gate/Activation/", StringComparison.OrdinalIgnoreCase);
            Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} -> {(activation ? "refused" : "not found")}");
            context.Response.StatusCode = activation ? 200 : 404;
            var body = Encoding.ASCII.GetBytes(activation ? "\"@@@INVALIDKEY\"" : "");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
