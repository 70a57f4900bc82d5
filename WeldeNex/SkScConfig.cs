using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WeldeNex.Models;

namespace WeldeNex
{
    /// <summary>
    /// The server's configuration: appsettings.json beside the program and environment variables
    /// ("section:key", or SECTION__KEY in the environment), the settings kept in the datasettings
    /// table, the licence state, the base maps and the flags read from the X-Plane folder.
    /// </summary>
    public static class SkScConfig
    {
        static IConfiguration configuration;

        /// <summary>The folder that holds Data, appsettings.json and wwwroot; the web host's content root.</summary>
        public static string WorkingDirectory { get; set; }

        public static void InitConfig()
        {
            if (string.IsNullOrEmpty(WorkingDirectory))
            {
                SkScLogger.findLogPath();
                WorkingDirectory = SkScLogger.root_directory;
            }
            configuration = new ConfigurationBuilder()
                .SetBasePath(WorkingDirectory)
                .AddJsonFile("appsettings.json", optional: true)
                .AddEnvironmentVariables()
                .Build();
            SkScLogger.Log("Configuration loaded from " + WorkingDirectory, "INFO");
        }

        public static string getString(string key, string def)
        {
            return configuration?[key] ?? def;
        }

        public static int getInt(string key, int def)
        {
            return int.TryParse(configuration?[key], out int value) ? value : def;
        }

        public static bool getBool(string key, bool def)
        {
            return bool.TryParse(configuration?[key], out bool value) ? value : def;
        }

        public static int storeId => getInt("WeldeNex:storeId", 0);
        public static string apiHost => getString("WeldeNex:apiHost", "127.0.0.1:9890");
        /// <summary>Minutes a copy without a pro licence stays linked to X-Plane; fixed, not a setting.</summary>
        public const int daemonTimeout = 30;
        public static bool isEGPWSActive => getBool("egpws:active", false);
        public static string elevationEGPWSPath => getString("egpws:path", "");

        static string FlyWithLuaScripts => Path.Combine(XPlaneFiles.xplane_path ?? "", "Resources", "plugins", "FlyWithLua", "Scripts");
        public static bool isPfxInstalled => Directory.Exists(Path.Combine(FlyWithLuaScripts, "PFX2020"));
        public static bool isAviator4FWLInstalled => File.Exists(Path.Combine(FlyWithLuaScripts, "Aviator4FWL.lua"));

        /// <summary>The aircraft file the FlyWithLua script reported through Fwl/SelectedACF.</summary>
        public static string FWL_SelectedPlane { get; set; }
        public static List<RouteWaypoint> waypoints { get; } = new List<RouteWaypoint>();
        public static bool autopilotHasPull { get; set; }
        public static List<TabConfig> tabConfiguration { get; private set; } = new List<TabConfig>();

        public static string RemoveSpecialCharacters(string text)
        {
            return Regex.Replace(text ?? "", "[^A-Za-z0-9_.-]", "");
        }

        #region settings
        public static string getSetting(string group, string name, string def)
        {
            using (var db = new aviatorContext())
            {
                var setting = db.Datasettings.FirstOrDefault(s => s.SettingGroup == group && s.SettingName == name);
                return setting?.SettingValue ?? def;
            }
        }

        public static void setSetting(string group, string name, string value)
        {
            using (var db = new aviatorContext())
            {
                var setting = db.Datasettings.FirstOrDefault(s => s.SettingGroup == group && s.SettingName == name);
                if (setting == null)
                {
                    setting = new Datasettings { SettingGroup = group, SettingName = name, SettingIsvisible = 1, SettingIseditable = 1, SettingIssystem = 0 };
                    db.Datasettings.Add(setting);
                }
                setting.SettingValue = value;
                db.SaveChanges();
            }
        }

        public static void setSettingInt(string group, string name, int value)
        {
            setSetting(group, name, value.ToString());
        }

