/*
 * Stores an FMS flight-plan file as a row in the Fpl table, matched by file name. The file is
 * loaded as a dynamic object, and its departure, destination and version fields are copied onto a
 * new or existing row, which is then saved and logged. Any exception is logged and swallowed, so
 * callers get no failure signal.
 */
using System;
using System.IO;
using System.Linq;
using System.Timers;

namespace WeldeNex
{
    public static partial class XPlaneFiles
    {

        public static void ImportFMSFile(string fmsFile, int location=0)
        {
            using (Models.aviatorContext context = new Models.aviatorContext())
            {
              try {
                // The directory is dropped, so same-named files from different folders map to one
                // row.
                string filename = Path.GetFileName(fmsFile);
                var fp = context.Fpl.Where(f => f.Filename == filename).FirstOrDefault();
                // Loading comes before any row change, so a load failure leaves the database
                // untouched.
                dynamic js = FMSLoad(fmsFile);
                if (fp == null)
                {
                    fp = new Models.Fpl();
                    fp.Filename = filename;
                    if (HasProperty(js, "departure")) {
                      fp.Departure = (string)js.departure;
                    }
                    if (HasProperty(js, "destination")) {
                      fp.Destination = (string)js.destination;
                    }
                    if (HasProperty(js, "oversion")) {
                      fp.Version = (long?)js.oversion;
                    }
                    if (HasProperty(js, "location")) {
                      // The stored value is the location argument; the file's property only
                      // decides whether it is written.
                      fp.Location = location;
                    }
                   
                    context.Fpl.Add(fp);
                    context.SaveChanges();
                    SkScLogger.Log($"FMS file {fmsFile} imported with Id {fp.Id}");
                }
                else
                {
                    if (HasProperty(js, "departure")) {
                      fp.Departure = (string)js.departure;
                    }
                    if (HasProperty(js, "destination")) {
                      fp.Destination = (string)js.destination;
                    }
                    if (HasProperty(js, "oversion")) {
                      fp.Version = (long?)js.oversion;
                    }
                    if (HasProperty(js, "location")) {
                      fp.Location = location;
                    }
                    // The row is tracked by this context, so the edits above are saved without
                    // another Add.
                    context.SaveChanges();
                    SkScLogger.Log($"FMS file {fmsFile} already exists with Id {fp.Id}");
                }
              }
              catch (Exception e) {
                SkScLogger.LogException(e, "XPlaneFiles ImportFMSFile");
                return;
              }
            }
        }
    }
}
