using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WeldeNex;
using WeldeNex.Models;
using System;
using System.Collections.Concurrent;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;

namespace XPlaneConnector
{
    public static partial class XPInterface
    {
        public static void SetCurrentACFEngine()
        {
            SkScLogger.Log("SetCurrentACFEngine initialization", "INFO");
            string engineData = GetACFDataFile("engine.data");

            dynamic specific = null;
            // The gauges are reset to an empty array first, so an aircraft with no engine.data, or
            // an empty one, ends up with no gauges rather than the previous aircraft's.
            engineGagues = JsonConvert.DeserializeObject("[]");

            if (!string.IsNullOrEmpty(engineData))
            {
                specific = JsonConvert.DeserializeObject(engineData);

                // An empty array in the file is skipped, which leaves the gauge list empty.
                if (specific != null && specific.Count > 0)
                {
                    engineGagues.Merge(specific, new JsonMergeSettings
                    {
                        MergeArrayHandling = MergeArrayHandling.Concat
                    });

                    SkScLogger.Log("SetCurrentACFEngine loaded: engine.data", "INFO");
                }
            }
        }

        public static void getCurrentRunway()
        {
            var latitude = data["sim/flightmodel/position/latitude"].Value;
            var longitude = data["sim/flightmodel/position/longitude"].Value;
            using (var context = new aviatorContext())
            {
                // Squared differences in raw degrees, with no square root or longitude scaling,
                // are enough to rank nearby runways. The 0.2 cutoff is in squared degrees, so
                // about 0.45 degrees of offset; beyond that nothing is found and the runway stays
                // unchanged.
                var query = "SELECT ((latitudeA - {0})*(latitudeA - {0})) + ((longitudeA - {1})*(longitudeA - {1})) as distanceA," +
                    "((latitudeB - {0}) * (latitudeB - {0})) + ((longitudeB - {1}) * (longitudeB - {1})) as distanceB, * " +
                    "FROM runways where distanceA < 0.2 or distanceB < 0.2 order by CASE WHEN distanceA < distanceB THEN distanceA ELSE distanceB END limit 1";

                var runway = context.Runways.FromSqlRaw(query, latitude, longitude).FirstOrDefault();

                if (runway != null)
                {
                    String currentRunway = "?";
                    var distanceA = GeoUtils.distance(latitude, longitude, (double)runway.LatitudeA, (double)runway.LongitudeA, 'K');
                    var distanceB = GeoUtils.distance(latitude, longitude, (double)runway.LatitudeB, (double)runway.LongitudeB, 'K');

                    // FromSqlRaw turns {0} and {1} into parameters, so the coordinates are never
                    // spliced into the SQL text. The end the aircraft is nearer to is reported,
                    // and a tie picks RunwayA.
                    if (distanceA > distanceB)
                    {
                        currentRunway = runway.RunwayB;
                    }
                    else
                    {
                        currentRunway = runway.RunwayA;
                    }

                    XPInterface.currentRunway = currentRunway;

                    XPInterface.SetAviatorDataRef("aviator/airport/from/runway", XPInterface.currentRunway);
                    SkScLogger.Log("aviator/airport/from/runway " + XPInterface.currentRunway, "INFO");
                }
            }
        }

        public static void syncCRS()
        {
            // Any failure, such as a missing dataref key, is logged and swallowed, leaving the
            // course unchanged.
            try
            {
                SkScLogger.Log("syncCRS debug:", "INFO");
                DataRefLogger("sim/cockpit2/radios/actuators/HSI_source_select_pilot");
                DataRefLogger("sim/cockpit/radios/nav_type[0]");
                DataRefLogger("sim/cockpit/radios/nav_type[1]");
                DataRefLogger("sim/cockpit/radios/nav_type[2]");
                DataRefLogger("sim/cockpit/radios/nav_type[3]");
                DataRefLogger("sim/cockpit/radios/nav_type[4]");
                DataRefLogger("sim/cockpit/radios/nav_type[5]");
                DataRefLogger("sim/cockpit/radios/nav_type[6]");
                DataRefLogger("sim/cockpit/radios/nav1_dir_degt");
                DataRefLogger("sim/cockpit/radios/nav2_dir_degt");
                DataRefLogger("sim/flightmodel/position/magpsi");

                var source = (int)data["sim/cockpit2/radios/actuators/HSI_source_select_pilot"].Value;
                var magpsi = data["sim/flightmodel/position/magpsi"].Value;

                // Only selector values 0 and 1 map to nav_type[0] and nav_type[1] and to a nav1 or
                // nav2 bearing; any other value falls back to the heading.
                if (source < 2)
                {
                    // A nav_type of 3 selects the bearing path; any other type falls back to the
                    // current heading.
                    var hsiType = data["sim/cockpit/radios/nav_type[" + source + "]"].Value;

                    if (hsiType == 3)
                    {
                        var navValue = source == 0 ? data["sim/cockpit/radios/nav1_dir_degt"].Value : data["sim/cockpit/radios/nav2_dir_degt"].Value;
                        // Adding the relative bearing to the magnetic heading gives an absolute
                        // course, e.g. heading 300 plus bearing 90 is 390, which wraps to 30.
                        var crsPilot = magpsi + navValue;

                        // Only one wrap is applied, so a result of 720 or more, or a negative
                        // bearing, is passed through unchanged.
                        if (crsPilot >= 360)
                        {
                            crsPilot = crsPilot - 360;
                        }

                        SkScLogger.Log("syncCRS result: " + crsPilot, "INFO");

                        SetDataRefValue("sim/cockpit2/radios/actuators/hsi_obs_deg_mag_pilot", crsPilot);

                        // Both the HSI OBS and the nav1 OBS get the same course whichever radio
                        // supplied it.
                        SetDataRefValue("sim/cockpit/radios/nav1_obs_degm", crsPilot);
                    }
                    else
                    {
                        SkScLogger.Log("syncCRS discarded, nav is not VOR/DME. magpsi applied.", "INFO");
                        SetDataRefValue("sim/cockpit2/radios/actuators/hsi_obs_deg_mag_pilot", magpsi);
                        SetDataRefValue("sim/cockpit/radios/nav1_obs_degm", magpsi);
                    }
                }
                else
                {
                    SkScLogger.Log("syncCRS discarded, nav is not active. magpsi applied.", "INFO");
                    SetDataRefValue("sim/cockpit2/radios/actuators/hsi_obs_deg_mag_pilot", magpsi);
                    SetDataRefValue("sim/cockpit/radios/nav1_obs_degm", magpsi);
                }
            }
            catch (Exception ex)
            {
                SkScLogger.LogException(ex, "XPInterface syncCRS", "ERROR");
            }
        }

        public static void DataRefLogger(string dataref)
        {
            // The en-US culture keeps decimal points stable in the log whatever the machine's
            // locale.
            var message = String.Format(CultureInfo.GetCultureInfo("en-US"), "{0}: {1}", dataref, data[dataref].Value);

            SkScLogger.Log(message, "INFO");
        }
    }
}
