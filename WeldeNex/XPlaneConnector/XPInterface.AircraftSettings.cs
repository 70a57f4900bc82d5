/*
 * Builds the active aircraft configuration and subscribes to the datarefs it names. It reads JSON
 * from config.data, or from controls.data and autopilot.data when config.data is empty, and
 * concatenates their entries into one array in activeConfiguration. It then subscribes each
 * dataref and pull_dataref named there that is not yet a key in data, and records in SkScConfig
 * whether any loaded text mentions pull_dataref.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace XPlaneConnector
{
    public static partial class XPInterface
    {

        #region SetCurrentACFSettings
        public static void SetCurrentACFSettings()
        {
            WeldeNex.SkScLogger.Log("SetCurrentACFSettings", "INFO");
            string configText = GetACFDataFile("config.data");
            string controlsText = GetACFDataFile("controls.data");
            string autopilotText = GetACFDataFile("autopilot.data");
            // A non-empty config.data takes precedence: the other two texts are cleared so only
            // config.data is loaded.
            if (!string.IsNullOrEmpty(configText))
            {
                controlsText = string.Empty;
                autopilotText = string.Empty;
            }
            dynamic configObj = null;
            dynamic controlsObj = null;
            dynamic autopilotObj = null;
            // The array is reset on each call, so entries loaded for a previous aircraft do not
            // stay in the configuration.
            activeConfiguration = JsonConvert.DeserializeObject("[]");
            // This is tested on the raw text before parsing, so it is true whenever the substring
            // appears anywhere, even in a file whose parsed result is later skipped as empty.
            WeldeNex.SkScConfig.autopilotHasPull = autopilotText.Contains("pull_dataref") || configText.Contains("pull_dataref");
            if (!string.IsNullOrEmpty(configText))
            {
                configObj = JsonConvert.DeserializeObject(configText);
                if (configObj != null && configObj.Count > 0)
                {
                    // Concat appends this file's entries after those already present instead of
                    // merging arrays index by index.
                    activeConfiguration.Merge(configObj, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat });
                    WeldeNex.SkScLogger.Log("SetCurrentACFSettings loaded: config.data", "INFO");
                }
            }
            if (!string.IsNullOrEmpty(controlsText))
            {
                controlsObj = JsonConvert.DeserializeObject(controlsText);
                if (controlsObj != null && controlsObj.Count > 0)
                {
                    activeConfiguration.Merge(controlsObj, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat });
                    WeldeNex.SkScLogger.Log("SetCurrentACFSettings loaded: controls.data", "INFO");
                }
            }
            // Autopilot entries are merged last, so they come after the control entries in the
            // array.
            if (!string.IsNullOrEmpty(autopilotText))
            {
                autopilotObj = JsonConvert.DeserializeObject(autopilotText);
                if (autopilotObj != null && autopilotObj.Count > 0)
                {
                    activeConfiguration.Merge(autopilotObj, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat });
                    WeldeNex.SkScLogger.Log("SetCurrentACFSettings loaded: autopilot.data", "INFO");
                }
            }
            if (activeConfiguration != null && activeConfiguration.Count > 0)
            {
                // An entry may name a dataref, a pull_dataref, both or neither; empty names and
                // names already in data are not subscribed again.
                foreach (dynamic C in activeConfiguration)
                {
                    string datastr = (string)C.dataref;
                    if (!string.IsNullOrEmpty(datastr) && !data.ContainsKey(datastr))
                    {
                        SubscribeLow(datastr);
                    }
                    datastr = (string)C.pull_dataref;
                    if (!string.IsNullOrEmpty(datastr) && !data.ContainsKey(datastr))
                    {
                        SubscribeLow(datastr);
                    }
                }
            }
        }
        #endregion
    }
}
