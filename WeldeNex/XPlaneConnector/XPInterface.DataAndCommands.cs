using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Globalization;
using System.IO;
using WeldeNex;
using WeldeNex.Models;
using Microsoft.EntityFrameworkCore;

namespace XPlaneConnector 
{
    public static partial class XPInterface
    {
		public static void dataReceived(DataRefElement element)
		{
			lock(_lock) {
				lastDataReceived = DateTime.Now;
				if(!data.ContainsKey(element.DataRef)) {
					data[element.DataRef] = element;
				}
				switch(element.DataRef) {
					case "sim/time/total_running_time_sec":
						if(! WeldeNex.SkScConfig.versionPro) {
							// The check is skipped until one reading of at least 1 second has been
							// stored, so the first sample only sets the baseline.
							if(total_running_time_sec >= 1) {
								// In demo mode the session ends if the sim clock runs backwards or
								// more than daemonTimeout minutes have passed since the first
								// reading. For example, a daemonTimeout of 30 allows 1800 seconds.
								if(element.Value < total_running_time_sec || (element.Value - total_running_time_sec_Initial) > WeldeNex.SkScConfig.daemonTimeout*60) {
									WeldeNex.SkScLogger.Log("DEMO time expired!","INFO");
									WeldeNex.SkScLogger.Log("Closing user interfaces...","INFO");
									SetAviatorDataRef("aviator/running","EXIT");
									WeldeNex.SkScLogger.Log("Closing X-Plane...","INFO");
									// The quit request is sent five times, one second apart,
									// before the process exits.
									for(int i = 0; i < 5; i ++) {
										connector.QuitXPlane();
										System.Threading.Thread.Sleep(1000);
									}
									WeldeNex.SkScLogger.Log("DEMO terminated!","INFO");
									System.Threading.Thread.Sleep(1000);
									Environment.Exit(-898);
								}
							}
						}
						total_running_time_sec = data[element.DataRef].Value;
						// A zero baseline means it has not been captured yet, so the first reading
						// becomes the reference for elapsed demo time.
						if(total_running_time_sec_Initial == 0) {
							total_running_time_sec_Initial = total_running_time_sec;
						}
						break;
					case "sim/network/misc/network_time_sec":
						if(! WeldeNex.SkScConfig.versionPro) {
							if(network_time_sec >= 1) {
								// This is the same demo limit, measured with the network clock as
								// a second time source.
								if(element.Value < network_time_sec || (element.Value - network_time_sec_Initial) > WeldeNex.SkScConfig.daemonTimeout*60) {
									WeldeNex.SkScLogger.Log("DEMO time expired!","INFO");
									SetAviatorDataRef("aviator/running","EXIT");
									System.Threading.Thread.Sleep(5000);
									connector.QuitXPlane();
									System.Threading.Thread.Sleep(2000);
									Environment.Exit(-898);
								}
							}
						}
						network_time_sec = data[element.DataRef].Value;
						if(network_time_sec_Initial == 0) {
							network_time_sec_Initial = network_time_sec;
						}
						break;
					case "sim/time/total_flight_time_sec":
						// Total flight time dropping below the last value means the sim started a
						// new flight. A negative stored value is treated the same way.
						if(element.Value < flightTotalTime || flightTotalTime < 0) {
							WeldeNex.SkScLogger.Log("New flight detected","INFO");
							// Airport, runway, aircraft and airborne markers are cleared before
							// InitFlight, so the new flight rebuilds them from fresh data.
							currentAirport = string.Empty;
							currentRunway = string.Empty;
							currentAcfFilename = string.Empty;
							onAirFrom = DateTime.MinValue;
							onAirTo = DateTime.MinValue;

							InitFlight();
							if(data.ContainsKey("aviator/aircraft/acfn_flag")) {
								// A flag of "1" means the aircraft was loaded through ACFN, so its
								// identity is kept. Otherwise the sim picked the aircraft, and the
								// stored identity is blanked.
								if(data["aviator/aircraft/acfn_flag"].Data == "1") {
									WeldeNex.SkScLogger.Log("New flight detected. Plane selected by ACFN " + data["aviator/aircraft/acfn_flag"].Data + " " + data["aviator/aircraft/acfn"].Data + " " + data["aviator/aircraft/acfn_name"].Data,"INFO");
								}
								else
								{
									SetAviatorDataRef("aviator/aircraft/acfn","");
									SetAviatorDataRef("aviator/aircraft/acfn_name","");
									SetAviatorDataRef("aviator/aircraft/acf_filename","");
									SetAviatorDataRef("aviator/aircraft/id","");
									WeldeNex.SkScLogger.Log("New flight detected. Plane selected by XP " + data["aviator/aircraft/acfn_flag"].Data + " " + data["aviator/aircraft/acfn"].Data + " " + data["aviator/aircraft/acfn_name"].Data,"INFO");
								}
							}
							SetAviatorDataRef("aviator/toa","0");
							WeldeNex.SkSc_Sessions.ClearAllSessions();
						}
						flightTotalTime = element.Value;

						// Time on air is sent only after a takeoff has been seen. While still
						// airborne, onAirTo is unset, so it is measured up to now.
						if(onAirFrom > DateTime.MinValue) {
							DateTime test = onAirTo;
							if(test == DateTime.MinValue) {
								test = DateTime.Now;
							}
							TimeSpan elapsed = test - onAirFrom;
							SetAviatorDataRef("aviator/toa",elapsed.TotalSeconds.ToString());
						}
						break;
					case "sim/aircraft/view/acf_ICAO":
					case "sim/aircraft/view/acf_tailnum":
						element.Value++;
						WeldeNex.SkScLogger.Log(element.DataRef + " " + element.AsString(),"INFO");
						if(String.IsNullOrEmpty(currentRunway)) {
							getCurrentRunway();
						}
						if(String.IsNullOrEmpty(currentAirport)) {
							getCurrentAirport();
						}
						break;
					case "sim/flightmodel/failures/onground_any":
						// This acts only on a change of ground state, not on every repeated
						// sample.
						if(onground_any != (int)element.Value) {
							if(element.Value == 0)  {
								if(onAirFrom == DateTime.MinValue) {
									onAirFrom = DateTime.Now;
								}
								// A takeoff after a landing starts a new airborne period instead
								// of continuing the old one.
								if(onAirTo != DateTime.MinValue) {
									onAirTo = DateTime.MinValue;
									onAirFrom = DateTime.Now;
								}
							}
							else {
								// Landing is recorded only if a takeoff was seen first.
								if(onAirFrom != DateTime.MinValue) {
									onAirTo = DateTime.Now;
								}
							}
							onground_any = (int)element.Value;
						}
						break;
				}
			} // lock
		}

