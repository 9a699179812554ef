/*
 * Holds non-event frames in a GOP queue as pre-alarm footage and sends event frames on down the
 * chain. When an Event or Postevent frame arrives, a background task flushes the queue downstream
 * until it meets the step back to Nonevent. It then ends flushing mode and tells the interval
 * controller the interval is complete. Outside events, the oldest GOP is dropped when the queue is
 * full or when it spans memoryTimeSpan with more than one GOP. Every frame also feeds the motion
 * statistics with its event state.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Statistics;

namespace JALNOBEX.Recording.Manager
{
    /// <summary>
    /// Write frames into Pre alarm queue
    /// </summary>
    public class PreAlarmFilter : Chain<Frame>
    {
        private readonly ILogger log;

        private GopFramesQueue framesQ;

        /// <summary>
        /// Guards against starting a second flush task while one is still draining the queue.
        /// </summary>
        private volatile bool isActive;

        private TimeSpan memoryTimeSpan;

        private readonly IRecordingIntervalController intervalController;

        public ContiguesMarker Contigues = new ContiguesMarker();

        /// <summary>
        /// Set on the first event frame; cleared only when a flush hits the end of an event or the
        /// queue is found empty, which triggers one SetIntervalCompleted per interval.
        /// </summary>
        private bool eventFrameFlushingNow;

        private object locker = new Object();

        private readonly object queueLocker = new Object();

        /// <summary>
        /// Tracks event changes on incoming frames; the flush task uses its own instance so the two
        /// sequences do not disturb each other.
        /// </summary>
        private readonly FrameDiffManager frameDiffManager = new FrameDiffManager();

        ActivityAgrigator motionStatistics;

        bool queueSizeToSmallWarning;

        public PreAlarmFilter(TimeSpan memoryTimeSpan, int queueSize, IRecordingIntervalController intervalController, ActivityAgrigator motionStatistics)
        {
            log = TenantLocator.ResolveLog("NVR.Services.Recording");

            this.memoryTimeSpan = memoryTimeSpan;

            framesQ = new GopFramesQueue(queueSize);

            this.intervalController = intervalController;

            this.motionStatistics = motionStatistics;
        }

        private void FlushFrames()
        {
            if (isActive)
                return;
            
            isActive = true;

            Task.Run( () =>
            {
                // Starts empty, so the first queued frame never counts as a change.
                FrameDiffManager frameDiff = new FrameDiffManager();

                while (framesQ.TryPeek(out Frame frame))
                {
                    lock (queueLocker)
                    {
                        // Peeked again under the lock because Process may have dropped a GOP since
                        // the unlocked peek.
                        if (!framesQ.TryPeek(out frame))
                            break;

                        // Stops at the first Nonevent frame after event frames, leaving it and
                        // later frames queued as pre-alarm footage for the next event.
                        if (frameDiff.IsChangeToNonevent(frame))
                        {
                            isActive = false;

                            PreventFlushingMode();

                            return;                        
                        }

                        ProcessNext(frame);

                        // A frame is released only after it has gone downstream, so a frame that
                        // has left the queue has always been forwarded.
                        framesQ.ReleaseFrame();
                    }
                }

                isActive = false;

            }).LogIfFault(LogLevel.ALERT, "PreAlarmFilter - FlushFrames");
        }

        private void RemoveOldestGop()
        {
            // The head frame is always released, then frames up to the next key frame. Example:
            // queue K P P K P becomes K P.
            bool isFirst = true;

            Frame frame;

            while (framesQ.TryPeek(out frame))
            {
                if (!isFirst && frame.IsKeyFrame)
                    break;

                isFirst = false;
                 
                framesQ.ReleaseFrame();
            }
            //Set Contigues
            if (framesQ.TryPeek(out frame))
            {
                // The contiguous marker moves to the new head, so later frames continue from what
                // the queue still holds.
                Contigues.Set(frame.ContiguesTime);
            }
        }

        private void ProvideFlushingMode()
        {
            lock (locker)
            {
                if (!eventFrameFlushingNow)
                {
                    eventFrameFlushingNow = true;
                }
            }
        }

        private void PreventFlushingMode()
        {
            lock (locker)
            {
                // Acts only on the change from flushing to not flushing, so repeated calls report
                // completion once.
                if(eventFrameFlushingNow)
                {
                    eventFrameFlushingNow = false;

                    if(intervalController != null)
                        intervalController.SetIntervalCompleted();
                }
            }
        }

        public override void Process(Frame frame)
        {
            try
            {
                frame.ContiguesTime = Contigues.SetOnce(frame.ContiguesTime, frame.ContiguesTime);

                if (frameDiffManager.IsChangeToNonevent(frame))
                {
                    // A step back to Nonevent starts a new segment at this frame's time.
                    frame.ContiguesTime = Contigues.Set(frame.Time);//Set again to mark the begining of a segment
                }

                motionStatistics.SetActive(frame.Time, frame.Type.HasFlag(FrameType.Event));

                if (frame.Type.HasFlag(FrameType.Event) || frame.Type.HasFlag(FrameType.Postevent))
                {
                    ProvideFlushingMode();

                    // Because both branches set this flag, the queue-full error below is written
                    // at most once per filter, and never after an event frame has passed.
                    queueSizeToSmallWarning = true;

                    // With nothing buffered there is no order to keep, so the frame goes straight
                    // downstream.
                    if (framesQ.Count == 0)//It is rare
                    {
                        this.ProcessNext(frame);

                        return;
                    }

                    if (!framesQ.TryEnqueue(frame))
                        log.Write(LogLevel.ALERT, "PreAlarm event {0} exceeds Queue size {1} ", frame.SourceId, framesQ.Count);

                    // Returns at once if a flush is already running; that task picks up the frame
                    // just queued.
                    FlushFrames();
                }

                else
                {
                    if (framesQ.Count > 0)
                    {
                        Frame olderFrame;

                        DateTime lastTimeEnqueue;

                        framesQ.TryPeek(out olderFrame, out lastTimeEnqueue);

                        // Drops a GOP when the queue is full, or when the new frame is at least
                        // memoryTimeSpan past the time TryPeek reports and more than one GOP
                        // remains. Example: memoryTimeSpan 10 s, reported time t=0, frame at t=10
                        // with two GOPs, so the oldest is dropped. With one GOP it is kept unless
                        // the queue is full.
                        if (framesQ.IsFull || ((frame.Time - lastTimeEnqueue) >= memoryTimeSpan && framesQ.GopCount > 1) )
                        {
                            if (!queueSizeToSmallWarning && framesQ.IsFull)//First time only
                            {
                                queueSizeToSmallWarning = true;

                                log.Write(LogLevel.ERROR, "PreAlarm {0} time exceeds Frame Queue {1} Duration {2}- Droping oldest GOP ", frame.SourceId, framesQ.Count, frame.Time - olderFrame.Time);
                            }

                            lock (queueLocker)
                            {
                                // Taken under the flush lock so a running flush never forwards a
                                // frame that is being released.
                                RemoveOldestGop();
                            }

                        }
                    }
                    else
                    {
                        // An empty queue with a non-event frame means everything from the last
                        // event has been written, so flushing mode ends here.
                        PreventFlushingMode();
                    }

                    if (!framesQ.TryEnqueue(frame))
                        log.Write(LogLevel.ALERT, "PreAlarm nonevent {0} exceeds Queue size {1} ", frame.SourceId, framesQ.Count);
                }
            }
            catch (Exception ex)
            {
                throw ex;//Help to find where the issue is
            }
        }

        public override void Dispose()
        {            
            framesQ.Dispose();
        }
    }
}
