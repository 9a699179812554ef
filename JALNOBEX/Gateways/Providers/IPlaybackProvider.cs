/*
 * Contract for reading recorded media by source token. It creates playback tracks, checks whether
 * recordings exist, returns summaries and time sections, and reads single frames either by entry
 * or by time.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Gateways.Providers
{
    public interface IPlaybackProvider : IDisposable
    {
        IPlaybackTrack CreatePlaybackTrack(string sourceToken);

        /// <summary>
        /// fromTime and toTime are passed by ref, so an implementation can change the caller's
        /// range values.
        /// </summary>
        bool PlaybackExists(string sourceToken, ref DateTime fromTime, ref DateTime toTime);

        RecordingSummary GetRecordingSummary(string sourceToken);

        RecordingSummary[] GetAllRecordingSummaries();

        Task<IEnumerable<RecordingTimeSection>> GetRecordingTimeSections(string sourceToken, DateTime fromTime, DateTime toTime, TimeSpan minGap, CancellationToken ct);

        #region FRAME

        Task<Frame> ReadFrame(PlaybackFrameEntry playbackEntry);

        Task<Frame> ReadFrame(string sourceToken, DateTime time, TimeSpan maxOffset);

        #endregion
    }
}
