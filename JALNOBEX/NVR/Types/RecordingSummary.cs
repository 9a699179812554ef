using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// This structure is use to represent continuous period of recorded events on a specific Track.
    /// </summary>
    public class RecordingSummary : ITimeLinedRecordingPeriod, ICloneable
    {
        #region Properties

        public RecordingSummary()
        {

        }

        /// <summary>
        /// Copies the four summary fields; other must not be null.
        /// </summary>
        public RecordingSummary(RecordingSummary other)
        {
            this.RecordingUuid = other.RecordingUuid;
            this.StartTime = other.StartTime;
            this.EndTime = other.EndTime;
            this.ShortenedPeriod = other.ShortenedPeriod;
        }

        public string RecordingUuid { get; set; }
        public DateTime StartTime { get; set ; }
        public DateTime EndTime { get; set; }
        public bool ShortenedPeriod { get; set; }
        #endregion

        #region ICLoneable Implementations
        /// <summary>
        /// Virtual so that the derived summary clones keep their extra fields.
        /// </summary>
        public virtual object Clone()
        {
            return new RecordingSummary(this);
        }

        #endregion
    }

    /// <summary>
    /// Summary of recording on a specific source
    /// SourceId is a string None Empty for local sources and Device Unique ID for remote sources.
    /// TrackId is the track id on the source.
    /// The IsRemote property is self descriptive
    /// Start and End Time as in RecordingPeriod (UTC)
    /// </summary>
    public class TrackRecordingSummary : RecordingSummary
    {
        public long TrackId { get; set; }
        public string SourceId { get; set; }
        public bool IsRemote { get; set; }

        public TrackRecordingSummary()
        {
        }

        public TrackRecordingSummary(TrackRecordingSummary other)
            : base(other)
        {
            this.TrackId = other.TrackId;
            this.SourceId = other.SourceId;
            this.IsRemote = other.IsRemote;
        }

        public TrackRecordingSummary(RecordingSummary other, bool isRemote)
            : base(other)
        {
            // Enough to have tracks recording on a source, even on one track for now
            this.TrackId = 1;
            this.SourceId = other.RecordingUuid;
            this.IsRemote = isRemote;
        }

        public override object Clone()
        {
            return new TrackRecordingSummary(this);
        }
    }

    /// <summary>
    /// Summary of the recordings on a specific source, it contains a collection of Track Summaries that each have
    /// different trackId of the source. One can determine the number of records, earliest record and latest record.
    /// </summary>
    public class SourceRecordingsSummary
    {
        #region Properties
        public string SourceId;
        public TrackRecordingSummary[] TrackSummaries;
        #endregion
    }
}
