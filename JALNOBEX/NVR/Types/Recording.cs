using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class Recording
    {
        #region Properties

        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name of the recording, used in case of a rebuild of the recording database to recrate a nonexisting recording.
        /// </value>
        public string Name { get; set; }

        public Guid ProfileId { get; set; }

        public TimeSpan PreAlarm { get; set; }

        public TimeSpan PostAlarm { get; set; }

        public Guid? BoostProfileId { get; set; }

        public RecordingMode Mode { get; set; }

        public TimeSpan MaxRetention { get; set; }
        /// <summary>
        /// Null means no key frame filter is set.
        /// </summary>
        public int? KeyFrameFilter { get; set; }
        public int? BoostKeyFrameFilter { get; set; }
        public string UserIdentifier { get; set; }

        // Original text (set by the user from ONVIF) describing the RecordingSummary Location tag of the recording
        public string Location { get; set; }

        // Original text (set by the user from ONVIF) describing the RecordingSummary Description tag of the recording
        public string Description { get; set; }

        // Original text (set by the user from ONVIF) describing the RecordingSummary Address tag of the recording
        public string Address { get; set; }

        // Original metatdata (set by the user from ONVIF) describing the RecordingSummary Content tag
        public string Content { get; set; }

        public bool IsActive { get; set; }

        public long LastTimeSequence { get; set; }

        #endregion
    }
}
