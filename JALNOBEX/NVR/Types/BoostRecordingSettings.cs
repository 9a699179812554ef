using System;
using System.Runtime.Serialization;

namespace JALNOBEX.NVR.Types
{
    using JALNOBEX.Common.Types;

    /// <summary>
    /// A Boost recording settings.
    /// </summary>
    [DataContract(Name = "BoostRecordingSettings")]
    public class BoostRecordingSettings : RecordingSettings
    {
        /// <summary>
        /// Profile id.
        /// </summary>
        [DataMember]
        public Guid BoostProfileId { get; set; }
        /// <summary>
        /// Boost key frame filter.
        /// </summary>
        [DataMember]
        public int? BoostKeyFrameFilter { get; set; }
        /// <summary>
        /// Time to boost the recording after the event happend.
        /// </summary>
        [DataMember]
        public TimeSpan PostAlarm { get; set; }
        /// <inheritdoc/>
        public override Recording GetRecording(TimeSpan maxRetention)
        {
            // Builds the common fields first, then adds the boost-only ones on top.
            var res = base.GetRecording(maxRetention);
            res.BoostProfileId = BoostProfileId;
            res.BoostKeyFrameFilter = BoostKeyFrameFilter;
            res.PostAlarm = PostAlarm;
            return res;
        }
        /// <inheritdoc/>
        public override RecordingMode GetRecordingMode()
        {            
            // Reports the boosted mode, so the base always stamps it onto the built recording.
            return RecordingMode.Boost;
        }
        /// <inheritdoc/>
        public override bool Validate()
        {
            // Valid only when the boost profile differs from the normal profile; equal ids fail,
            // including two empty ids.
            return BoostProfileId != ProfileId;
        }
    }
}
