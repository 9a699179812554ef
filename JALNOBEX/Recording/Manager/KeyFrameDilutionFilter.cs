/*
 * Chain filter that forwards only some key frames and drops every non-key frame.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;


namespace JALNOBEX.Recording.Manager
{
    public class KeyFrameDilutionFilter : Chain<Frame>
    {
        private Int32 everyKeyFrames = 0;
        private Int32 keyFramesCount = 0;

        public KeyFrameDilutionFilter(Int32 onlyKeyFrame)
        {
            this.everyKeyFrames = onlyKeyFrame;
            keyFramesCount = 0;
        }

        public override void Process(Frame frame)
        {
            if (frame.IsKeyFrame)
            {
                // The count is compared before it goes up. With everyKeyFrames = 2 the counts 0
                // and 1 are dropped and count 2 is forwarded and reset, so one key frame in three
                // passes, starting with the third. With 0, every key frame passes.
                if (keyFramesCount++ >= everyKeyFrames)
                {
                    keyFramesCount = 0;
                    ProcessNext(frame);
                }
            }
        }
    }
}
