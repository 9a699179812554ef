/*
 * Lets recording monitors pause and resume recordings by raising events that subscribers handle.
 * Subclasses call the protected helpers, which raise the events synchronously on the caller's
 * thread; with no subscribers they do nothing. One pair of events names a single recording by id,
 * and the other pair applies a reason to every recording.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Log;

namespace JALNOBEX.Recording.Manager
{
    public abstract class BaseRecordingMonitor
    {
        public event Action<Guid, SuspendReason> OnSuspendRecording;

        public event Action<Guid, SuspendReason> OnResumeRecording;

        public event Action<SuspendReason> OnSuspend;

        public event Action<SuspendReason> OnResume;

        public abstract void Initialize();

        /// <summary>
        /// The base versions of Suspend and SuspendTrack do nothing, so a monitor reacts to these
        /// requests only if it overrides them.
        /// </summary>
        public virtual void Suspend(Guid recordingId)
        {
        }

        public virtual void SuspendTrack(Guid recordingId, long trackId)
        {
        }

        protected void SuspendRecording(Guid recordingId, SuspendReason reason)
        {
            OnSuspendRecording?.Invoke(recordingId, reason);
        }

        protected void ResumeRecording(Guid recordingId, SuspendReason reason)
        {
            OnResumeRecording?.Invoke(recordingId, reason);
        }

        protected void SuspendRecordings(SuspendReason reason)
        {
            OnSuspend?.Invoke(reason);
        }

        protected void ResumeRecordings(SuspendReason reason)
        {
            OnResume?.Invoke(reason);
        }
    }
}
