using System;
using System.Collections.Concurrent;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Traces motion (VMD) events through the components they pass: each LogVmdEvent is written to
    /// the "Common.Dump" log at verbose level and, for a device that has a history
    /// (CreateHistoryDump), kept in that device's history of the last 50 steps.
    /// </summary>
    public class DumpLogger
    {
        private const int HistorySize = 50;

        private readonly ILogger logger = TenantLocator.ResolveLog("Common.Dump");
        private readonly ConcurrentDictionary<Guid, HistoryDump> histories = new ConcurrentDictionary<Guid, HistoryDump>();

        public void CreateHistoryDump(Guid deviceId)
        {
            histories.GetOrAdd(deviceId, id => new HistoryDump(HistorySize));
        }

        public void RemoveHistoryDump(Guid deviceId)
        {
            HistoryDump removed;
            histories.TryRemove(deviceId, out removed);
        }

        public void LogVmdEvent(Guid deviceId, string component, string method, Guid sourceId, EventState state)
        {
            LogVmdEvent(deviceId, component, method, sourceId, null, state);
        }

        public void LogVmdEvent(Guid deviceId, string component, string method, Guid sourceId, string sourceToken, EventState state)
        {
            logger.Verbose("VMD {0}.{1} device:{2} source:{3} token:{4} state:{5}", component, method, deviceId, sourceId, sourceToken, state);

            HistoryDump history;
            if (histories.TryGetValue(deviceId, out history))
                history.UpdateHistoryDump(new { Component = component, Method = method, SourceId = sourceId, SourceToken = sourceToken, State = state });
        }
    }
}
