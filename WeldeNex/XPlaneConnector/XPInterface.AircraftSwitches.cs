/*
 * Builds the list of switches for the current aircraft by reading several JSON data files through
 * GetACFDataFile and concatenating their entries into activeSwitches. Autopilot entries are also
 * kept on their own in apSwitches. Every dataref named by a loaded switch that data does not
 * already hold is passed to SubscribeLow, and then entries whose type starts with "hidden" are
 * dropped from activeSwitches.
 */
namespace XPlaneConnector
{
    using Commons.Music.Midi;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using WeldeNex;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO.Pipes;
    using System.Linq;
    using System.Net.Sockets;

    public static partial class XPInterface
    {
        public static void SetCurrentACFSwitches()
        {
            SkScLogger.Log("SetCurrentACFSwitches initialization", "INFO");
            string switchData = GetACFDataFile("switches.data");
            string apSwitchData = GetACFDataFile("switches_ap.data");
            dynamic switchInfo = null;
            // Both shared fields are reset first, so each call rebuilds them from scratch, and
            // apSwitches stays null when no autopilot file is found.
            apSwitches = null;
            activeSwitches = JsonConvert.DeserializeObject("[]");
            if (!string.IsNullOrEmpty(switchData))
            {
                switchInfo = JsonConvert.DeserializeObject(switchData);

                if (switchInfo != null && switchInfo.Count > 0)
                {
                    // Concat appends new entries after existing ones, so the final order follows
                    // load order: switches.data, then switches_ap.data, then the extra files in
                    // list order.
                    activeSwitches.Merge(switchInfo, new JsonMergeSettings
                    {
                        MergeArrayHandling = MergeArrayHandling.Concat
                    });
                    SkScLogger.Log("SetCurrentACFSwitches loaded: switches.data", "INFO");
                }
            }
            if (!string.IsNullOrEmpty(apSwitchData))
            {
                apSwitches = JsonConvert.DeserializeObject(apSwitchData);
                if (apSwitches != null && apSwitches.Count > 0)
                {
                    // Tagging happens before the merge, so the autopilot entries carry tab_name
                    // "_AP_" both in apSwitches and in activeSwitches.
                    foreach (var sw in apSwitches)
                    {
                        sw.tab_name = "_AP_";
                    }
                    activeSwitches.Merge(apSwitches, new JsonMergeSettings
                    {
                        MergeArrayHandling = MergeArrayHandling.Concat
                    });
                    SkScLogger.Log("SetCurrentACFSwitches loaded: switches_ap.data", "INFO");
                }
            }

            var extraDataFiles = new string[]
            {
                "switches_xpd.data",
                "switches_xpd_ap.data",
                "switches_xpd_g1000.data",
                "switches_xpd_xhsi.data",
                "switches_xpd_efis.data"
            };
            foreach (var file in extraDataFiles)
            {
                var extraData = GetACFDataFile(file);
                // A missing or empty file is skipped without a log line, and the remaining files
                // still load.
                if (!string.IsNullOrEmpty(extraData))
                {
                    switchInfo = JsonConvert.DeserializeObject(extraData);
                    if (switchInfo != null && switchInfo.Count > 0)
                    {
                        activeSwitches.Merge(switchInfo, new JsonMergeSettings
                        {
                            MergeArrayHandling = MergeArrayHandling.Concat
                        });
                        SkScLogger.Log("SetCurrentACFSwitches loaded: " + file, "INFO");
                    }
                }
            }
            if (activeSwitches != null && activeSwitches.Count > 0)
            {
                foreach (var a in activeSwitches)
                {
                    var lowDataRef = (string)a.dataref;
                    if (!string.IsNullOrEmpty(lowDataRef))
                    {
                        // A dataref is only subscribed when data does not already have that key.
                        if (!data.ContainsKey(lowDataRef))
                        {
                            SubscribeLow(lowDataRef);
                        }
                    }
                }
                // Filtering runs after subscribing, so hidden switches still have their datarefs
                // subscribed, and activeSwitches ends up as an array of dynamic entries rather
                // than a JSON array.
                activeSwitches = ((IEnumerable)activeSwitches).Cast<dynamic>().Where(i => !((string)i.type).StartsWith("hidden")).ToArray();
            }
        }
    }
}
