using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using DevExtreme.AspNet.Mvc.FileManagement;
using Microsoft.AspNetCore.Mvc;

namespace WeldeNex.Controllers
{
    public class MusicController : BaseController
    {
        public IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// This function recieves commands to deal with the music library. it uses devapress to handle the commands.
        /// They have their own UI however it is ugly so we hide it via CSS and make our own
        /// </summary>
        /// <param name="command">The command type that comes from the UI</param>
        /// <param name="arguments">any arguments needed for the command</param>
        /// <returns></returns>
        [HttpGet, HttpPost]
        public object MusicContent(FileSystemCommand command, string arguments)
        {
            // The library folder is created on demand so the file system provider always has an
            // existing root.
            string musicDir = Path.Combine(SkScLogger.root_directory, "Data", "music");
            if (!Directory.Exists(musicDir))
            {
                Directory.CreateDirectory(musicDir);
            }

            // All library commands are confined to musicDir, and only .mp3 and .wav files are
            // accepted by the provider.
            var configuration = new FileSystemConfiguration
            {
                Request = Request,

                FileSystemProvider = new PhysicalFileSystemProvider(
                    musicDir
                ),

                AllowedFileExtensions = new string[] { ".mp3", ".wav" }
            };

            var processor = new FileSystemCommandProcessor(configuration);
            var result = processor.Execute(command, arguments);

            return result.GetClientCommandResult();
        }

        private object _lock = new object();
        /// <summary>
        /// This function recieves the selected music file from the music library and copies it to the current working directory 
        /// wwwrot dir
        /// </summary>
        /// <param name="id">The name of the music file to play</param>
        /// <returns></returns>
        [HttpGet, HttpPost]
        public object SelectMusic(string id)
        {
            string musicDir = Path.Combine(SkScLogger.root_directory, "Data", "music");
            if (!Directory.Exists(musicDir))
            {
                Directory.CreateDirectory(musicDir);
            }
            // The client separates folders with '|'. For example "rock|a.mp3" becomes rock/a.mp3
            // under the music folder.
            var source = Path.Combine(musicDir, id.Replace('|', Path.DirectorySeparatorChar));
            // The trailing separator makes the prefix test exact. A root of "…/music/" does not
            // match a sibling such as "…/music2/x.mp3", which a bare "…/music" prefix would.
            var musicRoot = Path.GetFullPath(musicDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Any id that resolves outside the library, such as one using "..", is rejected here
            // before any file is touched.
            if (!Path.GetFullPath(source).StartsWith(musicRoot, StringComparison.OrdinalIgnoreCase))
            {
                // An empty string means nothing was selected, the same answer as for a missing
                // file.
                return string.Empty;
            }
            // Each selection gets a fresh random name, so repeated picks of the same track produce
            // distinct files and URLs. The caller receives this name, relative to wwwroot/music.
            var rsource = Guid.NewGuid().ToString("N") + Path.GetExtension(source);
            var destroot = Path.Combine(SkScConfig.WorkingDirectory, "wwwroot", "music");
            if (!Directory.Exists(destroot))
            {
                Directory.CreateDirectory(destroot);
            }
            var dest = Path.Combine(destroot, rsource);
            if (System.IO.File.Exists(source))
            {
                // File.Copy without overwrite throws on an existing target, so any file already at
                // that name is removed first.
                if (System.IO.File.Exists(dest))
                    System.IO.File.Delete(dest);
                System.IO.File.Copy(source, dest);
                return rsource;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
