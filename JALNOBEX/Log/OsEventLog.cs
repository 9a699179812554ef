/*
 * Writes entries to the Windows event log named by logName and exports its recent entries to a
 * file. The static constructor registers every Source name as an event source of that log. Each
 * write uses the Source held in SourceType at that moment, so callers set it before logging.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Globalization;

namespace JALNOBEX.Log
{

    public class OsEventLog
    {
        private const string logName = "Jalnobex Vms";

        public enum Source
        {
            JalnobexSystem,
            JalnobexNvr,
            JalnobexAppServer,
            JalnobexRedundancyAgent,
            JalnobexInternetGateway
        }

        static OsEventLog()
        {
            // Creating a source can fail, for instance without the rights to do so; any exception
            // is discarded so the type still initializes.
            try
            {
                foreach (var item in Enum.GetValues(typeof(Source)))
                {
                    string source = item.ToString();
                    if (!EventLog.SourceExists(source))
                    {
                        EventLog.CreateEventSource(source, logName);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Left unset, this holds the enum default, JalnobexSystem.
        /// </summary>
        public static Source SourceType;

        public static void Info(string message)
        {
            Write(message, EventLogEntryType.Information);
        }

        public static void Warn(string message)
        {
            Write(message, EventLogEntryType.Warning);
        }

        /// <summary>
        /// err becomes the event ID of the entry and defaults to 0.
        /// </summary>
        public static void Error(string message, int err=0)
        {
            Write(message, EventLogEntryType.Error, err);
        }

        static void Write(string message, EventLogEntryType logType, int err = 0)
        {
            using (EventLog eventLog = new EventLog())
            {
                eventLog.Source = SourceType.ToString();
                eventLog.WriteEntry(message, logType, err);
            }
        }

        public static void Export(string destinationFile)
        {
            if (string.IsNullOrEmpty(destinationFile))
                throw new ArgumentNullException("destinationFile");

            try
            {
                if (File.Exists(destinationFile))
                    File.Delete(destinationFile);

                // The export window starts 60 days before the current UTC time, formatted with
                // milliseconds fixed at .000 and a Z suffix to match SystemTime.
                DateTime dateTime = DateTime.UtcNow;
                dateTime = dateTime.Subtract(TimeSpan.FromDays(60));
                var startTime = dateTime.ToString("yyyy-MM-ddTHH:mm:ss.000Z");
                // The >= comparison is written as &gt;= because the XPath sits inside XML.
                var queryXpath = $@"
<QueryList>
  <Query Id=""0"" Path=""{logName}"">
    <Select Path=""{logName}"">*[System[TimeCreated[@SystemTime&gt;='{startTime}']]]</Select>
  </Query>
</QueryList>";

                using (var logSession = new EventLogSession())
                {
                    logSession.ExportLogAndMessages(logName, PathType.LogName, queryXpath, destinationFile, true, CultureInfo.CurrentCulture);
                }
            }
            catch
            {
            }
        }
    }
}
