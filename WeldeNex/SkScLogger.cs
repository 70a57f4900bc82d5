/*
 * Writes log lines through a queue drained by a background loop, and handles update flags and data
 * backups. Log and LogException only enqueue; InitLogger rotates the old log via clearLog and
 * starts a task that passes each dequeued entry to doLog, which prints it and appends it to the
 * log file. findLogPath sets log_path and root_directory once, and the update methods build their
 * paths from root_directory, so it must have run first. Data/update.inf marks a pending update:
 * checkForBackup copies Data to a timestamped folder and renames the flag to updated.inf, which
 * updateStatus reports as 2 and updateReset archives as updated.bak.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;

namespace WeldeNex
{
    public static class SkScLogger
    {         
        /// <summary>
        /// Null until findLogPath runs; a value assigned earlier makes findLogPath skip its search,
        /// and root_directory then stays null.
        /// </summary>
        public static string log_path { get; set; } = null;
        /// <summary>
        /// The directory holding Data, or the fallback directory when no ancestor has
        /// Data/skyscout_master.db; every update and backup method combines Data onto it.
        /// </summary>
        public static string root_directory { get; set; } = null;
        public static string last_backup { get; set; } = null;
        /// <summary>
        /// Text read from update.inf or updated.inf by updateStatus or checkForBackup; updateStatus
        /// sets it to empty when neither flag exists.
        /// </summary>
        public static string last_backup_reason { get; set; } = null;
        public static string SkScVersion
        {
            get
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                FileVersionInfo fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
                return fileVersionInfo.FileVersion.Replace(".0.0", ""); //Remove .0.0 from file version
            }
        }

        /// <summary>
        /// Filled by Log from any thread and drained by the InitLogger task, so it must stay a
        /// thread-safe queue.
        /// </summary>
        private static ConcurrentQueue<SkScLogEntry> logQueue = new ConcurrentQueue<SkScLogEntry>();
        /// <summary>
        /// Cancelling it ends the loop that InitLogger starts; InitLogger replaces it on each call.
        /// </summary>
        private static CancellationTokenSource ts { get; set; }
        private static Task loggerTask { get; set; } 

        public static void InitLogger()
        {
            clearLog();

            ts = new CancellationTokenSource();
            CancellationToken ct = ts.Token;

            loggerTask = Task.Factory.StartNew(() =>
            {
                // One entry per pass: with a backlog the 10 ms pause caps writing at about 100
                // lines per second, and an idle queue is polled every 100 ms.
                while (!ct.IsCancellationRequested) 
                {
                    //process log queue as quick as possible!
                    SkScLogEntry entry = null;
                    // When the queue is empty TryDequeue returns false and entry stays null, so
                    // nothing is written on that pass.
                    logQueue.TryDequeue(out entry);

                    if (entry != null)
                    {
                        doLog(entry.message, entry.type);
                    }

                    //If queue is empty, wait bigger, it will give time to processor for other things
                    //if not empty still wait for a few ms

                    if (logQueue.IsEmpty)
                    {
                        Thread.Sleep(100);
                    } else
                    {
                        Thread.Sleep(10);
                    }
                }
            });
        }

        /// <summary>
        /// Starts in the executable's directory and climbs one parent at a time until
        /// Data/skyscout_master.db exists there; for example, from app/bin it checks app/bin/Data,
        /// then app/Data.
        /// </summary>
        public static void findLogPath()
        {
     
            // Searches only while log_path is empty, so later calls do nothing.
            if (string.IsNullOrEmpty(log_path))
            {
                string path = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);

                try
                {
                    //We will locate the Log.txt inside data directory
                    string check_path = Path.Combine(path, "Data", "skyscout_master.db");
                    
                    // At the filesystem root GetParent returns null, so FullName throws; the catch
                    // swallows it, log_path stays empty and path is left at the root.
                    while (!string.IsNullOrEmpty(check_path) && !File.Exists(check_path))
                    {
                        path = Directory.GetParent(path).FullName;
                        check_path = Path.Combine(path, "Data", "skyscout_master.db");
                    }

                    log_path = Path.Combine(path, "Data", "Log.txt");
                    Console.WriteLine("Log located at: " + log_path);
                } catch
                {
                    //Ignore failures
                }

                //If locating based on root failed, by any reason, just put the log file in the current location for reference
                if (string.IsNullOrEmpty(log_path))
                {
                    // Reached only when the search threw; path is then the last directory checked.
                    log_path = Path.Combine(path, "Log.txt");
                }

                //Store root directory for quick access
                root_directory = path;
            }
        }

        /// <summary>
        /// Returns at once; the line reaches console and file only while InitLogger's task is
        /// running.
        /// </summary>
        public static void Log(string message, string type = "INFO")
        {
            logQueue.Enqueue(new SkScLogEntry(message,type));
          
        }

        /// <summary>
        /// Writes synchronously on the calling thread; the queue loop calls it, and a direct call
        /// bypasses the queue, so its line can land ahead of queued ones.
        /// </summary>
        public static void doLog(string message, string type = "INFO")
        {
            if (string.IsNullOrEmpty(log_path))
            {
                findLogPath();
            }

            string text = string.Format("{0:yyyy/MM/dd HH:mm:ss:ffff} [{1}]: {2}",DateTime.Now, type, message);

            // Up to 10 attempts, 100 ms apart, e.g. while another process holds Log.txt; after the
            // tenth failure the line is dropped. The console gets the line once.
            Console.WriteLine(text);
            for (int i = 1; i <= 10; i++)
            {
                try
                {
                    File.AppendAllText(log_path, text + Environment.NewLine);
                } catch(Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Thread.Sleep(100);
                    continue;
                }

                break;
            }

        }

        /// <summary>
        /// Queues two lines, message and stack trace, or four when an inner exception exists;
        /// deeper inner exceptions are not logged.
        /// </summary>
        public static void LogException(Exception ex, string module, string type = "ERROR")
        {
            string msg; 
            msg = "[" + module + "  Exception]: " + ex.Message;
            Log(msg, type);
            msg = "[" + module + "  StackTrace]: " + ex.StackTrace;
            Log(msg, type);

            if (ex.InnerException != null)
            {
                msg = "[" + module + "  InnerException]: " + ex.InnerException.Message;
                Log(msg, type);
                msg = "[" + module + "  InnerException StackTrace]: " + ex.InnerException.StackTrace;
                Log(msg, type);
            }
        }

        /// <summary>
        /// Rotates the log: Log.txt becomes Log.bak via ChangeExtension, replacing any older
        /// Log.bak, so each InitLogger keeps only the previous run's log. Does nothing when no log
        /// file exists.
        /// </summary>
        public static void clearLog()
        {
            if (string.IsNullOrEmpty(log_path))
            {
                findLogPath();
            }

            if (File.Exists(log_path))
            {
                string bak_path = Path.ChangeExtension(log_path,".bak");

                
                if (File.Exists(bak_path))
                {
                    File.Delete(bak_path);
                }
                File.Move(log_path, bak_path);

                if (File.Exists(log_path))
                {
                    File.Delete(log_path);
                }
            }
        }

        /// <summary>
        /// Checks update.inf before updated.inf, so status 1 wins when both exist; also stores the
        /// flag's text in last_backup_reason.
        /// </summary>
        public static int updateStatus()
        {
            //Known values: 0 = Not updating. 1 = Updating and not completed. 2 = Updated already.

            string data_path = Path.Combine(root_directory, "Data");
            string update_path_td = Path.Combine(data_path, "update.inf");
            string update_path_bk = Path.Combine(data_path, "updated.inf");

            if (File.Exists(update_path_td))
            {
                last_backup_reason = File.ReadAllText(update_path_td);
                return 1;
            } else if (File.Exists(update_path_bk))
            {
                last_backup_reason = File.ReadAllText(update_path_bk);
                return 2;
            } else
            {
                last_backup_reason = string.Empty;
                return 0;
            }
        }

        /// <summary>
        /// Acts only in status 2, that is, updated.inf present and update.inf absent; it archives
        /// updated.inf as updated.bak, replacing an older one, so the next updateStatus returns 0.
        /// Always returns an empty string.
        /// </summary>
        public static string updateReset()
        {
            if (updateStatus() == 2)
            {
                string data_path = Path.Combine(root_directory, "Data");
                string update_path_bk = Path.Combine(data_path, "updated.inf");
                string update_path_old = Path.Combine(data_path, "updated.bak");

                if (File.Exists(update_path_bk))
                {
                    if (File.Exists(update_path_old))
                    {
                        File.Delete(update_path_old);
                    }
                    File.Move(update_path_bk, update_path_old);
                    Log("updateReset performed");
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Backs up only when both update.inf and skyscout.db are in Data; otherwise a leftover
        /// update.inf is archived so the status drops from 1 to 0.
        /// </summary>
        public static void checkForBackup()
        {
            try
            {
                string data_path = Path.Combine(root_directory, "Data");
                string update_path_td = Path.Combine(data_path, "update.inf");
                bool update_file_exists = File.Exists(update_path_td);

                string dbexists_path = Path.Combine(data_path, "skyscout.db");
                bool dbExists = File.Exists(dbexists_path);



                if (update_file_exists && dbExists)
                {
                    last_backup_reason = File.ReadAllText(update_path_td);

                    Log("Backup flag detected. Reason: " + last_backup_reason);

                    //Perform backup; a failed one leaves update.inf for the next call
                    if (performBackup())
                    {
                        //Rename flag to updated
                        string update_path_bk = Path.Combine(data_path, "updated.inf");
                        // Renamed after a completed backup, leaving status 2; File.Move throws if
                        // updated.inf already exists.
                        File.Move(update_path_td, update_path_bk);
                    }

                } else
                {
                    if (!update_file_exists)
                    {
                        Log("No update flag detected.");
                    }

                    if (!dbExists)
                    {
                        Log("No dbExists flag detected.");
                    }

                    //Rename flag to updated (with no effect)
                    if (File.Exists(update_path_td))
                    {
                        string update_path_bk = Path.Combine(data_path, "updated.bak");
                        if (File.Exists(update_path_bk))
                        {
                            File.Delete(update_path_bk);
                        }
                        File.Move(update_path_td, update_path_bk);
                        Log("Update file moved to back due no dbExists flag detected ");
                    }
                }

            } catch (Exception ex)
            {
                // Any failure, including a rename throwing, is logged here and not rethrown;
                // update.inf then remains for the next call.
                LogException(ex, "checkForBackup()");
            }
        }

        /// <summary>
        /// Each call creates a new timestamped folder under the X-Plane Output path, e.g.
        /// data_20240131235959; two calls within one second share a folder. Returns true once the
        /// copy is done.
        /// </summary>
        public static bool performBackup()
        {
            try
            {
                string data_path = Path.Combine(root_directory, "Data");
                // The backup root sits under XPlaneFiles.xplane_path, outside the Data folder
                // being copied.
                string output_folder_path = Path.Combine(XPlaneFiles.xplane_path, "Output", "SkyScout", "Backups");
                string dest_data_path = Path.Combine(output_folder_path, "data_" + DateTime.Now.ToString("yyyyMMddHHmmss"));

                Log("Starting backup to " + dest_data_path);

                if (!Directory.Exists(dest_data_path))
                {
                    Directory.CreateDirectory(dest_data_path);
                }

                // A missing Data folder leaves an empty timestamped folder behind and returns
                // false.
                if (Directory.Exists(data_path))
                {
                    SkScUtils.CopyDirectory(data_path, dest_data_path);
                    last_backup = dest_data_path;
                    Log("Backup done to " + dest_data_path);
                    return true;
                } else
                {
                    Log(data_path + " not found for backup.");
                }
        
            } catch (Exception ex)
            {
                // Exceptions from path building, folder creation or the copy land here and return
                // false; files copied before the failure stay in the backup folder.
                LogException(ex, "performBackup()");
            }
            return false;
        }
    }

}
