/*
 * Carries one queued log line for SkScLogger: the message text and a type tag, INFO unless one is
 * given.
 */
using System.Collections.Concurrent;

namespace WeldeNex
{
    public class SkScLogEntry
    {
        public string message { get; set; }
        public string type { get; set; }

        public SkScLogEntry(string pmessage, string ptype = "INFO")
        {
            message = pmessage;
            type = ptype;
        }
    }

}
