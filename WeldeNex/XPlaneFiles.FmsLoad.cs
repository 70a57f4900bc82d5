using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace WeldeNex
{
    public static partial class XPlaneFiles
    {
        /// <summary>
        /// Reads an X-Plane .fms flight plan, format 3 ("type id altitude lat lon") or 1100
        /// ("type id via altitude lat lon" after ADEP/ADES/NUMENR), into departure, destination,
        /// oversion, location and waypoints (type, id, via, altitude, latitude, longitude, metadata).
        /// </summary>
        public static dynamic FMSLoad(string fmsFile)
        {
            dynamic plan = new ExpandoObject();
            var waypoints = new List<dynamic>();
            plan.location = Path.GetDirectoryName(fmsFile);
            plan.waypoints = waypoints;

            var lines = File.ReadAllLines(fmsFile).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            long version = lines.Length > 1 ? long.Parse(lines[1].Split(' ')[0], CultureInfo.InvariantCulture) : 0;
            plan.oversion = version;

            foreach (var line in lines.Skip(2))
            {
                var f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (version >= 1100 && (f[0] == "ADEP" || f[0] == "DEP") && f.Length > 1) plan.departure = f[1];
                if (version >= 1100 && (f[0] == "ADES" || f[0] == "DES") && f.Length > 1) plan.destination = f[1];
                bool isWaypoint = version >= 1100 ? f.Length >= 6 : f.Length >= 5;
                if (!isWaypoint || !int.TryParse(f[0], out int type)) continue;

                int at = version >= 1100 ? 3 : 2;
                dynamic w = new ExpandoObject();
                w.type = type;
                w.id = f[1];
                w.via = version >= 1100 ? f[2] : (type == 1 ? "" : "DRCT");
                w.altitude = double.Parse(f[at], CultureInfo.InvariantCulture);
                w.latitude = double.Parse(f[at + 1], CultureInfo.InvariantCulture);
                w.longitude = double.Parse(f[at + 2], CultureInfo.InvariantCulture);
                w.metadata = null;
                GetWaypointData(w);
                waypoints.Add(w);
            }

            if (!HasProperty(plan, "departure") && waypoints.Count > 0 && waypoints[0].type == 1) plan.departure = (string)waypoints[0].id;
            if (!HasProperty(plan, "destination") && waypoints.Count > 1 && waypoints[waypoints.Count - 1].type == 1) plan.destination = (string)waypoints[waypoints.Count - 1].id;
            return plan;
        }

        public static bool HasProperty(dynamic item, string name)
        {
            if (item is IDictionary<string, object> dictionary)
                return dictionary.ContainsKey(name);
            return item != null && ((object)item).GetType().GetProperty(name) != null;
        }
    }
}
