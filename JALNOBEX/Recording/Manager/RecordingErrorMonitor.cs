/*
 * Suspends one recording after an error and, 10 seconds later, resumes every recording suspended
 * for the ERROR reason. Initialize must run before Suspend, and Suspend must not be called after
 * TerminateMonitor, because timer is null outside that window.
 */
using System;
using System.Threading;

namespace JALNOBEX.Recording.Manager
{
    public class RecordingErrorMonitor : BaseRecordingMonitor
    {
        private Timer timer;
        private TimeSpan ts = new TimeSpan(0, 0, 10);
        public object locker = new object();

        private void onTimerCallback(object o)
        {
            ResumeRecordings(SuspendReason.ERROR);
        }

        private void StartTimer()
        {
            lock (locker)
            {
                // One-shot timer; each new Suspend pushes the resume back, so several errors close
                // together lead to one resume 10 seconds after the last.
                timer.Change((long)ts.TotalMilliseconds, Timeout.Infinite);
            }
        }

        public void TerminateMonitor()
        {
            lock (locker)
            {
                timer.Change(Timeout.Infinite, Timeout.Infinite);
                timer.Dispose();
                timer = null;
            }
        }

        public override void Initialize()
        {
            // Created disarmed, so nothing fires until the first Suspend.
            timer = new Timer(onTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
        }

        public override void Suspend(Guid recordingId)
        {
            SuspendRecording(recordingId, SuspendReason.ERROR);

            // The resume is raised for all recordings with the ERROR reason, not only for this
            // recording id.
            StartTimer();
        }
    }
}
