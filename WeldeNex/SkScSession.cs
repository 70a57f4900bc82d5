/*
 * Keeps per-client sessions in a lock-guarded dictionary keyed by each session's GUID key,
 * alongside per-session cached lists and a user data map. AddSession rejects a key already
 * present, GetSession returns null for an empty or unknown key, and ClearAllSessions resets every
 * session without removing any.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace WeldeNex
{
    public static class SkSc_Sessions
    {
        private static object _lock = new object();
        public static Dictionary<string, SkSc_Session> _sessionList = new Dictionary<string, SkSc_Session>();
        /// <summary>
        /// Returns false when the key is already registered and keeps the existing session; a null
        /// s or null key throws.
        /// </summary>
        public static bool AddSession(SkSc_Session s)
        {
            lock (_lock)
            {
                if (!_sessionList.ContainsKey(s.key))
                {
                    _sessionList.Add(s.key, s);
                    return true;
                }
            }

            return false;
        }

        public static SkSc_Session GetSession(string key)
        {
            lock (_lock)
            {
                if (!string.IsNullOrEmpty(key) && _sessionList.ContainsKey(key))
                {
                    return _sessionList[key];
                }
            }


            return null;
        }

        public static void ClearAllSessions()
        {
            lock (_lock)
            {
                foreach (SkSc_Session session in _sessionList.Values)
                {
                    session.ClearSession();
                }
            }
        }
    }

    public class SkSc_Session
    {
        /// <summary>
        /// Shared by all instances; the first session created gets id 1, the next 2.
        /// </summary>
        static int counter;

        public bool isToRefreshSession { get; set; }
        public int id { get; set; }
        public string key { get; set; }

        public List<string> mappedAirports { get; set; }
        public List<string> mappedRunways { get; set; }
        public List<string> mappedIls { get; set; }
        public List<string> mappedVorDme { get; set; }
        public List<string> mappedFixes { get; set; }
        public List<string> customDataRefs { get; set; }

        public ConcurrentDictionary<string, object> userData = new ConcurrentDictionary<string, object>();

        public SkSc_Session()
        {
            counter++;
            id = counter;
            // The N format gives 32 hex digits with no hyphens.
            key = System.Guid.NewGuid().ToString("N");
            // Starts true and ClearSession sets it true again; nothing here sets it false.
            isToRefreshSession = true;

            mappedAirports = new List<string>();
            mappedRunways = new List<string>();
            mappedIls = new List<string>();
            mappedVorDme = new List<string>();
            mappedFixes = new List<string>();
            customDataRefs = new List<string>();
        }

        /// <summary>
        /// Clears the five mapped lists but not customDataRefs.
        /// </summary>
        public void ClearMapCache()
        {
            mappedAirports.Clear();
            mappedRunways.Clear();
            mappedIls.Clear();
            mappedVorDme.Clear();
            mappedFixes.Clear();
        }

        /// <summary>
        /// Keeps id, key and customDataRefs, so a cleared session stays registered and findable by
        /// the same key.
        /// </summary>
        public void ClearSession()
        {
            isToRefreshSession = true;
            ClearMapCache();
            userData.Clear();
        }
    }
}
