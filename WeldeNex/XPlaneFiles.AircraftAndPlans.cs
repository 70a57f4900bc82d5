/*
 * Keeps a local database of aircraft and flight plans in step with an X-Plane install.
 * CheckAllAircrafts first drops aircraft rows whose .acf file is gone, then walks the Aircraft
 * folder tree recursively. For each .acf file it parses the "P key value" lines and creates or
 * updates one Aircraft row keyed by file path. Flight-plan import takes .fms files from X-Plane's
 * Output/FMS plans folder, or from a route folder beside the database, and hands each to
 * ImportFMSFile with a source flag. After the X-Plane import it deletes plan rows whose file no
 * longer exists there. All of these methods read xplane_path, so it must be set before they run.
 */
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.Extensions.Configuration.Json;
using Newtonsoft.Json;
using WeldeNex.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace WeldeNex
{
	public static partial class XPlaneFiles
	{
		// read each ACF file to get data there..set statis, rating, icon, etc
		// folder first
		// Aircraft/CategoryFolder/AircraftFolder

		private static void CheckAllAircrafts()
		{
			using (var ctx = new aviatorContext())
			{
				// Rows are only marked for removal inside the loop; the one SaveChanges after it
				// deletes them together.
				foreach (var ac in ctx.Aircraft)
				{
					// sometimes the user removed an aircraft manually and we get an error later down the road...
					if (!System.IO.File.Exists(ac.AcfFile))
					{
						ctx.Aircraft.Remove(ac);
						
					}
				}
				ctx.SaveChanges();
			}

			// The timing covers only the folder scan, not the cleanup above.
			DateTime s = DateTime.Now;
			GetAllAircrafts(Path.Combine(xplane_path, "Aircraft"));
			DateTime e = DateTime.Now;
			TimeSpan diff = e - s;
			SkScLogger.Log("ACF TOTAL time " + diff.TotalMilliseconds.ToString(), "INFO");
		}

		/// <summary>
		/// Reads the .acf files of each subfolder, then recurses into that subfolder, so files
		/// lying directly in the starting folder are never read. The extension check is
		/// case-sensitive, so ".ACF" files are skipped. A failing file is logged and the scan goes
		/// on; a failure while listing a folder's files ends the scan of that folder's remaining
		/// siblings.
		/// </summary>
		private static void GetAllAircrafts(string acfPath)
		{
			try
			{
				foreach (var d in System.IO.Directory.GetDirectories(acfPath))
				{
					var files = System.IO.Directory.GetFiles(d);
					foreach (var file in files)
					{
						if (Path.GetExtension(file) == ".acf")
						{
							try
							{
								DateTime t1 = DateTime.Now;
								GetACFInfo(file);
								DateTime t2 = DateTime.Now;

								TimeSpan diff = t2 - t1;
								SkScLogger.Log("ACF Load time " + diff.TotalMilliseconds.ToString() + " for " + d, "INFO");
							}
							catch (Exception ex)
							{
								SkScLogger.LogException(ex, "GetACFInfo", "ERROR");
							}
						}
					}
					GetAllAircrafts(d);
				}
			}
			catch (Exception ex)
			{
				SkScLogger.LogException(ex, "GetAllAircrafts", "ERROR");
			}
		}

		private static void GetACFInfo(string acf_file)
		{
			// Each file gets its own context and its own SaveChanges, so every valid file is
			// written as soon as it is parsed.
			using (var ctx = new aviatorContext())
			{
				string[] lines = System.IO.File.ReadAllLines(acf_file);

				// The default "1" means a file without a _user_can_fly line counts as flyable.
				string showInSim = getACFdataref(lines, "acf/_user_can_fly", "1");
				// An empty first line or fewer than three lines make the file invalid.
				bool isvalid = lines.Length > 2 && lines[0].StartsWith('I') && lines[2].StartsWith("ACF") && showInSim == "1";

				if (isvalid)
				{
					// The version is the text before the first space of the second line, so "1105
					// version" gives 1105. A line with no space or a non-numeric prefix throws,
					// and the caller logs it.
					string vers = lines[1].Substring(0, lines[1].IndexOf(' '));
					int version = Convert.ToInt32(vers, CultureInfo.GetCultureInfo("en-US"));

					string name = getACFdataref(lines, "acf/_name");
					if (string.IsNullOrEmpty(name))
					{
						name = System.IO.Path.GetFileNameWithoutExtension(acf_file);
					}

					string descrip = getACFdataref(lines, "acf/_descrip");
					string icao = getACFdataref(lines, "acf/_ICAO");
					string tailnum = getACFdataref(lines, "acf/_tailnum");

					string studio = getACFdataref(lines, "acf/_studio");
					string manufacturer = getACFdataref(lines, "acf/_manufacturer");

					string isairliner = getACFdataref(lines, "acf/_is_airliner");
					string iscargo = getACFdataref(lines, "acf/_is_cargo");
					string isexperimental = getACFdataref(lines, "acf/_is_experimental");
					string isgeneralaviation = getACFdataref(lines, "acf/_is_general_aviation");
					string isglider = getACFdataref(lines, "acf/_is_glider");
					string isglossy = getACFdataref(lines, "acf/_is_glossy");
					string ishelicopter = getACFdataref(lines, "acf/_is_helicopter");
					string ismilitary = getACFdataref(lines, "acf/_is_military");
					string issci_fi = getACFdataref(lines, "acf/_is_sci_fi");
					string isseaplane = getACFdataref(lines, "acf/_is_seaplane");
					string isultralight = getACFdataref(lines, "acf/_is_ultralight");
					string isvtol = getACFdataref(lines, "acf/_is_vtol");

					// The first set flag in this order wins: a file marked both helicopter and
					// military gets "Helicopter". If no flag is set, the class stays empty.
					string ratingAsClass = string.Empty;
					if (ishelicopter == "1")
						ratingAsClass = "Helicopter";
					else if (ismilitary == "1")
						ratingAsClass = "Military";
					else if (isairliner == "1")
						ratingAsClass = "Airliner";
					else if (isgeneralaviation == "1")
						ratingAsClass = "General Aviation";
					else if (iscargo == "1")
						ratingAsClass = "Cargo";
					else if (isglider == "1")
						ratingAsClass = "Glider";
					else if (isseaplane == "1")
						ratingAsClass = "Seaplane";
					else if (isultralight == "1")
						ratingAsClass = "Ultralight";
					else if (isvtol == "1")
						ratingAsClass = "VTOL";
					else if (isexperimental == "1")
						ratingAsClass = "Experimental";
					else if (issci_fi == "1")
						ratingAsClass = "Sci_fi";
					else if (isglossy == "1")
						ratingAsClass = "Glossy";

					// check for icon file to use..
					string fn_without_ext = System.IO.Path.GetFileNameWithoutExtension(acf_file);
					string parent_dir = System.IO.Directory.GetParent(acf_file).FullName;
					string thumbnail = "";
					// The path is built but not checked for existence. For version 1105 and
					// "C172.acf" it is "<folder>/C172_icon11.png". Versions outside 1000–1199 keep
					// an empty thumbnail.
					if (version >= 1100 && version <= 1199)
					{
						// version 11 icon...
						thumbnail = Path.Combine(parent_dir, fn_without_ext + "_icon11.png");
					}

					if (version >= 1000 && version <= 1099)
					{
						// version 10 icon...
						thumbnail = Path.Combine(parent_dir, fn_without_ext + "_icon.png");
						
					}

					// The match is on the exact path string, so rescanning the same file updates
					// its row instead of adding another. Livery and Favorite are set only for new
					// rows, and existing rows keep theirs.
					Aircraft acf = ctx.Aircraft.Where(a => a.AcfFile == acf_file).FirstOrDefault();
					if (acf == null)
					{
						acf = new Aircraft();
						acf.AcfFile = acf_file;
						acf.Livery = 0;
						acf.Favorite = 0;
						ctx.Aircraft.Add(acf);
					}
					acf.Name = name;
					acf.Descrip = descrip;
					acf.Version = version;
					acf.Icao = icao;
					acf.Tailnum = tailnum;
					acf.Thumbnail = thumbnail;
					acf.Manufacturer = manufacturer;
					acf.Creator = studio;
					acf.Class = ratingAsClass;
					ctx.SaveChanges();
				}
				else
				{
					// This branch also runs when the file is empty or shorter than three lines.
					string msg = string.Format("[{0} {1} {2} {3}]", lines.Length > 0, lines.Length > 0 && lines[0].StartsWith('I'), lines.Length > 2 && lines[2].StartsWith("ACF"), showInSim == "1");
					SkScLogger.Log(acf_file + " is not a valid aircraft for Aviator. " + msg, "INFO");
				}
			}
		}

		/// <summary>
		/// Finds the first line that starts with "P ", then the key, then a space, compared
		/// ordinally. The trailing space stops "acf/_name" from matching a longer key. "P acf/_ICAO
		/// C172" yields "C172". When no line matches, defaultValue is returned.
		/// </summary>
		private static string getACFdataref(string[] acf, string dataref, string defaultValue = "")
		{
			string prefix = string.Format("P {0} ", dataref);
			string line = Array.Find(acf, element => element.StartsWith(prefix, StringComparison.Ordinal));
			if (!string.IsNullOrEmpty(line))
			{
				return line.Substring(prefix.Length, line.Length - prefix.Length); // remove extra spaces in front
			}
			return defaultValue;
		}

		public static string[] getXplaneFMSs()
		{
			// Returns an empty array rather than null when the folder is missing. The entries are
			// bare file names without paths.
			string[] list = new string[0];
			string fmsPath = Path.Combine(xplane_path, "Output", "FMS plans");
			if (Directory.Exists(fmsPath))
			{
				list = Directory.GetFiles(fmsPath, "*.fms", SearchOption.TopDirectoryOnly).Select(f => Path.GetFileName(f)).ToArray();
			}
			return list;
		}

		public static void ImportFMSs()
		{
			SkScLogger.Log("Importing FMS files", "INFO");

			ImportXPlaneFMSs();
		}

		public static void ImportXPlaneFMSs()
		{
			string fmsPath = Path.Combine(xplane_path, "Output", "FMS plans");
			if (Directory.Exists(fmsPath))
			{
				SkScLogger.Log("Importing FMS files from " + fmsPath, "INFO");
				var files = Directory.GetFiles(fmsPath, "*.fms", SearchOption.TopDirectoryOnly);
				foreach (var file in files)
				{
					ImportFMSFile(file, 0);
				}

				// remove any non existing files
				SkScLogger.Log("Removing orphan database entries", "INFO");
				using (var ctx = new aviatorContext())
				{
					// Each row's Filename is joined to the X-Plane plan folder. Rows whose file is
					// missing there are deleted, each with its own SaveChanges.
					foreach (var fpl in ctx.Fpl)
					{
						// check for filename link
						string filenameLink = Path.Combine(xplane_path, "Output", "FMS plans", fpl.Filename);
						if (!System.IO.File.Exists(filenameLink))
						{
							SkScLogger.Log("Removing non existing " + fpl.Filename, "INFO");
							ctx.Fpl.Remove(fpl);
							ctx.SaveChanges();
						}
					}

				}
			}
			else
			{
				SkScLogger.Log("X-Plane FMS folder not found " + fmsPath, "INFO");
			}
		}

		public static void ImportAviatorFMSs()
		{
			// The route folder sits beside the database file. This import does no orphan cleanup.
			string skys_path = System.IO.Path.GetDirectoryName(aviatorContext.database_path);
			string fmsPath = Path.Combine(skys_path, "route");
			SkScLogger.Log("Importing FMS files from " + fmsPath, "INFO");
			var files = Directory.GetFiles(fmsPath, "*.fms", SearchOption.TopDirectoryOnly);
			foreach (var file in files)
			{
				// Flag 1 here versus 0 in ImportXPlaneFMSs tells ImportFMSFile which folder the
				// plan came from.
				ImportFMSFile(file, 1);
			}
		}
	}
}
