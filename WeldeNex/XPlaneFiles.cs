/*
 * Locates an X-Plane installation, launches it, reads its version and navigation cycle, and
 * rebuilds the application's airport and navigation tables from X-Plane's data files. Find_Xplane
 * fills the shared xplane_path field, from which the launch, version, cycle and import paths are
 * built, so it has to run first; Import_XPlane_Files calls it itself when the field is still
 * empty. A marker file written by UpdateXPdata makes Import_XPlane_Files back up and clear the
 * earth_nav, earth_fix and airports tables. Any of those tables then found empty is reloaded by
 * Import_Earth_Nav, Import_Earth_Fix or Import_apt_dat. Each importer wipes its own tables, reads
 * its text file line by line, splits on spaces and saves all parsed rows with one SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WeldeNex.Models;

namespace WeldeNex
{
    public static partial class XPlaneFiles
    {
        /// <summary>
        /// Root of the X-Plane installation as a full path, set by Find_Xplane and read by
        /// AiracCycle, Start_XPlane, Get_XPlane_Version and Import_XPlane_Files; an empty value
        /// makes Import_XPlane_Files run the search again.
        /// </summary>
        public static string xplane_path;
        /// <summary>
        /// Text taken from the first line of Log.txt by Get_XPlane_Version; it stays null until
        /// that method runs, and a missing log sets a fixed placeholder text instead.
        /// </summary>
        public static string xplane_version;

        /// <summary>
        /// A folder counts as an X-Plane root when it holds all three subfolders Aircraft,
        /// Resources and Output; Find_Xplane applies this test while walking up from the
        /// executable.
        /// </summary>
        public static bool Is_Xplane_Folder(string path)
        {
            if (Directory.Exists(Path.Combine(path, "Aircraft")) &&
                Directory.Exists(Path.Combine(path, "Resources")) &&
                Directory.Exists(Path.Combine(path, "Output")))
            { return true; }
            else
            {
                return false;
            }
        }

        public static int AiracCycle()
        {
            // Fallback cycle, returned when no file is found or the chosen file yields no number.
            int cycle_info = 1703;
            // The GNS430 cycle file wins whenever it exists: if it is present but its first line
            // does not parse, the airport cache file is not consulted and the fallback is
            // returned.
            string txtfile = Path.Combine(xplane_path, "Custom Data", "GNS430", "navdata", "cycle_info.txt");
            int value;
            if (File.Exists(txtfile))
            {
                string[] lines = File.ReadAllLines(txtfile);

                if (lines.Length != 0)
                {
                    // Only the text after the first colon of the first line is parsed, e.g. a
                    // first line 'label: 1905' gives ' 1905', and int.TryParse accepts the
                    // surrounding spaces; any text after a second colon lands in later elements
                    // and is ignored.
                    string[] Elements = lines[0].Split(':');
                    if (Elements.Length > 1)
                    {
                        if (int.TryParse(Elements[1], out value))
                        {
                            cycle_info = value;
                        }
                    }
                }
            }
            else
            {
                txtfile = Path.Combine(xplane_path, "Output", "caches", "airport.db", "airac_cycle");
                if (File.Exists(txtfile))
                {
                    // The whole file is parsed as one number; int.TryParse with its default style
                    // allows leading and trailing white space, so '1905' followed by a newline
                    // still gives 1905.
                    string cycleText = File.ReadAllText(txtfile);
                    if (!string.IsNullOrEmpty(cycleText))
                    {
                        if (int.TryParse(cycleText, out value))
                        {
                            cycle_info = value;
                        }
                    }
                }
            }

            return cycle_info;
        }

        public static void Find_Xplane()
        {
            try
            {
                SkScLogger.Log("Find_Xplane() started", "INFO");
                // A configured path takes priority over the search; the empty default means
                // nothing is configured.
                xplane_path = SkScConfig.getString("x-plane:path", "");
                // A relative path in the configuration is taken from the working directory.
                if (xplane_path.Trim() != "")
                    xplane_path = Path.GetFullPath(xplane_path, SkScConfig.WorkingDirectory);
                
                // A configured folder that does not exist is dropped so the search below runs
                // instead; an existing folder is kept without the Is_Xplane_Folder test.
                if (!Directory.Exists(xplane_path))
                {
                    xplane_path = string.Empty;
                }

                if (string.IsNullOrEmpty(xplane_path.Trim()))
                {


                    // The search starts at the folder of the running executable, so it only
                    // succeeds when the application sits somewhere inside the X-Plane tree.
                    string localpath = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                    try
                    {

                        // Each step goes up one level. Reaching the root makes GetParent return
                        // null, which throws into the catch below, leaving the path empty.
                        while (!Is_Xplane_Folder(localpath))
                        {
                            localpath = Directory.GetParent(localpath).FullName;
                        }
                        // Reached only when a matching ancestor was found; the loop stops at the
                        // first one, the one nearest the executable.
                        xplane_path = localpath;
                        SkScLogger.Log("xplane_path found at: " + xplane_path, "INFO");

                    }
                    catch (Exception e)
                    {
                        SkScLogger.LogException(e, "Find_Xplane() Is_Xplane_Folder", "ERROR");
                    }

                    // An unsuccessful search ends the whole process with exit code -103;
                    // Environment.Exit does not return, so nothing after this runs.
                    if (String.IsNullOrEmpty(xplane_path))
                    {
                        SkScLogger.Log("XPlaneFiles Find_Xplane xplane_path NOT FOUND!", "INFO");
                        Environment.Exit(-103);

                    }
                    else
                    {
                        SkScLogger.Log("xplane_path found  at: " + xplane_path, "INFO");
                    }
                }
                else
                {
                    SkScLogger.Log("xplane_path defined at: " + xplane_path, "INFO");
                }

            }
            catch (Exception e)
            {
                // Failures outside the upward search are only logged, leaving xplane_path with
                // whatever value it had reached.
                SkScLogger.LogException(e, "XPlaneFiles Find_Xplane", "ERROR");
            }

        }
        public static void Start_XPlane()
        {
            // The Windows executable name is the default; macOS and Linux replace it, and any
            // other platform keeps it.
            String xp_exec = Path.Combine(xplane_path, "X-Plane.exe");
            String xp_args = String.Empty;
            String xp_work_dir = xplane_path;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                // On macOS the binary inside the app bundle is started directly; an empty
                // WorkingDirectory makes the child start in this process's current directory.
                xp_exec = Path.Combine(xplane_path, "X-Plane.app", "Contents", "MacOS", "X-Plane");
                xp_work_dir = string.Empty;
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                // Three Linux executable names are tried in this order, and the first one that
                // exists is used.
                xp_exec = Path.Combine(xplane_path, "X-Plane-i686");
                if (!File.Exists(xp_exec))
                {
                    xp_exec = Path.Combine(xplane_path, "X-Plane-x86_64");
                }
                if (!File.Exists(xp_exec))
                {
                    xp_exec = Path.Combine(xplane_path, "X-Plane-amd64");
                }
                if (!File.Exists(xp_exec))
                {
                    // When none exists the file name becomes this message, so the log line below
                    // shows it as the path, Process.Start then throws and the catch logs the
                    // error.
                    xp_exec = "No linux executable found.";
                }
            }

            try
            {
                SkScLogger.Log("Starting X-Plane at " + xp_exec, "INFO");
                System.Diagnostics.Process XPlaneProcess = new System.Diagnostics.Process();

                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo()
                {
                    FileName = xp_exec,
                    Arguments = xp_args,
                    WorkingDirectory = xp_work_dir

                };
                XPlaneProcess.StartInfo = startInfo;
                // The process is started and not waited for; the Process object is not kept, so
                // nothing here follows X-Plane after launch.
                XPlaneProcess.Start();
            }
            catch (Exception e)
            {
                // Start errors are logged at INFO level and swallowed, so callers cannot tell
                // whether X-Plane started.
                SkScLogger.Log("Error starting X-Plane: " + e.Message, "INFO");

            }
        }

        public static void UpdateXPdata()
        {
            SkScLogger.Log("UpdateXPdata() executed", "INFO");
            // The marker lives in the Data folder under the logger's root directory, the same
            // folder Import_XPlane_Files checks.
            string datafolder = Path.Combine(SkScLogger.root_directory, "Data");
            string datafile = Path.Combine(datafolder, "updatexpdata.inf");
            if (File.Exists(datafile))
            {
                // The marker's presence, not its text, is what makes the import clear and reload
                // the data tables.
                File.Delete(datafile);
            }
            File.WriteAllText(datafile, "Updating airport and navigation data from X-Plane");

            // The import runs at once on the calling thread and consumes the marker it just wrote.
            Import_XPlane_Files();


        }

        public static void Import_XPlane_Files()
        {
            string datafolder = Path.Combine(SkScLogger.root_directory, "Data");
            // Files of an update: updatexpdata.inf requests it, update.inf marks it as in
            // progress, updatexpdata.bak keeps the consumed request and updated.inf marks it as
            // finished.
            string datainffile = Path.Combine(datafolder, "updatexpdata.inf");
            string databakfile = Path.Combine(datafolder, "updatexpdata.bak");
            string updateinffile = Path.Combine(datafolder, "update.inf");
            string updatedinffile = Path.Combine(datafolder, "updated.inf");
            string updatedbakfile = Path.Combine(datafolder, "updated.bak");
            // True only while a requested update is running; it decides whether update.inf is
            // renamed to updated.inf at the end.
            bool isupdating = false;

            try
            {
                // This context runs the clearing SQL and the emptiness checks; each importer opens
                // its own contexts, and Count() queries the database each time, so the checks see
                // what earlier importers saved.
                using (aviatorContext db = new aviatorContext())
                {

                    // Lets the import run before Find_Xplane was called; a failed search there
                    // exits the process.
                    if (String.IsNullOrEmpty(xplane_path))
                    {
                        Find_Xplane();
                    }


                    if (File.Exists(datainffile))
                    {
                        SkScLogger.Log("Updating X-Plane data due updatexpdata.inf", "INFO");
                        isupdating = true;
                        // File.Move throws when its target exists, so the old backup files are
                        // deleted before the request is moved.
                        if (File.Exists(updatedbakfile))
                        {
                            File.Delete(updatedbakfile);
                        }

                        if (File.Exists(databakfile))
                        {
                            File.Delete(databakfile);
                        }

                        // An update.inf left by an interrupted update is replaced.
                        File.Copy(datainffile, updateinffile, true);
                        File.Move(datainffile, databakfile);

                        // The backup is taken before any table is emptied.
                        SkScLogger.performBackup();

                        SkScLogger.Log("Clearing current earth_nav table...", "INFO");
                        // Runways are not cleared here; Import_apt_dat clears them itself together
                        // with the airports.
                        db.Database.ExecuteSqlRaw("DELETE FROM earth_nav;");

                        SkScLogger.Log("Clearing current earth_fix table...", "INFO");
                        db.Database.ExecuteSqlRaw("DELETE FROM earth_fix;");

                        SkScLogger.Log("Clearing current airports table...", "INFO");
                        db.Database.ExecuteSqlRaw("DELETE FROM airports;");

                        // The DELETE statements already ran through ExecuteSqlRaw; this context
                        // tracks no entities, so SaveChanges has nothing to write.
                        db.SaveChanges();
                        SkScLogger.Log("Clearing done.", "INFO");
                    }

                    // Each table is loaded only when it is empty, so on a normal start existing
                    // data is kept and only a cleared or never-filled table is read from X-Plane.
                    if (db.EarthNav.Count() == 0)
                    {

                        // Source files come from the default data folders of the installation; a
                        // missing file is logged and its table stays empty, so the next call tries
                        // again.
                        string navfullpath = Path.Combine(xplane_path, "Resources", "default data", "earth_nav.dat");
                        if (File.Exists(navfullpath))
                        {
                            Import_Earth_Nav(navfullpath);
                        }
                        else
                        {
                            SkScLogger.Log("FILE NOT FOUND: " + navfullpath, "INFO");
                        }
                    }

                    if (db.EarthFix.Count() == 0)
                    {

                        string fixfullpath = Path.Combine(xplane_path, "Resources", "default data", "earth_fix.dat");
                        if (File.Exists(fixfullpath))
                        {
                            Import_Earth_Fix(fixfullpath);
                        }
                        else
                        {
                            SkScLogger.Log("FILE NOT FOUND: " + fixfullpath, "INFO");
                        }
                    }

                    if (db.Airports.Count() == 0)
                    {

                        string aptfullpath = Path.Combine(xplane_path, "Resources", "default scenery", "default apt dat", "Earth nav data", "apt.dat");
                        if (File.Exists(aptfullpath))
                        {
                            Import_apt_dat(aptfullpath);
                        }
                        else
                        {
                            SkScLogger.Log("FILE NOT FOUND: " + aptfullpath, "INFO");
                        }
                    }

                    // Reached only if every step above succeeded; an exception jumps to the catch
                    // and leaves update.inf in place as the mark of an unfinished update.
                    if (isupdating)
                    {
                        // An updated.inf from an earlier update is deleted because File.Move does
                        // not overwrite.
                        if (File.Exists(updatedinffile))
                        {
                            File.Delete(updatedinffile);
                        }

                        File.Move(updateinffile, updatedinffile);
                        isupdating = false;
                        SkScLogger.Log("Updating X-Plane data done.", "INFO");
                    }

                    SkScLogger.Log("Loading aircrafts...", "INFO");
                    // Aircraft are checked after every import call, whether or not a data update
                    // ran.
                    CheckAllAircrafts();

                }
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed; tables already cleared stay empty until a
                // later call finds them empty and reloads them.
                SkScLogger.LogException(e, "XPlaneFiles Import_XPlane_Files", "ERROR");
            }
        }


        public static void Get_XPlane_Version()
        {
            // The version is taken from the first line of Log.txt in the installation root.
            String filepath = Path.Combine(xplane_path, "Log.txt");
            if (File.Exists(filepath))
            {
                string log_data_line;
                // FileShare.ReadWrite lets the file be opened while another process still has it
                // open for writing; the StreamReader owns the stream and closes it when disposed.
                var fileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using (StreamReader reader = new StreamReader(fileStream))
                {
                    log_data_line = reader.ReadLine() ?? "";
                }

                SkScLogger.Log("Get_XPlane_LogData " + log_data_line, "INFO");
                if (!String.IsNullOrEmpty(log_data_line))
                {
                    // The first 12 characters are dropped and the rest kept, e.g. a 20-character
                    // line gives its last 8 characters.
                    xplane_version = log_data_line.Substring(12, log_data_line.Length - 12);
                }
            }
            else
            {
                xplane_version = "Unkknown";
            }

            SkScLogger.Log("Get_XPlane_Version " + xplane_version, "INFO");
        }

        public static void Import_Earth_Nav(string filepath)
        {
            SkScLogger.Log("Importing " + filepath, "INFO");
            // Clearing runs in its own short-lived context before the import context is created;
            // deleting the table's sqlite_sequence row restarts its AUTOINCREMENT numbering, so
            // new ids begin at 1 again.
            using (aviatorContext cleandb = new aviatorContext())
            {
                cleandb.Database.ExecuteSqlRaw("delete from earth_nav");
                cleandb.Database.ExecuteSqlRaw("delete from sqlite_sequence where name = 'earth_nav'");
                cleandb.SaveChanges();
            }
            // Counts every line read, skipped ones included, and is only used for the log.
            int linecount = 0;

            string line = null;
            DateTime Start = DateTime.Now;
            // The reader is closed when the method ends, also when a parse error is thrown.
            using System.IO.StreamReader file = new System.IO.StreamReader(filepath);
            using (aviatorContext db = new aviatorContext())
            {
                while ((line = file.ReadLine()) != null)
                {
                    // Splitting with RemoveEmptyEntries treats any run of spaces as one separator,
                    // so column alignment in the file does not matter.
                    string[] Elements = line.Split(" ", StringSplitOptions.RemoveEmptyEntries);
                    // A line is taken as a navaid only with at least nine fields and a first token
                    // of one or two characters; longer first tokens are skipped.
                    if ((Elements.Count() >= 9) && (Elements[0].Length <= 2))
                    {
                        // record type  latitude   longitude  elev  freq   range  bearing   ident   airport_id  rwy(for ILS-cat)   name

                        EarthNav nav = new EarthNav();
                        nav.RowCode = Convert.ToInt32(Elements[0], CultureInfo.GetCultureInfo("en-US"));
                        nav.Latitude = Convert.ToDouble(Elements[1], CultureInfo.GetCultureInfo("en-US"));
                        nav.Longitude = Convert.ToDouble(Elements[2], CultureInfo.GetCultureInfo("en-US"));
                        nav.Elevation = Convert.ToInt32(Elements[3], CultureInfo.GetCultureInfo("en-US"));
                        nav.Frequency = Convert.ToInt32(Elements[4], CultureInfo.GetCultureInfo("en-US"));
                        // Range is parsed as a double and truncated toward zero, e.g. '25.9'
                        // becomes 25.
                        nav.Range = (int)Convert.ToDouble(Elements[5], CultureInfo.GetCultureInfo("en-US"));
                        // C# % keeps the sign of the left operand, e.g. 360 becomes 0 and 365.5
                        // becomes 5.5, while a negative bearing stays negative.
                        nav.Bearing = Convert.ToDouble(Elements[6], CultureInfo.GetCultureInfo("en-US")) % 360;  //bearing may be 0 and 360 (or more per magnetic declination) same value but if not coverted will be different!
                        nav.Identifier = Elements[7];
                        nav.Airport = Elements[8];
                        nav.Region = Elements[9];
                        string stringname = String.Empty;

                        // For row codes 2, 3, 12 and 13 the name starts at field 10; every other
                        // code carries a runway at field 10 and the name from field 11. The name
                        // pieces are rejoined with single spaces, e.g. tokens 'ALPHA' and 'BETA'
                        // give 'ALPHA BETA'.
                        if (Elements[0] == "2" || Elements[0] == "3" || Elements[0] == "12" || Elements[0] == "13")
                        {
                            for (int i = 10; i < Elements.Count(); i++)
                            {
                                if (stringname != "")
                                {
                                    stringname = stringname + " ";
                                }

                                stringname = stringname + Elements[i];
                            }

                            nav.Name = stringname;

                        }
                        else
                        {

                            for (int i = 11; i < Elements.Count(); i++)
                            {
                                if (stringname != "")
                                {
                                    stringname = stringname + " ";
                                }

                                stringname = stringname + Elements[i];
                            }

                            nav.Name = stringname;
                            nav.Runway = Elements[10];

                        }
                        // Rows stay tracked until the single SaveChanges after the loop; a Convert
                        // failure on any row throws out of the method before that call, so none of
                        // the file's rows are saved while the table has already been emptied.
                        db.EarthNav.Add(nav);
                    }
                    linecount++;
                }
                db.SaveChanges();
            }
            file.Close();
            SkScLogger.Log("There were " + linecount.ToString() + " lines.", "INFO");
            // The elapsed time covers reading, parsing and the save, not the clearing step, which
            // ran before Start was taken.
            TimeSpan ts = DateTime.Now - Start;
            SkScLogger.Log("Time: " + ts.TotalMilliseconds.ToString(), "INFO");

        }
        public static void Import_Earth_Fix(string filepath)
        {
            SkScLogger.Log("Importing " + filepath, "INFO");
            // Same clearing as for earth_nav: rows removed and the AUTOINCREMENT counter reset.
            using (aviatorContext cleandb = new aviatorContext())
            {
                cleandb.Database.ExecuteSqlRaw("delete from earth_fix");
                cleandb.Database.ExecuteSqlRaw("delete from sqlite_sequence where name = 'earth_fix'");
                cleandb.SaveChanges();
            }
            int linecount = 0;
            string line = null;
            DateTime Start = DateTime.Now;
            using System.IO.StreamReader file = new System.IO.StreamReader(filepath);
            using (aviatorContext db = new aviatorContext())
            {
                while ((line = file.ReadLine()) != null)
                {
                    string[] Elements = line.Split(" ", StringSplitOptions.RemoveEmptyEntries);
                    // linecount > 2 skips the first three lines (indexes 0, 1 and 2); after that,
                    // lines with five or six fields are taken as fixes.
                    if (linecount > 2 && Elements.Count() >= 5 && Elements.Count() <= 6)
                    {
                        EarthFix fix = new EarthFix();

                        // Field order: latitude, longitude, identifier, airport, region, then the
                        // waypoint type as an integer.
                        fix.Latitude = Convert.ToDouble(Elements[0], CultureInfo.GetCultureInfo("en-US"));
                        fix.Longitude = Convert.ToDouble(Elements[1], CultureInfo.GetCultureInfo("en-US"));
                        fix.Identifier = Elements[2];
                        fix.Airport = Elements[3];
                        fix.Region = Elements[4];

                        fix.WaypointType = Convert.ToInt32(Elements[5], CultureInfo.GetCultureInfo("en-US"));
                        db.EarthFix.Add(fix);
                    }
                    linecount++;
                }

                // All fixes are written in this one SaveChanges, so a parse error before it leaves
                // the emptied table with none of the file's rows, as in the navaid import.
                db.SaveChanges();
            }
            file.Close();
            SkScLogger.Log("There were " + linecount.ToString() + " lines.", "INFO");
            TimeSpan ts = DateTime.Now - Start;
            SkScLogger.Log("Time: " + ts.TotalMilliseconds.ToString(), "INFO");

        }

        //https://developer.x-plane.com/article/airport-dat-airports-file-version-1000-format-specification/
        public static void Import_apt_dat(string filepath)
        {
            SkScLogger.Log("Importing " + filepath, "INFO");
            // Runways are cleared together with airports because both are rebuilt from apt.dat;
            // both AUTOINCREMENT counters are reset.
            using (aviatorContext cleandb = new aviatorContext())
            {
                cleandb.Database.ExecuteSqlRaw("delete from airports");
                cleandb.Database.ExecuteSqlRaw("delete from sqlite_sequence where name = 'airports'");
                cleandb.Database.ExecuteSqlRaw("delete from runways");
                cleandb.Database.ExecuteSqlRaw("delete from sqlite_sequence where name = 'runways'");
                cleandb.SaveChanges();
            }

            int linecount = 0;

            string line = null;
            DateTime Start = DateTime.Now;
            // The loop is a line-by-line state machine: f_icao and airport describe the airport
            // whose block is open, the three lists gather its boundary points, runway ends and
            // frequencies, inboundaries marks an open 130 block and airportHeader marks an open
            // airport block.
            string f_icao = string.Empty;
            Airports airport = null;
            string f_name = string.Empty;
            List<Tuple<double, double>> boundaries = new List<Tuple<double, double>>();
            List<Tuple<double, double>> rwyboundaries = new List<Tuple<double, double>>();
            bool inboundaries = false;
            bool airportHeader = false;
            List<Tuple<int, string>> frequencies = new List<Tuple<int, string>>();
            using System.IO.StreamReader file = new System.IO.StreamReader(filepath);
            using (aviatorContext db = new aviatorContext())
            {
                while ((line = file.ReadLine()) != null)
                {

                    // Every check below sees each line, so one line can feed more than one of
                    // them; header, metadata and runway checks use the split fields, while the
                    // boundary and frequency checks test how the raw line starts.
                    string[] Elements = line.Split(" ", StringSplitOptions.RemoveEmptyEntries);
                    //airport header
                    if (Elements.Count() >= 4 && Elements[0] == "1")
                    {
                        // A row code 1 header starts a new airport: the per-airport lists are
                        // emptied, field 1 gives the elevation, field 4 the ICAO ident and fields
                        // 5 onward the name joined with single spaces.
                        boundaries.Clear();
                        rwyboundaries.Clear();
                        frequencies.Clear();
                        f_name = string.Empty;

                        for (int i = 5; i < Elements.Count(); i++)
                        {
                            if (f_name != "")
                            {
                                f_name = f_name + " ";
                            }
                            f_name = f_name + Elements[i];
                        }

                        f_icao = Elements[4];
                        airport = new Airports();
                        airport.Icao = f_icao;
                        airport.Name = f_name;
                        airport.Elevation = Convert.ToInt32(Elements[1], CultureInfo.GetCultureInfo("en-US"));
                        // AirportBegin and AirportEnd are zero-based line indexes into apt.dat,
                        // e.g. a header on the file's 101st line stores 100.
                        airport.AirportBegin = linecount;
                        // The airport is tracked from here on, so fields set on later lines are
                        // still written by the single SaveChanges at the end.
                        db.Airports.Add(airport);
                        airportHeader = true; 

                    }

                    //Airport coodinates
                    if (airportHeader && Elements.Count() > 2 && Elements[0] == "1302" && Elements[1] == "datum_lat" && airport != null)
                    {
                        // 1302 metadata lines set their value whenever they appear inside the
                        // block, and overwrite a runway midpoint set earlier.
                        airport.Latitude = Convert.ToDouble(Elements[2], CultureInfo.GetCultureInfo("en-US"));

                    }

                    if (airportHeader && Elements.Count() > 2 && Elements[0] == "1302" && Elements[1] == "datum_lon" && airport != null)
                    {
                        airport.Longitude = Convert.ToDouble(Elements[2], CultureInfo.GetCultureInfo("en-US"));

                    }

                    if (airportHeader && Elements.Count() > 2 && Elements[0] == "1302" && Elements[1] == "iata_code" && airport != null)
                    {
                        airport.Iata = Elements[2];
                    }

                    if (airportHeader && Elements.Count() > 2 && Elements[0] == "1302" && Elements[1] == "transition_alt" && airport != null)
                    {
                        // Transition altitude and country keep all tokens after the key, joined
                        // with single spaces, so a multi-word value survives the split.
                        string stringname = string.Empty;

                        for (int i = 2; i < Elements.Count(); i++)
                        {
                            if (stringname != "")
                            {
                                stringname = stringname + " ";
                            }
                            stringname = stringname + Elements[i];
                        }

                        airport.TransitionAlt = stringname;
                    }

                    if (airportHeader && Elements.Count() > 2 && Elements[0] == "1302" && Elements[1] == "country" && airport != null)
                    {
                        string stringname = string.Empty;

                        for (int i = 2; i < Elements.Count(); i++)
                        {
                            if (stringname != "")
                            {
                                stringname = stringname + " ";
                            }
                            stringname = stringname + Elements[i];
                        }

                        airport.Country = stringname;
                    }

                    if (airportHeader && Elements.Count() >= 7 && Elements[0] == "100")
                    {

                        Runways runway = new Runways();

                        // Runways link to their airport by the ICAO text, not by a database id.
                        runway.Airport = f_icao;
                        // Fields 1 to 7 describe the whole runway; fields 8 to 16 and 17 to 25
                        // hold the same layout for its two ends.
                        runway.Width = Convert.ToDouble(Elements[1], CultureInfo.GetCultureInfo("en-US"));
                        runway.Surface = Convert.ToInt32(Elements[2], CultureInfo.GetCultureInfo("en-US"));
                        runway.Shoulder = Convert.ToInt32(Elements[3], CultureInfo.GetCultureInfo("en-US"));
                        runway.Smoothness = Convert.ToDouble(Elements[4], CultureInfo.GetCultureInfo("en-US"));
                        runway.CentreLineLights = Convert.ToInt32(Elements[5], CultureInfo.GetCultureInfo("en-US"));
                        runway.EdgeLighting = Convert.ToInt32(Elements[6], CultureInfo.GetCultureInfo("en-US"));
                        runway.AutoSigns = Convert.ToInt32(Elements[7], CultureInfo.GetCultureInfo("en-US"));

                        //RUNWAY Side 1
                        runway.RunwayA = Elements[8];
                        runway.LatitudeA = Convert.ToDouble(Elements[9], CultureInfo.GetCultureInfo("en-US"));
                        runway.LongitudeA = Convert.ToDouble(Elements[10], CultureInfo.GetCultureInfo("en-US"));
                        runway.DisplacedThresholdA = Convert.ToDouble(Elements[11], CultureInfo.GetCultureInfo("en-US"));
                        runway.OverrunA = Convert.ToDouble(Elements[12], CultureInfo.GetCultureInfo("en-US"));
                        runway.RunwayMarkingsA = Convert.ToInt32(Elements[13], CultureInfo.GetCultureInfo("en-US"));
                        runway.ApproachLightingA = Convert.ToInt32(Elements[14], CultureInfo.GetCultureInfo("en-US"));
                        runway.TdzlightingA = Convert.ToInt32(Elements[15], CultureInfo.GetCultureInfo("en-US"));
                        runway.Reila = Convert.ToInt32(Elements[16], CultureInfo.GetCultureInfo("en-US"));

                        //RUNWAY Side 2
                        runway.RunwayB = Elements[17];
                        runway.LatitudeB = Convert.ToDouble(Elements[18], CultureInfo.GetCultureInfo("en-US"));
                        runway.LongitudeB = Convert.ToDouble(Elements[19], CultureInfo.GetCultureInfo("en-US"));
                        runway.DisplacedThresholdB = Convert.ToDouble(Elements[20], CultureInfo.GetCultureInfo("en-US"));
                        runway.OverrunB = Convert.ToDouble(Elements[21], CultureInfo.GetCultureInfo("en-US"));
                        runway.RunwayMarkingsB = Convert.ToInt32(Elements[22], CultureInfo.GetCultureInfo("en-US"));
                        runway.ApproachLightingB = Convert.ToInt32(Elements[23], CultureInfo.GetCultureInfo("en-US"));
                        runway.TdzlightingB = Convert.ToInt32(Elements[24], CultureInfo.GetCultureInfo("en-US"));
                        runway.Reilb = Convert.ToInt32(Elements[25], CultureInfo.GetCultureInfo("en-US"));

                        //Calculate lenght
                        runway.TotalLength = Math.Round((GeoUtils.distance((double)runway.LatitudeA,
                                                                           (double)runway.LongitudeA,
                                                                           (double)runway.LatitudeB,
                                                                           (double)runway.LongitudeB, 'K') * 1000), 2);


                        // TotalLength above is the GeoUtils distance between the two runway ends
                        // for unit 'K', multiplied by 1000 and rounded to two decimals, e.g.
                        // 2.3456789 becomes 2345.68.
                        db.Runways.Add(runway);

                        //in case thre is no boundary make one only with runway coordinates

                        Tuple<double, double> temppoint = new Tuple<double, double>((double)runway.LatitudeA, (double)runway.LongitudeA);
                        // Both runway ends are kept as fallback boundary points, used only when
                        // the airport has no 130 boundary points when its block ends.
                        rwyboundaries.Add(temppoint);
                        temppoint = new Tuple<double, double>((double)runway.LatitudeB, (double)runway.LongitudeB);
                        rwyboundaries.Add(temppoint);


                        //as some airport dont have header coordinates calculate here
                        if(airport != null)
                        {
                            if(airport.Longitude == null)
                            {
                                if (airport.Latitude == null)
                                {
                                    // The midpoint of a runway is used only while both coordinates
                                    // are still missing, so the first runway sets them and later
                                    // runways leave them.
                                    GeoUtils.midPoint((double)runway.LatitudeA, (double)runway.LongitudeA, (double)runway.LatitudeB, (double)runway.LongitudeB, out double lat, out double lon);
                                    airport.Latitude = lat;
                                    airport.Longitude = lon;
                                }
                            }
                        }
                    }

                    // A row code 130 opens the boundary block. The 111 to 114 nodes that follow
                    // are collected until a 113 or 114 closes the ring.
                    if (airportHeader && line.IndexOf("130 ") == 0)
                    {
                        // A line start is tested through IndexOf == 0; the trailing space keeps
                        // 1302 lines from matching, since their fourth character is '2'.
                        inboundaries = true;
                    }

                    if (airportHeader && inboundaries)
                    {

                        // The plain (111, 113) and bezier (112, 114) nodes are read, each by its
                        // own position. Other node codes inside the boundary block give no points.
                        if (line.IndexOf("111 ") == 0 || line.IndexOf("112 ") == 0 || line.IndexOf("113 ") == 0 || line.IndexOf("114 ") == 0)
                        {
                            // Field 1 is the latitude and field 2 the longitude; points are stored
                            // as (latitude, longitude) tuples.
                            string[] Coordparse = line.Split(" ", StringSplitOptions.RemoveEmptyEntries); //to avoid double space etc
                            Tuple<double, double> newpoint = new Tuple<double, double>(Convert.ToDouble(Coordparse[1], CultureInfo.GetCultureInfo("en-US")), Convert.ToDouble(Coordparse[2], CultureInfo.GetCultureInfo("en-US")));
                            boundaries.Add(newpoint);

                            // Only the ring up to the first closing node (113 or 114) is stored.
                            // If a later 130 block appears, its points are added to the same list,
                            // and the serialized value is replaced when that block ends.
                            if (inboundaries && (line.IndexOf("113 ") == 0 || line.IndexOf("114 ") == 0)) //check if last
                            {
                                inboundaries = false;
                                if (boundaries.Count() > 0)
                                {
                                    // Newtonsoft writes each tuple as an object with Item1 and
                                    // Item2, so the stored text is a JSON array of {Item1:
                                    // latitude, Item2: longitude} objects.
                                    airport.Boundaries = JsonConvert.SerializeObject(boundaries);
                                }
                            }
                        }

                    }

                    if (airportHeader)
                    {
                        // Frequency rows are the codes 50 to 56 and 1050 to 1056; field 1 is read
                        // as an integer and fields 2 onward become the label, e.g. '1050 118500
                        // TOWER EAST' gives (118500, 'TOWER EAST').
                        if (line.IndexOf("50 ") == 0 || line.IndexOf("51 ") == 0 || line.IndexOf("52 ") == 0 || line.IndexOf("53 ") == 0 || line.IndexOf("54 ") == 0 || line.IndexOf("55 ") == 0 || line.IndexOf("56 ") == 0 ||
                            line.IndexOf("1050 ") == 0 || line.IndexOf("1051 ") == 0 || line.IndexOf("1052 ") == 0 || line.IndexOf("1053 ") == 0 || line.IndexOf("1054 ") == 0 || line.IndexOf("1055 ") == 0 || line.IndexOf("1056 ") == 0)
                        {
                            string[] Elements2 = line.Split(" ", StringSplitOptions.RemoveEmptyEntries);
                            string stringname = String.Empty;

                            for (int i = 2; i < Elements2.Count(); i++)
                            {
                                if (stringname != "")
                                {
                                    stringname = stringname + " ";
                                }

                                stringname = stringname + Elements2[i];
                            }

                            Tuple<int, string> tmpfreq = new Tuple<int, string>(Convert.ToInt32(Elements2[1], CultureInfo.GetCultureInfo("en-US")), stringname);
                            frequencies.Add(tmpfreq);


                        }

                    }

                    // A blank line ends the current airport's block. Blank lines outside a land
                    // airport's block (after it, or after a heliport or seaplane base) leave it as
                    // it is.
                    if (line.Length == 0 && airport != null && airportHeader)
                    {
                        //empty line save last airport
                        if (boundaries.Count() == 0)
                        {

                            // With no boundary points, the runway end points become the boundary,
                            // two per runway, in file order.
                            if (rwyboundaries.Count() > 0)
                            {
                                //in case thre is no boundary in header but runways
                                airport.Boundaries = JsonConvert.SerializeObject(rwyboundaries);
                            }
                            else
                            {
                                SkScLogger.Log("Airport " + airport.Icao + " no boundaries or runway found", "INFO");
                            }
                        }

                        if (frequencies.Count() > 0)
                        {
                            // Frequencies are serialized like the boundaries, as Item1 and Item2
                            // objects, and only when at least one was read.
                            airport.Frequencies = JsonConvert.SerializeObject(frequencies);
                        }

                        // The blank line's index closes the block; clearing airportHeader stops
                        // every per-airport check until the next header.
                        airport.AirportEnd = linecount;
                        airportHeader = false;
                    }

                    linecount++;
                }

                // Every airport and runway of the file is written in this one call.
                db.SaveChanges();
            }
            file.Close();
            SkScLogger.Log("There were " + linecount.ToString() + " lines.", "INFO");
            TimeSpan ts = DateTime.Now - Start;
            SkScLogger.Log("Time: " + ts.TotalMilliseconds.ToString(), "INFO");
            

        }

    }
}
