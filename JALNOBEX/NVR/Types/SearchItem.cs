/*
 * Per-search session state: a keep-alive timer, timeout text, search state and recordings keyed by
 * Guid.
 */
using System;
using System.Collections.Concurrent;
using System.Timers;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class SearchItem
    {
        public Timer LastSessionKeepAliveTimer;
        public string SessionTimeOut { get; set; }
        public SearchState searchState;
        public ConcurrentDictionary<Guid, RecordingEx> RecordingInformations;
    }
}
