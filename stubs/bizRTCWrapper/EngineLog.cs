// Stand-in for the vendor's native SIP and media engine (bizRTCWrapper); not the real engine.
// The one process-wide core behind every CommunicationEngine and NetworkManagerWrapper: it keeps,
// in order, what the program hands to the engine so that tests can read it.
using System.Collections.Generic;

namespace bizRTCWrapper
{
    /// <summary>
    /// One thing the program handed to the engine. Member names the engine method called; only the
    /// fields of that method that the tests read are set.
    /// </summary>
    public class EngineLogEntry
    {
        public string Member;

        // PostEventToWrapper
        public int Event;
        public int KeyCode;
        public bool HasLineData;
        public string Number;
        public int CallId;
        public int TransferId;

        // UpdateNetwork
        public int NetworkType;
        public string IpAddress;
        public bool Flag;
    }

    /// <summary>
    /// The state shared by all engine objects of the process.
    /// </summary>
    public static class EngineLog
    {
        public static readonly List<EngineLogEntry> Entries = new List<EngineLogEntry>();

        internal static void Add(EngineLogEntry entry)
        {
            lock (Entries)
            {
                Entries.Add(entry);
            }
        }
    }
}
