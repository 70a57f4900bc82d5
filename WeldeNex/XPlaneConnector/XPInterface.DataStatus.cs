/*
 * Saves the current values of every dataref named in four configuration collections to a JSON file
 * of string pairs in the current aircraft folder. The saved file is read first and merged, then
 * written back whole, so entries for datarefs no longer configured are kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.Concurrent;
namespace XPlaneConnector
{
    public static partial class XPInterface
    {
        public static void SaveDataStatus()
        {
            var path = GetCurrentACFFolder();
            var HistoryFile = Path.Combine(path, "data_status.data");
            // When the aircraft file name starts with "b738" and its full path contains
            // "B737-800X", the file goes into a sibling folder named by appending ".zibo" to the
            // folder path.
            if ((currentAcfFilename.StartsWith("b738")) && (currentAcfFullPath.Contains("B737-800X")))
            {
                HistoryFile = Path.Combine(path + ".zibo", "data_status.data");

            }
            Dictionary<string, string> dataStatus = new Dictionary<string, string>();
            // Loading the earlier file first lets keys outside the current collections survive the
            // rewrite below.
            if (File.Exists(HistoryFile))
            {
                dataStatus = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(HistoryFile));
            }
            if (activeConfiguration != null)
            {
                foreach (var kvp in activeConfiguration)
                {
                    // Entries with a null or empty dataref are skipped; a dataref listed in
                    // several collections is simply overwritten with the same current value.
                    if (!string.IsNullOrEmpty((string)kvp.dataref))
                    {
                        dataStatus[(string)kvp.dataref] = data[(string)kvp.dataref].Value.ToString();
                    }
                }
            }
            if (apSwitches != null)
            {
                foreach (var autopilot in apSwitches)
                {
                    if (!string.IsNullOrEmpty((string)autopilot.dataref))
                    {
                        dataStatus[(string)autopilot.dataref] = data[(string)autopilot.dataref].Value.ToString();
                    }
                }
            }
            if (activeSwitches != null)
            {
                foreach (var activeSwitch in activeSwitches)
                {
                    if (!string.IsNullOrEmpty((string)activeSwitch.dataref))
                    {
                        dataStatus[(string)activeSwitch.dataref] = data[(string)activeSwitch.dataref].Value.ToString();
                    }
                }
            }
            if (xhsiConfiguration != null)
            {
                foreach (var xhsiconfig in xhsiConfiguration)
                {
                    if (!string.IsNullOrEmpty((string)xhsiconfig.dataref))
                    {
                        dataStatus[(string)xhsiconfig.dataref] = data[(string)xhsiconfig.dataref].Value.ToString();
                    }
                }
            }
            // Replaces the whole file with the merged dictionary.
            File.WriteAllText(HistoryFile, Newtonsoft.Json.JsonConvert.SerializeObject(dataStatus));
        }

    }
}
