/*
 * Converts recordings between the database entity types and the move-device model types, field by
 * field, in both directions. Each recording conversion also converts its RecordingPlan and Track
 * collections through the matching helpers into new lists. Only the recording mappings and the
 * plan ToDB are public.
 */
using JALNOBEX.NVR.Types.MoveDevice;
using System.Linq;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    using Recording = JALNOBEX.NVR.Types.MoveDevice.Recording;

    public static class MapMoveDeviceEntities
    {
        /// <summary>
        /// Select on RecordingPlan or Track throws ArgumentNullException if either collection is
        /// null, so both must be set on the source entity.
        /// </summary>
        public static Recording ToModel(this DAL.Configuration.Recording r) => new Recording
        {
            Name = r.Name,
            DeviceId = r.DeviceId,
            UserIdentifier = r.UserIdentifier,
            Description = r.Description,
            Enabled = r.Enabled,
            Id = r.Id,
            LastTimeSequence = r.LastTimeSequence,
            Location = r.Location,
            MaxRetention = r.MaxRetention,
            RecordingPlan = r.RecordingPlan.Select(s => s.ToModel()).ToList(),
            SourceId = r.SourceId,
            SourceType = r.SourceType,
            Track = r.Track.Select(t => t.ToModel()).ToList()
        };

        /// <summary>
        /// Mirror of ToModel. Keep the two field lists in step when a property is added, or
        /// round-tripping a recording through both will drop it.
        /// </summary>
        public static DAL.Configuration.Recording ToDB(this Recording r) => new DAL.Configuration.Recording
        {
            Name = r.Name,
            DeviceId = r.DeviceId,
            UserIdentifier = r.UserIdentifier,
            Description = r.Description,
            Enabled = r.Enabled,
            Id = r.Id,
            LastTimeSequence = r.LastTimeSequence,
            Location = r.Location,
            MaxRetention = r.MaxRetention,
            RecordingPlan = r.RecordingPlan.Select(s => s.ToDB()).ToList(),
            SourceId = r.SourceId,
            SourceType = r.SourceType,
            Track = r.Track.Select(t => t.ToDB()).ToList()
        };

        /// <summary>
        /// Id, RecordingId and the other track fields are copied as they are, so a track keeps
        /// pointing at its recording after conversion.
        /// </summary>
        static Track ToModel(this DAL.Configuration.Track t) => new Track
        {
            Description = t.Description,
            Id = t.Id,
            MediaType = t.MediaType,
            RecordingId = t.RecordingId,
            SourceTag = t.SourceTag,
            State = t.State
        };

        static DAL.Configuration.Track ToDB(this Track t) => new DAL.Configuration.Track
        {
            Description = t.Description,
            Id = t.Id,
            MediaType = t.MediaType,
            RecordingId = t.RecordingId,
            SourceTag = t.SourceTag,
            State = t.State
        };

        static RecordingPlan ToModel(this DAL.Configuration.RecordingPlan p) => new RecordingPlan
        {
            Id = p.Id,
            RecordingId = p.RecordingId,
            EventRecordingConditions = p.EventRecordingConditions,
            Order = p.Order,
            RecordingSettings = p.RecordingSettings,
            ScheduleId = p.ScheduleId
        };

        public static DAL.Configuration.RecordingPlan ToDB(this RecordingPlan p) => new DAL.Configuration.RecordingPlan
        {
            Id = p.Id,
            RecordingId = p.RecordingId,
            EventRecordingConditions = p.EventRecordingConditions,
            Order = p.Order,
            RecordingSettings = p.RecordingSettings,
            ScheduleId = p.ScheduleId
        };

    }
}
