/*
 * Serves the files in a pfx folder, which sits beside the log file's directory, to the browser as
 * JSON or raw text. GetEditions and GetATC open fixed file names. Data, Template and SetEdition
 * take a name from the caller and resolve it through PfxFilePath, which refuses any path that
 * lands outside that folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.FileProviders;
using Newtonsoft.Json.Linq;

namespace WeldeNex.Controllers
{
    public class PfxController : BaseController
    {
        public IActionResult Index()
        {

            return View();
        }

        public JsonResult GetEditions()
        {
             
            var filePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(SkScLogger.log_path) , "pfx", "editions.data");

            String fileText = System.IO.File.ReadAllText(filePath);
            dynamic json = Newtonsoft.Json.JsonConvert.DeserializeObject(fileText);
            var editions = (IEnumerable<dynamic>)json;

            //  delete editions that dont exist
            foreach (var ed in editions)
            {
                // An edition is kept only if its folder exists under the X-Plane FlyWithLua
                // PFX2020 Editions tree. A missing folder is blanked so the filter below drops
                // that edition.
                var folder = (string)ed.folder;
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(XPlaneFiles.xplane_path, "Resources", "plugins", "FlyWithLua", "Scripts", "PFX2020" , "Editions", folder)))
                ed.folder = string.Empty;
            }
            


            // Where runs lazily, when the result is serialized, which is after the loop above has
            // blanked the missing folders.
            var filtered = ((IEnumerable<dynamic>)json).Where(d => d.folder != string.Empty);

            return this.Json(filtered);

        }

        /// <summary>
        /// Returns the normalised path of parts joined under pfx, or null when that path falls
        /// outside pfx. The prefix ends in a separator, so a sibling folder such as pfx2 is
        /// refused. The pfx folder itself is refused too, because an empty id yields a path with no
        /// trailing separator. Example: the id ../atc.data resolves above pfx, so the result is
        /// null.
        /// </summary>
        private static string PfxFilePath(params string[] parts)
        {
            var baseDir = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(SkScLogger.log_path), "pfx"));
            var fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(new[] { baseDir }.Concat(parts).ToArray()));
            var basePrefix = baseDir.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;

            return fullPath.StartsWith(basePrefix, StringComparison.Ordinal) ? fullPath : null;
        }

        public JsonResult Data(string id)
        {
            var filePath = PfxFilePath(id ?? string.Empty);
            if (filePath == null)
                throw new System.IO.FileNotFoundException();

            String fileText = System.IO.File.ReadAllText(filePath);
            dynamic json = Newtonsoft.Json.JsonConvert.DeserializeObject(fileText);

            return this.Json(json);
        }

        public JsonResult SetEdition(string id)
        {
            var filePath = PfxFilePath("img", id + ".jpg");

            var destImgFile = System.IO.Directory.GetCurrentDirectory() + "/wwwroot/img/pfx_active_edition.jpg";

            if (filePath != null && System.IO.File.Exists(filePath))
            {
                // File.Copy without an overwrite flag throws if the target already exists, so the
                // old image is deleted first.
                if (System.IO.File.Exists(destImgFile))
                    System.IO.File.Delete(destImgFile);

                System.IO.File.Copy(filePath, destImgFile);
            }

            // Answers true even when no source image existed and nothing was copied.
            return Json(true);
        }

        public IActionResult Template(string id)
        {
            var filePath = PfxFilePath(id ?? string.Empty);
            if (filePath == null)
                throw new System.IO.FileNotFoundException();

            String fileText = System.IO.File.ReadAllText(filePath);

            return this.Content(fileText);
        }

       
        public JsonResult GetATC()
        {
            var filePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(SkScLogger.log_path), "pfx", "atc.data");

            String fileText = System.IO.File.ReadAllText(filePath);
            dynamic json = Newtonsoft.Json.JsonConvert.DeserializeObject(fileText);

            return this.Json(json);
        }
    }
}
