using System;
using System.Runtime.Serialization;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// A Event recording settings.
    /// </summary>
    [DataContract(Name = "EventRecordingSettings")]
    public class EventRecordingSettings : RecordingSettings
    {
        /// <summary>
        /// Time to record before the event happend.
        /// </summary>
        [DataMember]
        public TimeSpan PreAlarm { get; set; }
        /// <summary>
        /// Time to record after the event happend.
        /// </summary>
        [DataMember]
        public TimeSpan PostAlarm { get; set; }

        /// <inheritdoc/>
        public override Recording GetRecording(TimeSpan maxRetention)
        {
            // Builds the common fields first, then adds the pre-alarm and post-alarm times.
            var res = base.GetRecording(maxRetention);
            res.PreAlarm = PreAlarm;
            res.PostAlarm = PostAlarm;
            return res;
        }
        /// <inheritdoc/>
        public override RecordingMode GetRecordingMode()
        {
            return RecordingMode.Event;
        }
        /// <inheritdoc/>
        public override bool Validate()
        {
            // Pre-alarm and post-alarm times are not checked, so this always passes.
            return true;
        }
    }
}
