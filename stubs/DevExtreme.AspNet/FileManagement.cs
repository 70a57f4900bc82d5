// Stand-in for DevExtreme.AspNet.Mvc.FileManagement (not served by any registry here): answers the
// requests of the DevExtreme client's RemoteFileSystemProvider over one physical folder.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace DevExtreme.AspNet.Mvc.FileManagement
{
    public enum FileSystemCommand { GetDirContents, CreateDir, Rename, Move, Copy, Remove, UploadChunk, AbortUpload, Download }

    public class PhysicalFileSystemProvider
    {
        public PhysicalFileSystemProvider(string rootDirectoryPath) { RootDirectoryPath = rootDirectoryPath; }
        public string RootDirectoryPath { get; }
    }

    public class FileSystemConfiguration
    {
        public HttpRequest Request { get; set; }
        public PhysicalFileSystemProvider FileSystemProvider { get; set; }
        public string[] AllowedFileExtensions { get; set; }
    }

    public class FileSystemCommandResult
    {
        readonly object result;
        readonly string error;
        internal FileSystemCommandResult(object result, string error) { this.result = result; this.error = error; }

        public object GetClientCommandResult() => new
        {
            success = error == null,
            errorCode = error == null ? (int?)null : 32767,
            errorText = error ?? "",
            result
        };
    }

    public class FileSystemCommandProcessor
    {
        readonly FileSystemConfiguration configuration;
        public FileSystemCommandProcessor(FileSystemConfiguration configuration) { this.configuration = configuration; }

        public FileSystemCommandResult Execute(FileSystemCommand command, string arguments)
        {
            // Every command but GetDirContents gives an error in this stub. DevExtreme's processor
            // instead carries out the other commands when the configuration's permissions allow
            // them.
            if (command != FileSystemCommand.GetDirContents)
                return new FileSystemCommandResult(null, "The " + command + " command is not allowed.");

            string root = Path.GetFullPath(configuration.FileSystemProvider.RootDirectoryPath);
            var args = string.IsNullOrEmpty(arguments) ? new JObject() : JObject.Parse(arguments);
            var parts = (args["pathInfo"] as JArray ?? new JArray()).Select(p => (string)p["name"]).ToArray();
            string folder = Path.GetFullPath(Path.Combine(new[] { root }.Concat(parts).ToArray()));
            if (!(folder + Path.DirectorySeparatorChar).StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar) || !Directory.Exists(folder))
                return new FileSystemCommandResult(null, "Directory not found.");

            string prefix = parts.Length == 0 ? "" : string.Join("/", parts) + "/";
            var dirs = new DirectoryInfo(folder).GetDirectories().OrderBy(d => d.Name).Select(d => (object)new
            {
                key = prefix + d.Name, name = d.Name, dateModified = d.LastWriteTimeUtc, isDirectory = true, size = 0L,
                hasSubDirectories = d.GetDirectories().Length > 0
            });
            var allowed = configuration.AllowedFileExtensions;
            var files = new DirectoryInfo(folder).GetFiles().OrderBy(f => f.Name)
                .Where(f => allowed == null || allowed.Length == 0 || allowed.Contains(f.Extension, StringComparer.OrdinalIgnoreCase))
                .Select(f => (object)new
                {
                    key = prefix + f.Name, name = f.Name, dateModified = f.LastWriteTimeUtc, isDirectory = false, size = f.Length,
                    hasSubDirectories = false
                });
            return new FileSystemCommandResult(dirs.Concat(files).ToList(), null);
        }
    }
}
