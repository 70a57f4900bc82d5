using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;

namespace XPlaneConnector
{
    public static partial class XPInterface
    {
        /// <summary>
        /// All members share this single connector, pointed at the local host on UDP port 49000;
        /// changing the address or port moves every caller at once.
        /// </summary>
        static XPlaneConnector connector = new XPlaneConnector("127.0.0.1", 49000);

        /// <summary>
        /// Empty rather than null, so string use needs no null checks.
        /// </summary>
        static string currentAirport { get; set; } = "";
        static string currentRunway { get; set; } = "";

        static string currentAcfFilename { get; set; } = "";
        static string currentAcfFullPath { get; set; } = "";

        public static bool isHelicopter { get; set; } = false;

        /// <summary>
        /// MinValue means nothing has arrived yet, so any age check against it counts as stale.
        /// </summary>
        public static DateTime lastDataReceived { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Concurrent because values are written and read from different threads; keyed by name, so
        /// a repeated key replaces the earlier element.
        /// </summary>
        public static ConcurrentDictionary<string, DataRefElement> data = new ConcurrentDictionary<string, DataRefElement>();
        static object _lock = new object();

        static bool _forceLinux { get; set; } = false;

        /// <summary>
        /// -1 marks "no value received yet", so a real reading of zero can be told apart from the
        /// start state.
        /// </summary>
        static float flightTotalTime = -1.0f;
        /// <summary>
        /// Same -1 start marker as flightTotalTime; any value read from the simulator replaces it.
        /// </summary>
        static int onground_any = -1;


        /// <summary>
        /// Can be used to upload any string JSON config to this solution.
        /// {
        ///     "flaps_type": "normal",
        ///     "flaps_1_index": 2
        /// }
        /// All static could would be then avialable under XPInterface.activeConfiguration.<prop-name>
        /// </summary>
        public static dynamic activeConfiguration { get; set; } = null;

        /// <summary>
        /// Can be used to upload any string JSON config to this solution.
        /// {
        ///     "has_fuel_valves": true,
        ///     "has_relights": true
        /// }
        /// All static could would be then avialable under XPInterface.activeSwitches.<prop-name>
        /// </summary>
        public static dynamic activeSwitches { get; set; } = null;

        /// <summary>
        /// Can be used to upload any string JSON config to this solution.
        /// {
        ///     "has_ap_heading": true,
        ///     "has_ap_roll": false
        /// }
        /// All static could would be then avialable under XPInterface.apSwitches.<prop-name>
        /// </summary>
        public static dynamic apSwitches { get; set; } = null;

        /// <summary>
        /// Can be used to upload any string JSON config to this solution.
        /// {
        ///     "max_temp": 700.0,
        ///     "min_temp": 300.0
        /// }
        /// All static could would be then avialable under XPInterface.engineGagues.<prop-name>
        /// </summary>
        public static dynamic engineGagues { get; set; } = null;

        /// <summary>
        /// Can be used to upload any string JSON config to this solution.
        /// {
        /// "EGT_LEG_AMBER": 750,
        /// "EGT_DRAG_AMBER": 1100,
        /// "EGT_CLEAN_AMBER": 900,
        /// }
        /// All static could would be then avialable under XPInterface.xhsiConfiguration.<prop-name>
        /// </summary>
        public static dynamic xhsiConfiguration { get; set; } = null;

        static float total_running_time_sec { get; set; } = 0.0f;
        /// <summary>
        /// Each _Initial pairs with the field above it as a baseline, so elapsed time is the
        /// current value minus its _Initial.
        /// </summary>
        static float total_running_time_sec_Initial { get; set; } = 0.0f;
        static float network_time_sec { get; set; } = 0.0f;
        static float network_time_sec_Initial { get; set; } = 0.0f;
    }
}