		public static void SendCommand(string command)
		{
			connector.SendCommand(command);
		}

		public static void SetDataRefValue(string dataref, float value)
		{
			connector.SetDataRefValue(dataref, value);
		}

		public static void SetDataRefValue(string dataref, int value)
		{
			connector.SetDataRefValue(dataref,value);
		}

		public static void SetDataRefValue(string dataref, byte value)
		{
			connector.SetDataRefValue(dataref,value);
		}

		public static void SetDataRefValue(string dataref, string value)
		{
			connector.SetDataRefValue(dataref,value);
		}

        public static void setLivery()
        {
            int livery_index = (int)data["sim/aircraft/view/acf_livery_index"].Value; 
            using (var db = new aviatorContext()) 
            { 
                // The aircraft id is parsed with en-US culture, so the format does not depend on
                // the machine locale.
                int acf_id = Convert.ToInt32(data["aviator/aircraft/id"].Data,CultureInfo.GetCultureInfo("en-US"));
                Aircraft acf = db.Aircraft.FirstOrDefault(a => a.Id == acf_id);
                // If the aircraft id is not in the database, nothing is saved.
                if(acf != null) {
                    acf.Livery = livery_index;
                    db.SaveChanges();
                }
            }

        }

		public static void ACFN(int acf_id,int acf_idx = 0)
		{
            using (var db = new aviatorContext()) 
            { 
                // First throws when no aircraft has this id.
                Aircraft acf = db.Aircraft.First(a => a.Id == acf_id);
                // This keeps the path from the Aircraft folder onward, with either separator. For
                // "C:\X\Aircraft\a.acf" it gives "Aircraft\a.acf", for "/x/Aircraft/a.acf"
                // "Aircraft/a.acf". If the marker is missing, IndexOf returns -1, so the whole path
                // is kept.
                int start_Path = acf.AcfFile.Replace('/', '\\').IndexOf(@"\Aircraft\") + 1;
                int length = acf.AcfFile.Length - start_Path;
                string filename = acf.AcfFile.Substring(start_Path,length);
				// Livery.Value throws if the aircraft has no stored livery.
				connector.ACFN(filename, (int)acf.Livery.Value, acf_idx);
                SetAviatorDataRef("aviator/aircraft/acfn", acf.Id.ToString());
                SetAviatorDataRef("aviator/aircraft/acfn_name", acf.Name);
                SetAviatorDataRef("aviator/aircraft/acfn_flag", "1");
            }
 		}

		public static void PREL(int pos_id,int acf_idx=0)
		{
            using (var db = new aviatorContext()) 
            { 
                // First throws when no position has this id. The nullable fields are read with
                // .Value, so each of them must be set.
                Positions pos = db.Positions.First(a => a.Id == pos_id);
                connector.PREL(pos.Latitude.Value, pos.Longitude.Value, pos.Psi.Value, pos.Elevation.Value, pos.Speed.Value, (int)pos.TypeStart.Value, acf_idx,"",0,0);
				InitFlight();
            }
		}

		public static void PREL(double lat, double lon, double psi, double ele=0, double spd = 0, int type_start = 6, int acf_idx = 0)
		{
			connector.PREL(lat, lon, psi, ele, spd, type_start, acf_idx,"",0,0);
			InitFlight();
		}

        public static void PREL(string airportId,int runwayId = 0, int runwayDir = 0, int acf_idx = 0)
        {
            // Type 11 starts on an airport runway. The coordinate arguments are zero because the
            // airport id and runway select the spot.
            int type_start = 11; // airport runway
            connector.PREL(0,0,0,0,0,type_start,acf_idx,airportId,runwayId,runwayDir);
            InitFlight();
        }

		public static void FPOS(string pos_name, string pos_descrip, string pos_url, string pos_country, string pos_city, string pos_airport, string pos_runway)
		{
			double pos_lat;
			double pos_lon;
			double pos_ele;
			double pos_psi;
			double pos_speed;
			// The position is read from the last received datarefs. It throws if any of them has
			// not arrived yet.
			pos_lat = data["sim/flightmodel/position/latitude"].Value;
			pos_lon = data["sim/flightmodel/position/longitude"].Value;
			pos_ele = data["sim/flightmodel/position/elevation"].Value;
			pos_psi = data["sim/flightmodel/position/true_psi"].Value;
			pos_speed = data["sim/flightmodel/position/true_airspeed"].Value;
            using (var db = new aviatorContext()) 
            { 
				Positions p = new Positions();
				p.Name = pos_name;
				p.Descrip = pos_descrip;
				p.Latitude = pos_lat;
				p.Longitude = pos_lon;
				p.Elevation = pos_ele;
				p.Psi = pos_psi;
				p.Speed = pos_speed;
				// Saved positions always use start type 6, the same default that the coordinate
				// PREL uses.
				p.TypeStart = 6;
				p.ImageUrl = pos_url;
				p.Country = pos_country;
				p.City = pos_city;
				p.Airport = pos_airport;
				p.Runway = pos_runway;
				db.Positions.Add(p);
				db.SaveChanges();
            }
		}

		public static void SetAviatorDataRef(string dataref, string value)
		{

			if(data.ContainsKey(dataref)) {
				data[dataref].Data = value;
				// Value counts changes, so readers can tell that the string was rewritten even
				// when the text is the same.
				data[dataref].Value ++;
			}
			else
			{
				DataRefElement element = new DataRefElement();
				element.Data = value;
				element.DataRef = dataref;
				// A new entry starts its change counter at 0.
				element.Value = 0;
				data[element.DataRef] = element;
				WeldeNex.SkScLogger.Log("XP Interface SetAviatorDataRef created " + dataref + " "+ value,"INFO");
			}
		}

		public static void getCurrentAirport()
		{
			float lat = data["sim/flightmodel/position/latitude"].Value;
			float lon = data["sim/flightmodel/position/longitude"].Value;

			using (var db = new aviatorContext()) 
			{
				// The distance is the squared difference in degrees, not a true distance. The
				// limit of 0.2 keeps airports within about 0.447 degrees in latitude and longitude
				// combined.
				string sql = @"SELECT ((latitude - {0})*(latitude - {0})) + ((longitude - {1})*(longitude - {1})) as distance, * FROM airports where distance < 0.2 order by distance limit 1";

				// If no airport is close enough, currentAirport stays as it was.
				Airports airport = db.Airports.FromSqlRaw(sql, lat, lon).FirstOrDefault();
				if(airport != null) {
					currentAirport = airport.Icao;
					SetAviatorDataRef("aviator/airport/from/name", currentAirport);
					WeldeNex.SkScLogger.Log("aviator/airport/from/name "  + airport.Icao,"INFO");
				}
			}
		}

		public static void SetCurrentAircrat(WeldeNex.Models.Aircraft acf)
		{
			currentAcfFilename = Path.GetFileNameWithoutExtension(acf.AcfFile);
			currentAcfFullPath = acf.AcfFile;
			SetAviatorDataRef("aviator/aircraft/acf_filename",currentAcfFilename);
			SetAviatorDataRef("aviator/aircraft/id",acf.Id.ToString());
			SetAviatorDataRef("aviator/aircraft/name",acf.Name);
			WeldeNex.SkScLogger.Log("aviator/aircraft/acf_filename "  + currentAcfFilename,"INFO");
			// The aircraft counts as a helicopter when its class contains "helicopter" in any
			// letter case. This choice picks the default_heli fallback files.
			isHelicopter = acf.Class.ToLower().Contains("helicopter");
			SetAviatorDataRef("aviator/aircraft/helicopter", isHelicopter ? "1" : "0");
			if(isHelicopter) {
				WeldeNex.SkScLogger.Log("aviator/aircraft/helicopter " + isHelicopter.ToString(),"INFO");
			}

			// Per-aircraft settings sit in an acf folder next to the log file, named after the
			// aircraft file without its extension.
			string aviatorACFFolder = Path.Combine(Path.GetDirectoryName(WeldeNex.SkScLogger.log_path),"acf",currentAcfFilename);
			if(!Directory.Exists(aviatorACFFolder)) {
				Directory.CreateDirectory(aviatorACFFolder);
			}
			// The view and ACF settings are applied only after the folder exists and the current
			// aircraft fields are set.
			SetPlaneView("pilot");
			SetCurrentACFSettings();
			SetCurrentACFEngine();
			SetCurrentACFSwitches();
			WeldeNex.SkScConfig.RefreshTabConfiguration();
			WeldeNex.SkScLogger.Log("SetCurrentAircrat directory " + aviatorACFFolder,"INFO");
		}

		public static string GetCurrentACFFolder()
		{
			// The "default" folder is used when no aircraft has been set.
			string acf_filename = "default";
			if(!String.IsNullOrEmpty(currentAcfFilename)) {
				acf_filename = currentAcfFilename;
			}
			string aviatorACFFolder = Path.Combine(Path.GetDirectoryName(WeldeNex.SkScLogger.log_path),"acf",acf_filename);
			if(!Directory.Exists(aviatorACFFolder)) {
				Directory.CreateDirectory(aviatorACFFolder);
			}
			WeldeNex.SkScLogger.Log("GetCurrentACFFolder " + aviatorACFFolder,"INFO");
			return aviatorACFFolder;
		}

		public static string GetACFDataFile(string dataFile)
		{
			WeldeNex.SkScLogger.Log("GetACFDataFile " + dataFile,"INFO");
			string data = String.Empty;
			string log_dir = Path.GetDirectoryName(WeldeNex.SkScLogger.log_path);
			string currentACFFolder = GetCurrentACFFolder();
			string defaultacf_filename = "default";
			if(isHelicopter) {
				defaultacf_filename = "default_heli";
			}

			string dafaultAircraftFolder = Path.Combine(log_dir,"acf",defaultacf_filename);
			string dataFileAviatorFolder = string.Empty;
			if(currentAcfFilename.StartsWith("b738") && currentAcfFullPath.Contains("B737-800X")) {
				dataFileAviatorFolder = Path.Combine(currentACFFolder + ".zibo",dataFile);
			}
			// A file under an "aviator" folder beside the aircraft file comes first, then the user
			// folder, then the default aircraft folder.
			if(File.Exists(Path.Combine(Path.GetDirectoryName(currentAcfFullPath),"aviator",dataFile))) {
				dataFileAviatorFolder = Path.Combine(Path.GetDirectoryName(currentAcfFullPath),"aviator",dataFile);
			}
			else
			if(File.Exists(Path.Combine(currentACFFolder,dataFile))) {
				dataFileAviatorFolder = Path.Combine(currentACFFolder,dataFile);  // user data
			}
			else
			{
				dataFileAviatorFolder = Path.Combine(dafaultAircraftFolder,dataFile);  // default aircraft data
			}
			if(File.Exists(dataFileAviatorFolder)) {
				WeldeNex.SkScLogger.Log("GetACFDataFile found at " + dataFileAviatorFolder,"INFO");
				string[] lines = File.ReadAllLines(dataFileAviatorFolder);
				// Lines starting with "--" or "//" are dropped as comments. The rest are joined
				// with no separator, so line breaks are lost.
				data = String.Join("", lines.Where(l=>!l.TrimStart().StartsWith("--") && !l.TrimStart().StartsWith("//")).ToArray());
			}
			else
			{
				 WeldeNex.SkScLogger.Log("GetACFDataFile NOT found " + dataFileAviatorFolder,"INFO");
			}
			// An empty string is returned when no file is found.
			return data;
		}
    }
}
