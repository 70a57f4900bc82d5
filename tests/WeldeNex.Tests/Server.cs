using System;
using System.IO;
using System.Net.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using WeldeNex;
using WeldeNex.Models;
using Xunit;

namespace WeldeNex.Tests
{
    /// <summary>
    /// Starts the server the way Program.Main does, in a folder of its own: the stand-in X-Plane
    /// folder, a new database from the master, the licence check (no licence file), the import,
    /// and the real Startup on a test host.
    /// </summary>
    public class Server : IDisposable
    {
        /// <summary>
        /// Walks up from the test binaries until stubs/X-Plane is found. At the root,
        /// GetDirectoryName gives null and Path.Combine throws.
        /// </summary>
        public static readonly string Repo = FindRepo();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "weldenex-tests-" + Guid.NewGuid().ToString("N"));
        public readonly TestServer Host;
        public string XPlane => Path.Combine(Folder, "X-Plane");
        /// <summary>
        /// Asks the OS for a free loopback port and then releases it; the port is written into
        /// apiHost.
        /// </summary>
        public static readonly int ActivationPort = FreePort();

        public Server()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "Data", "route"));
            File.Copy(Path.Combine(Repo, "WeldeNex", "Data", "skyscout_master.db"), Path.Combine(Folder, "Data", "skyscout_master.db"));
            foreach (var file in Directory.GetFiles(Path.Combine(Repo, "WeldeNex", "Data"), "*.data"))
                File.Copy(file, Path.Combine(Folder, "Data", Path.GetFileName(file)));
            foreach (var folder in new[] { "acf", "pfx" })
                SkScUtils.CopyDirectory(Path.Combine(Repo, "WeldeNex", "Data", folder), Path.Combine(Folder, "Data", folder));
            // a copy of the stand-in X-Plane folder, which the tests change
            SkScUtils.CopyDirectory(Path.Combine(Repo, "stubs", "X-Plane"), XPlane);
            // Forward slashes keep the path a valid JSON string without escaping.
            File.WriteAllText(Path.Combine(Folder, "appsettings.json"),
                "{\"x-plane\": {\"path\": \"" + XPlane.Replace("\\", "/") + "\"}, " +
                "\"WeldeNex\": {\"apiHost\": \"127.0.0.1:" + ActivationPort + "\"}}");

            // The order matters: the logger gets its path before InitLogger, WorkingDirectory is
            // set before InitConfig, and the database is copied from the master before
            // CheckDatabase.
            SkScLogger.log_path = Path.Combine(Folder, "Data", "Log.txt");
            SkScLogger.root_directory = Folder;
            SkScLogger.InitLogger();
            SkScConfig.WorkingDirectory = Folder;
            SkScConfig.InitConfig();
            XPlaneFiles.Find_Xplane();
            aviatorContext.database_path = Path.Combine(Folder, "Data", "skyscout.db");
            File.Copy(Path.Combine(Folder, "Data", "skyscout_master.db"), aviatorContext.database_path);
            SkScConfig.CheckDatabase();
            // No licence file is present, so tests that need a licence set licenseValid
            // themselves.
            SkScConfig.GetLicense();
            SkScConfig.CheckPresets();
            SkScConfig.GetMaps();
            XPlaneFiles.Import_XPlane_Files();
            XPlaneFiles.ImportFMSs();

            // The content root is the test folder, where appsettings.json was just written.
            Host = new TestServer(new WebHostBuilder().UseContentRoot(Folder).UseStartup<Startup>());
        }

        /// <summary>
        /// This client keeps no cookies, so every request is its own session.
        /// </summary>
        public HttpClient Client() => Host.CreateClient();

        /// <summary>A client that keeps the session cookie, as a browser does.</summary>
        public HttpClient SessionClient() =>
            new HttpClient(new CookieHandler { InnerHandler = Host.CreateHandler() }) { BaseAddress = Host.BaseAddress };

        class CookieHandler : System.Net.Http.DelegatingHandler
        {
            readonly System.Net.CookieContainer cookies = new System.Net.CookieContainer();

            protected override async System.Threading.Tasks.Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken token)
            {
                string header = cookies.GetCookieHeader(request.RequestUri);
                // GetCookieHeader gives "" when nothing is stored, and an empty Cookie header is
                // not sent.
                if (header != "") request.Headers.Add("Cookie", header);
                var response = await base.SendAsync(request, token);
                if (response.Headers.TryGetValues("Set-Cookie", out var set))
                    foreach (var c in set) cookies.SetCookies(request.RequestUri, c);
                return response;
            }
        }

        static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string FindRepo()
        {
            var dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "X-Plane")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public void Dispose()
        {
            // The host is disposed first so the server stops using the folder. Deletion is retried
            // up to 20 times, 250 ms apart, and the 20th IOException is thrown.
            Host.Dispose();
            // the logger's writer task may still be appending to Data/Log.txt: try again a little later
            for (int attempt = 1; ; attempt++)
                try { Directory.Delete(Folder, true); return; }
                catch (IOException) when (attempt < 20) { System.Threading.Thread.Sleep(250); }
        }
    }

    /// <summary>
    /// xUnit builds one Server for every class in this collection and disposes it after the last
    /// one finishes.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<Server> { }
}
