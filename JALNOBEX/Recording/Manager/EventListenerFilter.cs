/*
 * Marks each frame passing down the chain with the current event state and then hands it on. The
 * state is Event after onStartEvent, Postevent after onEndEvent when PostAlarm is positive, and
 * Nonevent otherwise. The state only returns to Nonevent inside SetFrameType, when
 * ShouldFinishRecording agrees.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Manager
{
    public class EventListenerFilter : Chain<Frame>, IRecordingEventRecipient
    {
        TimeSpan PostAlarm; //Helo to dertimine if the event preionds counsider to be a new one
        FrameType frameEventType = FrameType.Nonevent;

        /// <summary>
        /// Measured from the start time, not the end time, so an event is tagged for at least five
        /// seconds of frame time.
        /// </summary>
        readonly TimeSpan _minEventDuration = TimeSpan.FromSeconds(5);  //Minimum event duration before finishing recording
        private DateTime startEventTime = DateTime.MinValue;
        private DateTime endEventTime = DateTime.MinValue;
        private ILogger log;

        JALNOBEX.Common.Utilities.ContiguesMarker contiguesMarker = new JALNOBEX.Common.Utilities.ContiguesMarker();
        
        public EventListenerFilter(TimeSpan postAlarm, bool eventState)
        {
            log = TenantLocator.ResolveLog("NVR.Services.Recording");
            // eventState lets a filter begin already inside an event.
            frameEventType = eventState ? FrameType.Event : FrameType.Nonevent;

            PostAlarm = postAlarm;
        }

        /// <summary>
        /// Logic to figure out the FrameTypeValue
        /// </summary>
        /// <param name="frame"></param>
        private  void SetFrameType(Frame frame)
        {
            // Because && binds tighter than ||, an Event state always reaches the finish check. A
            // Postevent state reaches it only once more than PostAlarm has passed since the end
            // time.
            if (frameEventType.HasFlag(FrameType.Event) || frameEventType.HasFlag(FrameType.Postevent)
                && frame.Time - endEventTime > PostAlarm)
            {
                if (ShouldFinishRecording(frame.Time))
                {
                    frameEventType = FrameType.Nonevent;
                }
            }

            // OR keeps any flags the frame already carries, such as FirstFrame.
            frame.Type |= frameEventType;
        }

        private bool ShouldFinishRecording(DateTime frameTime)
        {
            // True only when an end has been recorded, it is not earlier than the start, and the
            // frame is more than five seconds past the start. Example: start at t=0, end at t=2,
            // PostAlarm 10 s; a frame at t=13 is 11 s past the end and 13 s past the start, so the
            // state drops to Nonevent.
            return endEventTime != DateTime.MinValue &&
                   endEventTime >= startEventTime &&
                   frameTime > startEventTime + _minEventDuration;
        }        

        public override void Process(Frame frame)
        {
            // The contiguous time is stamped before the type, so the type logic sees the frame as
            // the marker leaves it.
            frame.ContiguesTime = contiguesMarker.SetOnce(frame.Time, frame.ContiguesTime);

            SetFrameType(frame);

            ProcessNext(frame);
        }

        public void onStartEvent()
        {
            startEventTime = DateTime.UtcNow;
            frameEventType = FrameType.Event;
        }
        public void onEndEvent()
        {   
            endEventTime = DateTime.UtcNow;
            if (PostAlarm.TotalSeconds > 0)
            {
                // With a zero PostAlarm the state stays Event, and SetFrameType ends it on the
                // first frame past the minimum duration.
                frameEventType = FrameType.Postevent;
            }
        }   
    }
}
