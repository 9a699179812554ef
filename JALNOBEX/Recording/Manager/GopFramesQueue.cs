/*
 * Bounded FIFO of frames that also tracks group-of-pictures timing. Each queued frame is wrapped
 * with an end time taken from the most recent key frame, and that key frame's end time moves
 * forward with every frame enqueued after it. GopCount goes up when a key frame is enqueued and
 * down when one is released, so it counts the key frames still queued. Queued frames keep a
 * reference until ReleaseFrame or Dispose releases them.
 */
using System;
using System.Collections.Concurrent;
using JALNOBEX.NVR;

namespace JALNOBEX.Recording.Manager
{
    class GopFramesQueue : IDisposable
    {
        class FrameWrap
        {
            public readonly Frame frame;
            /// <summary>
            /// Not readonly: a key frame's wrapper keeps getting updated while later frames of its
            /// group arrive.
            /// </summary>
            public DateTime gopTimeEnd;

            public FrameWrap(Frame frame, DateTime gopTimeEnd)
            {
                this.frame = frame;
                this.gopTimeEnd = gopTimeEnd;
            }
        }

        protected bool disposed = false;
        readonly int maxFrames;
        /// <summary>
        /// Public field changed only through Interlocked so the count stays consistent between
        /// enqueuing and releasing threads.
        /// </summary>
        public int GopCount = 0;
        /// <summary>
        /// Wrapper of the latest enqueued key frame; null until the first key frame arrives.
        /// </summary>
        FrameWrap lastKeyFrame;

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
                return framesQ.Count >= maxFrames;
            }
        }

        ConcurrentQueue<FrameWrap> framesQ = new ConcurrentQueue<FrameWrap>();
        

        public GopFramesQueue(int maxFrames)
        {
            this.maxFrames = maxFrames;
        }

        public virtual bool TryEnqueue(Frame frame)
        {
            if (disposed) return false;
            if (IsFull)
            {
                return false;
            }

            frame.AddReference();
            // Example: key frame K at t0, then P1 at t1, P2 at t2, key frame K2 at t3. K gets t0,
            // P1 gets t0, P2 gets t1, and K2 gets t2, but its own value is then reset to t3. A
            // frame queued before any key frame gets its own time.
            FrameWrap frameWrap = new FrameWrap(frame, lastKeyFrame?.gopTimeEnd ?? frame.Time);
            framesQ.Enqueue(frameWrap);
            if (lastKeyFrame != null)
            {
                // Moves the previous key frame's end time to this frame, so a finished group ends
                // at the time of the next key frame (t3 for K in the example).
                lastKeyFrame.gopTimeEnd = frame.Time;
            }
            if (frame.IsKeyFrame)
            {
                System.Threading.Interlocked.Increment(ref GopCount);
                // A new key frame starts its group at its own time and becomes the one that later
                // frames extend.
                frameWrap.gopTimeEnd = frame.Time;
                lastKeyFrame = frameWrap;
            }
            return true;
        }

        public bool TryPeek(out Frame frame)
        {
            frame = null;
            FrameWrap frameWrap;
            bool result = framesQ.TryPeek(out frameWrap);
            if (result)
                frame = frameWrap.frame;
            return result;
        }

        public bool TryPeek(out Frame frame, out DateTime gopTimeEnd)
        {
            frame = null;
            // An empty queue reports DateTime.MaxValue along with a false result.
            gopTimeEnd = DateTime.MaxValue;
            FrameWrap frameWrap;
            bool result = framesQ.TryPeek(out frameWrap);
            if (result)
            {
                frame = frameWrap.frame;
                gopTimeEnd = frameWrap.gopTimeEnd;
            }
            return result;
        }

        public virtual bool ReleaseFrame()
        {
            FrameWrap frameWrap;
            bool result = framesQ.TryDequeue(out frameWrap);
            if (result)
            {
                // Matches the increment in TryEnqueue so GopCount keeps counting only the key
                // frames still queued.
                if (frameWrap.frame.IsKeyFrame)
                {
                    System.Threading.Interlocked.Decrement(ref GopCount);
                }
                frameWrap.frame.Release();
            }
            return result;
        }

        public virtual void Dispose()
        {
            disposed = true;
            do { } while (ReleaseFrame());
        }
    }
}
