/*
 * Holds packets keyed by their 16-bit RTP sequence number so they can be taken out by number. A
 * duplicate sequence is refused and not stored. TryGet removes what it returns. Drop and Dispose
 * release every held packet.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.NVR;

namespace JALNOBEX.Provider.ONVIF.Stream.TrasnportStrategy
{
    public class PacketOrderQueue : IDisposable
    {
        Dictionary<UInt16, Packet> packetQueue = new Dictionary<UInt16, Packet>();
        public long Count { get { return packetQueue.Count; } }

        public bool TryGet(UInt16 sequence, out Packet packet)
        {
            if (packetQueue.TryGetValue(sequence, out packet))
            {
                packetQueue.Remove(sequence);
                return true;
            }
            return false;
        }

        public bool TryAdd(Packet packet)
        {
            if (packetQueue.ContainsKey(packet.Sequence)) return false;
            packetQueue.Add(packet.Sequence, packet);
            return true;
        }

        /// <summary>
        /// Returns false when nothing was held. Otherwise it releases each packet before clearing.
        /// </summary>
        public bool Drop()
        {
            if (packetQueue.Count == 0) return false;
            foreach (var item in packetQueue.Values)
            {
                item.Release();
            }
            packetQueue.Clear();
            return true;
        }

        public void Dispose()
        {
            Drop();
        }
    }
}
