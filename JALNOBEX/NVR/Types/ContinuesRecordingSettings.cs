/*
 * Recording settings for continuous mode, with nothing beyond the base profile id and key frame
 * filter.
 */
using System.Runtime.Serialization;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// A Continues recording settings.
    /// </summary>
    [DataContract(Name = "ContinuesRecordingSettings")]
    public class ContinuesRecordingSettings : RecordingSettings
    {
        /// <inheritdoc/>
        public override Recording GetRecording(System.TimeSpan maxRetention)
        {
            // There are no extra fields to add, so the base Recording is returned unchanged.
            return base.GetRecording(maxRetention);
        }
        /// <inheritdoc/>
        public override RecordingMode GetRecordingMode()
        {
            return RecordingMode.Continues;
        }
        /// <inheritdoc/>
        public override bool Validate()
        {
            // There is no extra state to check, so every instance passes.
            return true;
        }
    }
}
