/*
 * Detects the step from an Event or Postevent frame to a Nonevent frame by remembering the
 * previous frame's type. Each call stores the current type, so results depend on call order, and
 * the first call always returns false.
 */
using JALNOBEX.Common;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Manager
{
    public class FrameDiffManager
    {
        FrameType? lastFrameType;

        public bool IsChangeToNonevent(Frame frame)
        {
            var res = lastFrameType != null
                        && (lastFrameType.Value.HasFlag(FrameType.Event) || lastFrameType.Value.HasFlag(FrameType.Postevent))
                        && frame.Type.HasFlag(FrameType.Nonevent);

            lastFrameType = frame.Type;
            return res;
        }
    }
}
