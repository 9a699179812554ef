using System;
using System.Threading.Tasks;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.Recording.Manager
{
    /// <summary>
    /// The RecordingService uses this class to assign time sequence to RecordingTasks.
    /// The Time sequence purpose is for sorting time in the mili-seconds resolution.
    /// This is why it must be part of the RecordingService.
    /// </summary>
    internal class TimeSequenceManager
    {
        private readonly Guid recordingId;
        /// <summary>
        /// Starts at zero when no stored value exists for the recording.
        /// </summary>
        private UInt64 timeSequence;

        public TimeSequenceManager(Guid recordingId)
        {
            this.recordingId = recordingId;
            DBRecording dbRecording = new DBRecording();
            if (dbRecording.TryGetRecordingTimeSequence(recordingId, out ulong sequence))
            {
                this.timeSequence = sequence;
            }
        }

        public ulong Sequence => timeSequence;

        /// <summary>
        /// Increment the "sequence" value and persist it.
        /// </summary>
        public void IncrementSequence()
        {
            // The in-memory value moves first, and the stored copy is updated in the background,
            // so storage may briefly lag behind Sequence.
            this.timeSequence++;
            var recId = this.recordingId;
            // Copied into locals so the background write stores this increment's value even if
            // later increments happen.
            var sequenceValue = this.timeSequence;
            Task.Run(() =>
            {
                DBRecording dbRecording = new DBRecording();
                dbRecording.SetRecordingTimeSequence(recId, sequenceValue);
            });
        }
    }
}
