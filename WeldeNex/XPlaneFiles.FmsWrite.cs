/*
 * Writes a route to an FMS text file: a fixed header, the waypoint count, then one space-separated
 * line per waypoint, with departure and destination lines slotted into the header when the end
 * waypoints have type 1.
 */
using System.Collections.Generic;
using System;

namespace WeldeNex
{
    public static partial class XPlaneFiles
    {
        public static void FMSSaveTo(string fmsSaveTo, dynamic route)
        {
            // An empty route writes no file.
            if (route.Count > 0)
            {
                SkScLogger.Log("FMSSaveTo: FMS saving to " + fmsSaveTo, "INFO");
                List<string> lines = new List<string>();
                
                lines.Add("I");
                lines.Add("1100 Version");
                lines.Add("CYCLE " + AiracCycle());

                lines.Add("NUMENR " + route.Count);

                int i = 0;
                while (true)
                {
                    if (i == 0 && route[i].type == 1)
                    {
                        route[i].via = "ADEP";
                        // Index 3 places ADEP after CYCLE and before NUMENR.
                        lines.Insert(3, "ADEP " + route[i].identifier);
                    }

                    if (i == route.Count - 1 && route[i].type == 1)
                    {
                        route[i].via = "ADES";
                        // Index 4 lands after ADEP and before NUMENR when ADEP exists, otherwise
                        // after NUMENR; a one-waypoint type 1 route gets both lines.
                        lines.Insert(4, "ADES " + route[i].identifier);
                    }

                    // Blank altitude and via are written back into the caller's route items as
                    // defaults.
                    if (String.IsNullOrEmpty((string)route[i].altitude))
                    {
                        route[i].altitude = "0";
                    }

                    if(String.IsNullOrEmpty((string)route[i].via))
                    {
                        route[i].via = "DRCT";
                    }

                    // Invariant culture keeps dots as decimal separators whatever the machine's
                    // locale.
                    string line = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5}", (int)route[i].type, route[i].identifier, route[i].via, Math.Round((double)route[i].altitude), (double)route[i].latitude, (double)route[i].longitude);

                    lines.Add(line);

                    i++;

                    if (i == route.Count)
                    {
                        break;
                    }

                }
                System.IO.File.WriteAllLines(fmsSaveTo, lines);
                SkScLogger.Log("FMSSaveTo: FMS saved to " + fmsSaveTo, "INFO");
            }

        }
    }
}
