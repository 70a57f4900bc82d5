/*
 * Saves the pilot's current head position and orientation, read from the shared `data` lookup, as
 * a named view in a JSON views.data file. It first picks which file to use, parses any existing
 * entries, refreshes or drops entries with the same name, and then rewrites the file, or deletes
 * it if no entries remain. It also lists weather dataref names.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Net.Sockets;
using Newtonsoft.Json;
using System.Dynamic;
using Commons.Music.Midi;
using System.Linq;
using XPlaneConnector;

namespace XPlaneConnector {
	public static partial class XPInterface {
		/// <summary>
		/// `view_name` is matched exactly against each stored entry's name. When `deleteView` is
		/// true, every matching entry is dropped instead of updated.
		/// </summary>
		public static void ThisPlaneViewsAdd(string view_name, bool deleteView = false) {
			var acf_folder = GetCurrentACFFolder();
			var views_data = Path.Combine(acf_folder, "views.data");
			// The aviator override file beside the acf is the one GetThisPlaneViews reads.
			var override_views = string.IsNullOrEmpty(currentAcfFullPath) ? "" : Path.Combine(Path.GetDirectoryName(currentAcfFullPath), "aviator", "views.data");
			if (File.Exists(override_views))
				views_data = override_views;
			// 737-800X mod checker
			if (currentAcfFilename.StartsWith("b738") && currentAcfFullPath.Contains("B737-800X")) {
				// This check runs after the override check, so this folder is used even when an
				// aviator override file exists.
				views_data = Path.Combine(acf_folder + ".zibo", "views.data");
			}
			dynamic data_views = null;
			var to_write = new List<dynamic>();
			var found_view = false;
			// This entry is written only when no stored entry has the same name.
			dynamic view = new ExpandoObject();
			view.name = view_name;
			view.pilots_head_x = data["sim/graphics/view/pilots_head_x"].Value;
			view.pilots_head_y = data["sim/graphics/view/pilots_head_y"].Value;
			view.pilots_head_z = data["sim/graphics/view/pilots_head_z"].Value;
			view.pilots_head_psi = data["sim/graphics/view/pilots_head_psi"].Value;
			view.pilots_head_the = data["sim/graphics/view/pilots_head_the"].Value;
			view.pilots_head_phi = data["sim/graphics/view/pilots_head_phi"].Value;
			if (File.Exists(views_data)) {
				var text = File.ReadAllLines(views_data);
				// Lines starting with `--` or `//` after leading whitespace are dropped. The
				// remaining lines are joined with no separator before parsing.
				var json_text = string.Join("", text.Where(l => !l.TrimStart().StartsWith("--") && !l.TrimStart().StartsWith("//")).ToArray());
				data_views = JsonConvert.DeserializeObject(json_text);

				// The parsed JSON is expected to be a top-level array of objects that have a
				// `name` property.
				foreach (var view_data in data_views) {
					// If the name appears more than once, every copy is refreshed and kept, or
					// every copy is removed when deleting.
					if ((string)view_data.name == view_name) {
						view_data.pilots_head_x = data["sim/graphics/view/pilots_head_x"].Value;
						view_data.pilots_head_y = data["sim/graphics/view/pilots_head_y"].Value;
						view_data.pilots_head_z = data["sim/graphics/view/pilots_head_z"].Value;
						view_data.pilots_head_psi = data["sim/graphics/view/pilots_head_psi"].Value;
						view_data.pilots_head_the = data["sim/graphics/view/pilots_head_the"].Value;
						view_data.pilots_head_phi = data["sim/graphics/view/pilots_head_phi"].Value;
						if (!deleteView) {
							to_write.Add(view_data);
							found_view = true;
						}
					} else {
						to_write.Add(view_data);
					}
				}
			}
			// Example: the file holds views A and B. Adding C writes A, B, C. Deleting A writes
			// only B. Deleting the only view leaves the list empty.
			if (!found_view && !deleteView) {
				to_write.Add(view);
			}
			// An empty list deletes the file rather than writing an empty array.
			if (to_write != null && to_write.Count > 0) {
				File.WriteAllText(views_data, JsonConvert.SerializeObject(to_write));
			} else {
				if (File.Exists(views_data))
					File.Delete(views_data);
			}
		}

		/// <summary>
		/// Each read returns a new array of 32 names. Five are single values, and cloud, wind,
		/// turbulence and shear each have three layers.
		/// </summary>
		public static string[] WeatherDatarefs {
			get => new string[] {
				"sim/weather/visibility_reported_m",
				"sim/weather/rain_percent",
				"sim/weather/thunderstorm_percent",
				"sim/weather/runway_friction",
				"sim/weather/runway_is_patchy",
				"sim/weather/cloud_type[0]",
				"sim/weather/cloud_type[1]",
				"sim/weather/cloud_type[2]",
				"sim/weather/cloud_base_msl_m[0]",
				"sim/weather/cloud_base_msl_m[1]",
				"sim/weather/cloud_base_msl_m[2]",
				"sim/weather/cloud_tops_msl_m[0]",
				"sim/weather/cloud_tops_msl_m[1]",
				"sim/weather/cloud_tops_msl_m[2]",
				"sim/weather/wind_altitude_msl_m[0]",
				"sim/weather/wind_altitude_msl_m[1]",
				"sim/weather/wind_altitude_msl_m[2]",
				"sim/weather/wind_direction_degt[0]",
				"sim/weather/wind_direction_degt[1]",
				"sim/weather/wind_direction_degt[2]",
				"sim/weather/wind_speed_kt[0]",
				"sim/weather/wind_speed_kt[1]",
				"sim/weather/wind_speed_kt[2]",
				"sim/weather/turbulence[0]",
				"sim/weather/turbulence[1]",
				"sim/weather/turbulence[2]",
				"sim/weather/shear_speed_kt[0]",
				"sim/weather/shear_speed_kt[1]",
				"sim/weather/shear_speed_kt[2]",
				"sim/weather/shear_direction_degt[0]",
				"sim/weather/shear_direction_degt[1]",
				"sim/weather/shear_direction_degt[2]"};
		}

	}
}