        /// <summary>Creates the tables of the model where the database has none, and the settings the server reads.</summary>
        public static void CheckDatabase()
        {
            using (var db = new aviatorContext())
            {
                if (db.Database.EnsureCreated())
                    SkScLogger.Log("Database tables created", "INFO");
            }
            if (string.IsNullOrEmpty(getSetting("SKSC", "INSTALLATIONID", "")))
                setSetting("SKSC", "INSTALLATIONID", Guid.NewGuid().ToString("N").ToUpperInvariant());
            if (getSetting("DATABASE", "VERSION", null) == null)
                setSetting("DATABASE", "VERSION", "1");
            SkScLogger.Log("Installation id " + getSetting("SKSC", "INSTALLATIONID", ""), "INFO");
        }

        /// <summary>Makes the weather presets file that the weather panel lists and saves to.</summary>
        public static void CheckPresets()
        {
            string presets = Path.Combine(Path.GetDirectoryName(SkScLogger.log_path), "weather.data");
            if (!File.Exists(presets))
                File.WriteAllText(presets, "[]");
        }

        /// <summary>Reloads the tab list of the custom_tabs table after an aircraft change.</summary>
        public static void RefreshTabConfiguration()
        {
            using (var db = new aviatorContext())
            {
                tabConfiguration = db.CustomTabs.OrderBy(t => t.TabOrder)
                    .Select(t => new TabConfig { TabName = t.TabName, Visible = t.TabVisible == 1 }).ToList();
            }
        }
        #endregion

        #region licence
        public static bool licenseValid { get; set; }
        public static bool versionPro { get; set; }
        public static string licenseReason { get; set; } = "";

        /// <summary>
        /// Reads Data/license.txt, the file the activation writes. It is valid only when it parses
        /// and its token is this installation's id; a licence number above 0 is the pro version.
        /// </summary>
        public static void GetLicense()
        {
            licenseValid = false;
            versionPro = false;
            string licFile = Path.Combine(Path.GetDirectoryName(aviatorContext.database_path), "license.txt");
            licenseDataClass license = null;
            if (!File.Exists(licFile))
                licenseReason = "No licence file was found. Activate this copy.";
            else
            {
                try { license = JsonConvert.DeserializeObject<licenseDataClass>(File.ReadAllText(licFile)); }
                catch (Exception e) { SkScLogger.LogException(e, "SkScConfig GetLicense", "ERROR"); }
                if (license == null)
                    licenseReason = "The licence file cannot be read.";
                else if (license.token != getSetting("SKSC", "INSTALLATIONID", ""))
                    licenseReason = "The licence file belongs to another installation.";
                else
                {
                    licenseValid = true;
                    versionPro = license.license > 0;
                    licenseReason = "";
                }
            }
            SkScLogger.Log("License valid: " + licenseValid + (licenseValid ? (versionPro ? " (pro)" : "") : " - " + licenseReason), "INFO");
        }
        #endregion

        #region maps
        /// <summary>The enabled base maps of Data/maps.data: name, mapURL, attribution.</summary>
        public static List<JObject> activeMaps { get; private set; } = new List<JObject>();

        public static void GetMaps()
        {
            string mapsFile = Path.Combine(Path.GetDirectoryName(SkScLogger.log_path), "maps.data");
            try
            {
                var json = string.Join("", File.ReadAllLines(mapsFile).Where(l => !l.TrimStart().StartsWith("--") && !l.TrimStart().StartsWith("//")));
                activeMaps = JArray.Parse(json).OfType<JObject>().Where(m => (bool?)m["enabled"] ?? false).ToList();
            }
            catch (Exception e)
            {
                SkScLogger.LogException(e, "SkScConfig GetMaps", "ERROR");
            }
        }

        public static int GetSelectedMap(string sufix)
        {
            int.TryParse(getSetting("MAPS", "SELECTED" + sufix, "0"), out int id);
            return id >= 0 && id < activeMaps.Count ? id : 0;
        }

        public static void SetSelectedMap(int id, string sufix)
        {
            setSettingInt("MAPS", "SELECTED" + sufix, id);
        }
        #endregion
    }
}
