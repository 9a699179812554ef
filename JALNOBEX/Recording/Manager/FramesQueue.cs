/*
 * Bounded FIFO of frames that holds a reference on each frame while it is queued. TryEnqueue takes
 * a reference, and ReleaseFrame removes the oldest frame and drops that reference. TryPeek does
 * neither, so a peeked frame stays owned by the queue until ReleaseFrame is called.
 */
using System;
using System.Collections.Concurrent;
using JALNOBEX.NVR;

namespace JALNOBEX.Recording.Manager
{
    class FramesQueue : IDisposable
    {
        protected bool disposed = false;
        readonly int maxFrames;

        public bool IsEmpty
        {
            get
            {
                return framesQ.IsEmpty;
            }
        }

        public int Count
        {
            get
            {
                return framesQ.Count;
            }
        }

        public bool IsFull
        {
            get
            {
                // With maxFrames = 100 the queue reports full once it holds 100 frames, and
                // TryEnqueue then refuses the 101st.
                return framesQ.Count >= maxFrames;
            }
        }

        ConcurrentQueue<Frame> framesQ = new ConcurrentQueue<Frame>();


        public FramesQueue(int maxFrames)
        {
            this.maxFrames = maxFrames;
        }

        public bool TryEnqueue(Frame frame)
        {
            if (disposed) return false;

            if (IsFull)
                return false;

            // This reference is dropped by the Release in ReleaseFrame, so each queued frame is
            // released exactly once when it leaves.
            frame.AddReference();

            framesQ.Enqueue(frame);

            return true;
        }

        public bool TryPeek(out Frame frame)
        {
            return framesQ.TryPeek(out frame);
        }

        public bool ReleaseFrame()
        {
            Frame frame;
            bool result = framesQ.TryDequeue(out frame);
            if (result)
            {
                frame.Release();
            }
            return result;
        }

        public virtual void Dispose()
        {
            // The flag is set before draining, so TryEnqueue refuses new frames while the queue
            // empties.
            disposed = true;
            do{} while (ReleaseFrame());
        }
    }
}
