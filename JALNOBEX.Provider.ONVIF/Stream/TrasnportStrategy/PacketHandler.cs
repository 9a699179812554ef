/*
 * Feeds received RTP packets into a frame builder. Before each new packet it drains the packets
 * that its own PacketMgr yields, stopping at the first one the builder refuses. PacketMgr is also
 * passed to the builder on each append, and Dispose disposes it.
 */
using System;
using JALNOBEX.Common.Collections;
using JALNOBEX.Log;
using JALNOBEX.NVR;

namespace JALNOBEX.Provider.ONVIF.Stream.TrasnportStrategy
{
    public class PacketHandler : IDisposable
    {
        private readonly RtpFrameBuilder frameBuilder;
        private readonly PacketMgr packetMgr;
        private readonly ILogger log;
        private readonly string sourceName;
        private readonly ILogger logPacket;

        public PacketHandler(RtpFrameBuilder frameBuilder, string sourceName, ILogger log)
        {

            this.log = log;
            this.frameBuilder = frameBuilder;
            this.sourceName = sourceName;
            packetMgr = new PacketMgr($"PacketMgr {sourceName}", log);
            logPacket = new SuppressRepeatLogger(log);
        }

        /// <summary>
        /// Packets come from the builder.
        /// </summary>
        public bool TryAllocatePacket(out Packet packet)
        {
            return frameBuilder.TryAllocatPacket(out packet);
        }

        private bool AppendPacketToFrame(Packet packet)
        {
            return frameBuilder.AppendPacketToFrame(packetMgr, packet);
        }

        public bool HandleReceivedPacket(Packet packet)
        {
            while (packetMgr.TryGetNextPacket(out var pp))
            {
                if (!AppendPacketToFrame(pp)) break;
            }

            // The result shows only whether the new packet was accepted, not the earlier drained
            // ones.
            return AppendPacketToFrame(packet);
        }

        public void Dispose()
        {
            packetMgr?.Dispose();
        }
    }
}
