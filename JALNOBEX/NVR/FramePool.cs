using JALNOBEX.Common.Collections;
using JALNOBEX.Common.PerformanceCounters;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// The pool of frames a stream or a recording reader builds its frames in; its size can be set
    /// while it runs, and the frames it has made are shown on a performance counter.
    /// </summary>
    public class FramePool : Pool<Frame>
    {
        private readonly IPerfCounter perfCounter;

        public FramePool(string ownerName, int size, IPerfCounter perfCounter = null) : base(() => new Frame(), size, ownerName)
        {
            this.perfCounter = perfCounter ?? new NullPerfCounter();
        }

        public void SetSize(int size)
        {
            Capacity = size;
        }

        public override Frame Allocate()
        {
            var frame = base.Allocate();
            perfCounter.Update(ItemCount);
            return frame;
        }

        /// <summary>
        /// How many frames the pool has made, and how many it may make.
        /// </summary>
        public object DumpStatus()
        {
            return new { ItemCount, Size = Capacity };
        }
    }
}
