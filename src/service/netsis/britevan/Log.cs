/*
 * Writes a message to the Windows Application event log under a fixed source name, registering
 * that source first when it does not yet exist.
 */
using System.Diagnostics;

namespace service.netsis.britevan
{
    public class Log
    {
        public static void LogKaydet(string hata, int hataId = 0, EventLogEntryType err = EventLogEntryType.Error)
        {
            const string sSource = "Service.Netsis.Britevan";
            const string sLog = "Application";

            if (!EventLog.SourceExists(sSource))
                EventLog.CreateEventSource(sSource, sLog);

            EventLog.WriteEntry(sSource, hata, err, hataId);
        }
    }
}
