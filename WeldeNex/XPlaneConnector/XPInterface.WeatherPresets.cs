/*
 * Saves or deletes a named weather preset in a JSON file "weather.data" kept beside the log file.
 * The current value of each weather dataref is copied into an expando object along with the name
 * and an enabled flag. Existing presets are read, matching ones are replaced or dropped, and the
 * list is written back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Newtonsoft.Json;
using System.Linq;
using WeldeNex;
using System.Dynamic;

namespace XPlaneConnector
{
    public static partial class XPInterface
    {
        public static void WeatherPresets(string name, bool delete = false)
        {
            var dir = Path.GetDirectoryName(SkScLogger.log_path);
            var filePath = Path.Combine(dir, "weather.data");
            dynamic presets = null;
            List<dynamic> newData = new List<dynamic>();
            bool changed = false;
            dynamic expando = new ExpandoObject();
            expando.name = name;
            expando.enabled = true;

            foreach (var wd in WeatherDatarefs)
            {
                AddProperty(expando, wd, data[wd].Value);
            }


            if (File.Exists(filePath))
            {
                var lines = File.ReadAllLines(filePath);
                // Only lines that begin with "--" or "//" are removed, and the rest are joined
                // with no separator.
                var json = string.Join("", lines.Where(l => !l.TrimStart().StartsWith("--") && !l.TrimStart().StartsWith("//")).ToArray());
                presets = JsonConvert.DeserializeObject(json);
                foreach (dynamic pr in presets)
                {
                    // An entry with this name is replaced by the new snapshot in place, or left
                    // out when deleting, while other entries keep their order.
                    if ((string)pr.name == name)
                    {
                        if (!delete)
                        {
                            newData.Add(expando);
                            changed = true;
                        }
                    }
                    else
                    {
                        newData.Add(pr);
                    }
                }
            }
            // With no match the snapshot is appended at the end.
            if (!changed && !delete)
            {
                newData.Add(expando);
            }

            // The list is empty only after the last preset is deleted, so the file is removed
            // then.
            if (newData != null && newData.Count > 0)
            {
                File.WriteAllText(filePath, JsonConvert.SerializeObject(newData));
            }
            else if(File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        public static void AddProperty(ExpandoObject expando, string propertyName, object propertyValue)
        {
            // Dataref names aren't known at compile time, so they are set as keys, and an existing
            // key is overwritten.
            var expandoDict = expando as IDictionary<String, object>;
            if (expandoDict.ContainsKey(propertyName))
                expandoDict[propertyName] = propertyValue;
            else
                expandoDict.Add(propertyName, propertyValue);
        }
    }
}
