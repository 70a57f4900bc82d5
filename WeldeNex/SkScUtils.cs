/*
 * Copies a directory tree for backups, copying files that are missing in the destination or newer
 * in the source and skipping the rest, and queues one log line per file.
 */
using System;
using System.Net.Sockets;
using System.Net.WebSockets;
using Newtonsoft.Json;
using System.IO;

namespace WeldeNex
{
    public class SkScUtils
    {

        /// <summary>
        /// Merges rather than mirrors: destination files absent from the source are never removed,
        /// and a destination file with the same or a later write time is kept.
        /// </summary>
        public static void CopyDirectory(string sourceFolder, string destinationFolder)
        {
            var sourceDirectory = new DirectoryInfo(sourceFolder);
            var destinationDirectory = new DirectoryInfo(destinationFolder);

            if (!destinationDirectory.Exists)
            {
                destinationDirectory.Create();
            }

            var sourceFiles = sourceDirectory.GetFiles();
            foreach (var sourceFile in sourceFiles)
            {
                FileInfo destinationFile = new FileInfo(Path.Combine(destinationDirectory.FullName, sourceFile.Name));
                if (!destinationFile.Exists)
                {
                    SkScLogger.Log("New file " + sourceFile.FullName);
                    sourceFile.CopyTo(Path.Combine(destinationDirectory.FullName, sourceFile.Name), true);
                } else
                {
                    // Strictly later: equal write times count as up to date and are logged as Not
                    // copied.
                    if (sourceFile.LastWriteTime > destinationFile.LastWriteTime)
                    {
                        SkScLogger.Log("Updated " + sourceFile.FullName);
                        sourceFile.CopyTo(Path.Combine(destinationDirectory.FullName, sourceFile.Name), true);
                    } else
                    {
                        SkScLogger.Log("Not copied " + sourceFile.FullName);
                    }
                }
            }

            DirectoryInfo[] sourceSubDirectories = sourceDirectory.GetDirectories();
            foreach (var sourceSubDirectory in sourceSubDirectories)
            {
                var destinationSubDirectory = Path.Combine(destinationDirectory.FullName, sourceSubDirectory.Name);
                // Depth-first recursion; the nested call creates each destination subfolder.
                CopyDirectory(sourceSubDirectory.FullName, destinationSubDirectory);
            }
        }

    }
}
