/*
 * Starts the WeldeNex web server: it exits early if another matching process is already running,
 * then initializes logging, configuration, the database, licensing, the pads interface and
 * imported files. It then binds an ASP.NET Core Kestrel host to the configured port. Startup order
 * matters, because the static url must be set before BuildWebHost reads it. A background task
 * waits five seconds and then requests /Error/Test from the running host. If that succeeds, it may
 * open a browser through OpenUrl, using settings for the current operating system.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.IO.Compression;
using Microsoft.AspNetCore.Http;
using WeldeNex;
using NetGlobe;

namespace WeldeNex
{
    public class Program
    {
        /// <summary>
        /// Holds the default port until Main replaces it with the "server:port" setting. The
        /// self-test reads it when it builds the loopback address.
        /// </summary>
        private static int port = 9889;
        /// <summary>
        /// Built in Main before the host starts. UseUrls in BuildWebHost reads it, and the
        /// self-test log messages use it.
        /// </summary>
        private static string url { get; set; }

        public static void Main(string[] args)
        {
            // Logs any exception nobody caught under the "GLOBAL" tag. When a debugger is
            // attached, it also breaks into it so the failure can be inspected.
            AppDomain.CurrentDomain.UnhandledException += (ss, ea) => {
                Exception ex = (Exception)ea.ExceptionObject;
                WeldeNex.SkScLogger.LogException(ex, "GLOBAL", "ERROR");
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
            };

            // Check for multiple running instances of SkyScout Server
            var processId = System.Diagnostics.Process.GetCurrentProcess().Id;
            var processes = System.Diagnostics.Process.GetProcesses();
            
            // Skips the current process by Id, then looks for another instance in two ways. One is
            // a process whose name starts with "weldenex". The other is a dotnet host whose main
            // window title starts with "weldenex". Either match ends this process with exit code
            // -109.
            if (processes.Count() > 0)
            {
                foreach (var process in processes)
                {
                    if (process.Id == processId)
                    {
                        continue;
                    }

                    if (process.ProcessName.ToLower().StartsWith("weldenex"))
                    {
                        SkScLogger.Log("SkyScout server is already running, exiting this process.", "INFO");
                        Environment.Exit(-109);
                    }

                    if (process.ProcessName.ToLower().Contains("dotnet") && process.MainWindowTitle.ToLower().StartsWith("weldenex"))
                    {
                        SkScLogger.Log("SkyScout server is already running, exiting this process.", "INFO");
                        Environment.Exit(-109);
                    }
                }
            }
            
            // The logger is initialized only after the duplicate check, so a second instance exits
            // before it starts logging.
            SkScLogger.InitLogger();

            SkScLogger.Log("OS "+System.Runtime.InteropServices.RuntimeInformation.OSDescription, "INFO");
            SkScLogger.Log("SkyScout for X-Plane "+SkScLogger.SkScVersion, "INFO");
            SkScConfig.InitConfig();

            XPlaneFiles.Find_Xplane();
            SkScLogger.checkForBackup();
            XPlaneFiles.Get_XPlane_Version();
            // Only store ids 0, 1 and 2 log where the copy came from. Any other value logs
            // nothing.
            switch (SkScConfig.storeId)
            {
                case 0:
                    SkScLogger.Log("This copy of SkyScout has been downloaded from main site", "INFO");
                    break;
                case 1:
                    SkScLogger.Log("This copy of SkyScout has been purchased from store.x-plane.org", "INFO");
                    break;
                case 2:
                    SkScLogger.Log("This copy of SkyScout has been purchased from simmarket.com", "INFO");
                    break;
                default:
                    break;
            }
            Models.aviatorContext.GetDatabasePath();
            
            WeldeNex.SkScConfig.CheckDatabase();

            SkScConfig.GetLicense();
            SkScPadsCore.Start();
            // padControllerRunning is read after Start, so this line is logged only when the pads
            // controller actually came up.
            if (SkScPadsCore.padControllerRunning)
            {
                SkScLogger.Log("SkyScoutPads Interface Enabled","INFO");
            }
            WeldeNex.SkScConfig.CheckPresets();
            WeldeNex.SkScConfig.GetMaps();
            // The elevation repository is loaded from the configured path only when EGPWS is
            // active.
            if (SkScConfig.isEGPWSActive) {
                SkScLogger.Log("Initializing elevation database...","INFO");
                NetGlobeRepository.init(SkScConfig.elevationEGPWSPath);
            }
            port = WeldeNex.SkScConfig.getInt("server:port", 9889);

            url = $"http://*:{port}";
            SkScLogger.Log("Listening on URL " + url, "INFO");

            XPlaneFiles.Import_XPlane_Files();
            XPlaneFiles.ImportFMSs();

            /* Check for PFx plugin */
            
            if (SkScConfig.isPfxInstalled) {
                SkScLogger.Log("PassengersFX detected installation", "INFO");
            }

            // The XPInterface connection starts only with a valid license. The Linux flag is found
            // by joining all arguments without separators and searching, ignoring case, for
            // "/linux".
            if (SkScConfig.licenseValid)
            {
                var isLinux = string.Join("", args).ToLower().Contains("/linux");
                XPlaneConnector.XPInterface.Start(isLinux);
            }
            try
            {
                // The five-second sleep lets BuildWebHost(...).Run(), which blocks below, start
                // listening before the self-test request goes out.
                Task.Factory.StartNew(() => {
                    System.Threading.Thread.Sleep(5000);
                    SkScLogger.Log("Performing host self-test", "INFO");
                    try
                    {
                        // Sends the request to loopback with the same port. Setting Proxy to null
                        // keeps a system proxy from intercepting the local call.
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port.ToString() + "/Error/Test");
                        request.Proxy = null;
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            using (System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.ASCII))
                            {
                                string res = sr.ReadToEnd();
                                SkScLogger.Log(string.Format("{0} self-test returned: {1}", url, res), "INFO");
                            }

                            var launchBrowser = false;
                            var launchCmd = "";
                            // Each platform check replaces the defaults of false and "". On an
                            // unmatched platform no browser is launched.
                            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                            {
                                launchBrowser = SkScConfig.getBool("WeldeNex:launchBrowserWindows", false);
                                launchCmd = SkScConfig.getString("WeldeNex:launchCmdWindows", "");
                            }
                            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
                            {
                                launchBrowser = SkScConfig.getBool("WeldeNex:launchBrowserOsx", false);
                                launchCmd = SkScConfig.getString("WeldeNex:launchCmdOsx", "");
                            }
                            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
                            {
                                launchBrowser = SkScConfig.getBool("WeldeNex:launchBrowserLinux", false);
                                launchCmd = SkScConfig.getString("WeldeNex:launchCmdLinux", "");
                            }

                            if (launchBrowser)
                            {
                                try
                                {
                                    // The launch address comes from its own setting and does not
                                    // follow the port. If the port is changed,
                                    // "WeldeNex:launchUrl" must be changed too.
                                    var url = SkScConfig.getString("WeldeNex:launchUrl", "http://localhost:9889");
                                    OpenUrl(launchCmd, url);
                                    SkScLogger.Log("launchBrowser : " + url, "INFO");

                                }
                                catch (Exception e)
                                {
                                    // A failed launch is only logged, so the self-test and the
                                    // host keep running.
                                    SkScLogger.LogException(e,"Launch browser","ERROR");
                                }
                            }
                        }
                        else
                        {
                            SkScLogger.Log(string.Format("{0} self-test returned, but with status: {1}", new object[] { url, response.StatusDescription }), "INFO");
                        }

                        response.Close();
                        response.Dispose();

                    }
                    catch (Exception e)
                    {
                        // Any failure in the request, such as the host not listening yet, is
                        // logged as INFO and is not retried.
                        SkScLogger.Log(string.Format("{0} self-test unavailable: {1}", new object[] { url, e.Message }), "INFO");
                    }
                });

                SkScLogger.Log("Starting host...", "INFO");
                // Run blocks until the host shuts down, so "Normal Exit" is logged only after
                // that.
                BuildWebHost(args).Run();
            }
            catch (Exception e)
            {
                // An exception from building or running the host is logged, and Main then still
                // reaches the "Normal Exit" log.
                SkScLogger.LogException(e, "Main BuildWebHost", "ERROR");
            }

            SkScLogger.Log("Normal Exit", "INFO");

        }

        /// <summary>
        /// The content root is SkScConfig.WorkingDirectory, and the listening address is the static
        /// url, so Main must set url first.
        /// </summary>
        public static IWebHost BuildWebHost(string[] args) =>
            WebHost.CreateDefaultBuilder(args)
                .UseKestrel()
                .UseContentRoot(SkScConfig.WorkingDirectory)
                .UseIISIntegration()
                .UseStartup<Startup>()
                .UseUrls(url)
                .Build();

        /// <summary>
        /// First tries to start the URL directly. If that throws, it falls back to a command for
        /// the current platform built from cmd.
        /// </summary>
        public static void OpenUrl(string cmd, string url)
        {
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch
            {
                if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                {
                    if (cmd.IndexOf(":") < 0) { cmd = cmd + " "; }
                    // cmd treats & as a command separator, and ^ escapes it. Without this, a query
                    // string such as "?a=1&b=2" would be split and its tail run as a separate
                    // command.
                    url = url.Replace("&", "^&");
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("cmd", $"/c start {cmd}{url}") { CreateNoWindow = true });
                }
                else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
                {
                    // On Linux and macOS, cmd is run as the program and the URL is passed as its
                    // argument. An empty cmd makes this start fail.
                    System.Diagnostics.Process.Start(cmd, url);
                }
                else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
                {
                    System.Diagnostics.Process.Start(cmd, url);
                }
                else
                {
                    // On any other platform, the original exception is rethrown to the caller,
                    // which logs it.
                    throw;
                }
            }
        }
    }
}
