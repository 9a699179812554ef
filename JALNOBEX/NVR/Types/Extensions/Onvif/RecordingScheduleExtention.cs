/*
 * Converts between an NVR recording schedule and source recording settings, copying Enabled,
 * MaxRetention and Plans. The identifier comes from the Guid argument rather than from the source
 * object: it becomes SourceId in one direction and RecordingId in the other. Null input gives
 * null.
 */
using System;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class RecordingScheduleExtention
    {
        public static SourceRecordingSettings ToContract(this RecordingSchedule source, Guid sourceId)
        {
            if (source == null) return null;
            return new SourceRecordingSettings
            {
                SourceId = sourceId,
                Enabled = source.Enabled,
                MaxRetention = source.MaxRetention,
                Plans = source.Plans
            };
        }

        public static RecordingSchedule ToCommonType(this SourceRecordingSettings source, Guid recordingId)
        {
            if (source == null) return null;
            return new RecordingSchedule
            {
                RecordingId = recordingId,
                Enabled = source.Enabled,
                MaxRetention = source.MaxRetention,
                Plans = source.Plans
            };
        }
    }
}
