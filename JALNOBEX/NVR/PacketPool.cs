using JALNOBEX.Common;
using JALNOBEX.Common.Collections;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// The pool of packets that received streams and frames read from recordings are built from;
    /// one per tenant.
    /// </summary>
    public class PacketPool : Pool<Packet>
    {
        /// <summary>
        /// Large enough for any RTP packet, also one interleaved in RTSP (16-bit length).
        /// </summary>
        public const int PacketSize = 64 * 1024;

        private const int DefaultCapacity = 20000;

        public PacketPool(string ownerName, int size = DefaultCapacity) : base(() => new Packet(PacketSize), size, ownerName)
        {
        }

        /// <summary>
        /// How many packets the pool has made, and their size.
        /// </summary>
        public object DumpStatus()
        {
            return new { ItemCount, PacketSize };
        }

        public static PacketPool Resolve()
        {
            return TenantLocator.Resolve<PacketPool>("PacketPool", n => new PacketPool(n));
        }
    }
}
