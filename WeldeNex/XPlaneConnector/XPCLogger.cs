/*
 * Writes timestamped lines to the console and to a log file. The file's location is found once by
 * walking up from the executable's folder until a Data folder holding skyscout_master.db appears.
 * Constructing a logger already resolves that path and deletes any existing log file.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace XPlaneConnector
{
    public class XPCLogger
    {
        public string log_path { get; set; }

        public XPCLogger()
        {
            clearLog();
        }

        /// <summary>
        /// Does nothing once log_path is set. If the walk passes the filesystem root, GetParent
        /// returns null and the resulting exception is swallowed. The fallback below then places
        /// XPC.txt in the last directory reached.
        /// </summary>
        public void findLogPath()
        {
            if (String.IsNullOrEmpty(log_path))
            {
                string data_path = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                try
                {
                    string db_path = Path.Combine(data_path, "Data", "skyscout_master.db");
                    while (!String.IsNullOrEmpty(db_path) && !File.Exists(db_path))
                    {
                        data_path = Directory.GetParent(data_path).FullName;
                        db_path = Path.Combine(data_path, "Data", "skyscout_master.db");
                    }

                    log_path = Path.Combine(data_path, "Data", "XPC.txt");
                    Console.WriteLine("XPC Log located at: " + log_path);
                }
                catch { }

                if (String.IsNullOrEmpty(log_path))
                {
                    log_path = Path.Combine(data_path, "XPC.txt");
                }
            }
        }

        public void Log(string message, string type = "XPC")
        {
            if (String.IsNullOrEmpty(log_path))
            {
                findLogPath();
            }

            // Local time with four fractional-second digits, followed by the type tag in brackets
            // and the message.
            string time = String.Format("{0:yyyy/MM/dd HH:mm:ss:ffff}", DateTime.Now);
            string s = String.Format("{0} [{1}]: {2}", time, type, message);

            // Up to ten attempts; a failed append prints the error and retries, so the console
            // line can repeat, and after ten failures the message is dropped.
            for (int i = 0; i <= 9; ++i)
            {
                try
                {
                    Console.WriteLine(s);
                    File.AppendAllText(log_path, s + Environment.NewLine);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Writes the message and stack trace as separate lines, plus one level of inner exception
        /// when present.
        /// </summary>
        public void LogException(Exception ex, string module, string type = "ERROR")
        {
            string s = "[" + module + "  Exception]: " + ex.Message;
            Log(s, type);
            s = "[" + module + "  StackTrace]: " + ex.StackTrace;
            Log(s, type);
            if (ex.InnerException != null)
            {
                s = "[" + module + "  InnerException]: " + ex.InnerException.Message;
                Log(s, type);
                s = "[" + module + "  InnerException StackTrace]: " + ex.InnerException.StackTrace;
                Log(s, type);
            }
        }

        public void clearLog()
        {
            if (String.IsNullOrEmpty(log_path))
            {
                findLogPath();
            }

            if (File.Exists(log_path))
            {
                File.Delete(log_path);
            }
        }
    }
}
