/*
 * Loads the current aircraft's saved camera views from a views.data file and applies one of them
 * by name. SetPlaneView gets the parsed JSON from GetThisPlaneViews and picks the entry whose name
 * matches. It then writes that entry's six head position and angle values to X-Plane datarefs.
 * GetThisPlaneViews chooses which file to read, drops comment lines, and returns null if the file
 * is missing or cannot be parsed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using WeldeNex;

namespace XPlaneConnector {
    public static partial class XPInterface {
	    public static void SetPlaneView(string viewName) {
			dynamic json = GetThisPlaneViews();
		    if (json != null) {
			    // Both names are lowercased before comparing, and when several views share a name
			    // the first one wins.
			    dynamic planeView = ((System.Collections.IEnumerable)json).Cast<dynamic>().Where(p => ((string)p.name).ToLower() == viewName.ToLower()).FirstOrDefault();

			    if (planeView != null) {
				    SkScLogger.Log("SetPlaneView " + (string)planeView.name, "INFO");
				    SetDataRefValue("sim/graphics/view/pilots_head_x", (float)planeView.pilots_head_x);
				    SetDataRefValue("sim/graphics/view/pilots_head_y", (float)planeView.pilots_head_y);
				    SetDataRefValue("sim/graphics/view/pilots_head_z", (float)planeView.pilots_head_z);
				    SetDataRefValue("sim/graphics/view/pilots_head_psi", (float)planeView.pilots_head_psi);
				    SetDataRefValue("sim/graphics/view/pilots_head_the", (float)planeView.pilots_head_the);
				    SetDataRefValue("sim/graphics/view/pilots_head_phi", (float)planeView.pilots_head_phi);
			    }
			    else
				    SkScLogger.Log("SetPlaneView VIEW NOT FOUND: " + viewName, "INFO");
		    }
	    }

		public static dynamic GetThisPlaneViews() {
			var acfFolder = GetCurrentACFFolder();
			var viewFile = Path.Combine(acfFolder, "views.data");
			var overrideViewFile = string.Empty;
		    
		    if (!string.IsNullOrEmpty(currentAcfFullPath))
		    {
				// A views.data in an "aviator" folder next to the .acf file replaces the default
				// file, but only if it exists.
				overrideViewFile = Path.Combine(Path.GetDirectoryName(currentAcfFullPath), "aviator", "views.data");
				if (File.Exists(overrideViewFile))
				    viewFile = overrideViewFile;
			}
			// This aircraft always uses the ".zibo" sibling folder, overriding both earlier
			// choices even when that file is absent.
			if (currentAcfFilename.StartsWith("b738") && currentAcfFullPath.Contains("B737-800X"))
				viewFile = Path.Combine(acfFolder + ".zibo", "views.data");
			if (File.Exists(viewFile)) {
				try {
					var viewData = File.ReadAllLines(viewFile);
					// Whole lines starting with "--" or "//" are dropped and the rest joined with
					// no separator, so a comment placed after code on the same line stays in.
					var cleanData = string.Join("", viewData.Where(l => !l.TrimStart().StartsWith("--") && !l.TrimStart().StartsWith("//") ).ToArray());
					dynamic json = Newtonsoft.Json.JsonConvert.DeserializeObject(cleanData);
					return json;
				}
				catch (Exception ex) {
					SkScLogger.LogException(ex, "GetThisPlaneViews " + viewFile, "ERROR");
					return null;
				}
			}
			else {
				SkScLogger.Log("SetPlaneView FILE NOT FOUND: " + viewFile, "INFO");
				return null;
			}
		}
	}
}
