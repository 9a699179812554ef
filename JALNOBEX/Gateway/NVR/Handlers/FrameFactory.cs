/*
 * Hands out frames from a frame pool and exposes a packet pool, either injected or built with the
 * default frame count and the resolved packet pool. The frame pool is resized to live plus
 * recording size whenever either setter runs, and disposal releases the frame pool, after which
 * frame creation and the size setters throw ObjectDisposedException.
 */
namespace JALNOBEX.Gateway.NVR.Handlers
{
    using System;
    using JALNOBEX.Common.PerformanceCounters;
    using JALNOBEX.Gateway.Providers.Contract;
    using JALNOBEX.NVR;

    public class FrameFactory : IFrameFactory
    {
        private FramePool framePool;
        private PacketPool packetPool;

        private const int packetPerframes = 200;
        private const int deafaultFrameCount = 100;

        private int livePoolSize;
        private int recordingPoolSize;


        /// <summary>
        /// Uses caller-supplied pools; Dispose still disposes the frame pool given here.
        /// </summary>
        internal FrameFactory(PacketPool packetPool, FramePool framePool)
        {
            this.framePool = framePool;
            this.packetPool = packetPool;
        }


        public FrameFactory(PerfCounterInstance framePoolPerfCounter)
        {
            framePool = new FramePool("StreamHandler_FramePool", deafaultFrameCount,framePoolPerfCounter);
            packetPool = PacketPool.Resolve();
        }

        public int LivePoolSize
        {
            set
            {
                if (disposed)
                    throw new ObjectDisposedException("FrameFactory");
                livePoolSize = value;
                // Sets the pool to the sum of both sizes, e.g. recording 30 then live 20 gives
                // SetSize(50); a size not yet set counts as zero.
                framePool.SetSize(recordingPoolSize + livePoolSize);
            }
        }

        public int RecordingPoolSize
        {
            set
            {
                if (disposed)
                    throw new ObjectDisposedException("FrameFactory");
                recordingPoolSize = value;
                framePool.SetSize(recordingPoolSize + livePoolSize);
            }
        }

        public Frame CreateFrame()
        {
            if (disposed)
                throw new ObjectDisposedException("FrameFactory");
            return framePool.Allocate();
        }

        public PacketPool Packets
        { 
            get
            {
                return packetPool;
            }
        }
       
        /// <summary>
        /// Checks disposed first because framePool is null after Dispose.
        /// </summary>
        public object DumpStatus()
        {
            if (disposed)
                return new { Error = "disposed" };

            return new { Frame = framePool.DumpStatus() };
        }

        private bool disposed = false;

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            // Only the frame pool is disposed; the packet pool stays reachable through Packets.
            framePool.Dispose();
            framePool = null;
        }
    }
}
