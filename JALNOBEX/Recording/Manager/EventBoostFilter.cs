/*
 * Watches frame types passing through the chain and switches the listener to another stream
 * profile when they change. Frames are never held or changed; only the change between one frame
 * and the next starts a switch.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Manager
{
    public class EventBoostFilter : Chain<Frame>
    {
        private readonly ILogger log;
        private Guid evantProfileId;
        private Guid nonEvantProfileId;
        private MediaListener mediaListener;
        private FrameType lastFrameType;

        public EventBoostFilter(MediaListener mediaListener, Guid evantProfileId, Guid nonEvantProfileId)
        {
            log = TenantLocator.ResolveLog("NVR.Services.Recording");
            this.evantProfileId = evantProfileId;
            this.nonEvantProfileId = nonEvantProfileId;
            this.mediaListener = mediaListener;
            lastFrameType = default(FrameType);
        }

        public override void Process(Frame frame)
        {
            // A frame counts as motion when any bit of mask 80 is set in its type; lastFrameType
            // starts at the enum default, so the first frame compares against that value.
            bool lastMotion = (((int)lastFrameType & 80) != 0);
            bool nextMotion = (((int)frame.Type & 80) != 0);

            // Falling from motion to no motion selects the non-event profile, and rising from no
            // motion to motion selects the event profile; no change causes no switch.
            if (lastMotion && !nextMotion)
            {
                // The switch runs on the thread pool so Process does not wait on it; a fault is
                // only logged as a warning.
                Task.Run(() =>
                {
                    mediaListener.SwitchStream(nonEvantProfileId);
                }).LogIfFault(LogLevel.WARNING, "EventBoostFilter - Process[NonEvent]");
            }
            else if (!lastMotion & nextMotion)
            {
                Task.Run(() =>
                {
                    mediaListener.SwitchStream(evantProfileId);
                }).LogIfFault(LogLevel.WARNING, "EventBoostFilter - Process[Event]");
            }
            // The type is saved before forwarding, so the next call compares against this frame.
            lastFrameType = frame.Type;
            ProcessNext(frame);
        }
    }

}
