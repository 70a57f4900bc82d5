/*
 * Writes a non-empty route to an .fms file through FMSSaveTo, logging before and after the write.
 * The active route goes to a fixed route/route.fms beside the database folder, while a named route
 * goes into X-Plane's Output/FMS plans folder.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using WeldeNex.Models;
using System;
using System.Collections.Concurrent;
using System.Dynamic;
using System.IO;
using System.Net.Sockets;

namespace WeldeNex {
    public static partial class XPlaneFiles {

        public static void FMSSaveActiveRoute (dynamic route) {
            if (route.Count > 0) {

                string fmsFile = Path.Combine(Path.GetDirectoryName(aviatorContext.database_path), "route", "route.fms");
                SkScLogger.Log($"FMSSaveActiveRoute: FMS saving to {fmsFile}", "INFO");
                XPlaneFiles.FMSSaveTo(fmsFile, route);
                SkScLogger.Log($"FMSSaveActiveRoute: FMS saved to {fmsFile}", "INFO");
            }
        }

        public static void FMSSave(string fmsFile, dynamic route) {
            if (route.Count > 0) {
                string pathfms = Path.GetFullPath(Path.Combine(xplane_path, @"Output", "FMS plans"));
                // The name is combined with the folder, its extension is forced to .fms, and the
                // path is resolved, so "KSEA" becomes ".../FMS plans/KSEA.fms", while "../x"
                // resolves outside the folder and is rejected below.
                fmsFile = Path.GetFullPath(Path.ChangeExtension(Path.Combine(pathfms, fmsFile), ".fms"));
                // The trailing separator keeps a sibling folder such as "FMS plans2" from matching
                // the prefix.
                string basePrefix = pathfms.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!fmsFile.StartsWith(basePrefix, StringComparison.Ordinal)) {
                    throw new ArgumentException("FMS file must be located inside the FMS plans folder.", nameof(fmsFile));
                }
                SkScLogger.Log($"FMSSave: FMS saving to {fmsFile}", "INFO");
                XPlaneFiles.FMSSaveTo(fmsFile, route);
                SkScLogger.Log($"FMSSave: FMS saved to {fmsFile}", "INFO");
            }
        }
    }
}
