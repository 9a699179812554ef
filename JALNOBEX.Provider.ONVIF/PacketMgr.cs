/*
 * Reorders incoming RTP packets of one stream by sequence number. CheckAndQueue compares each
 * arriving packet with the last accepted sequence: in-order packets are accepted, small forward
 * gaps are buffered in a PacketOrderQueue, and late or repeated ones are reported as DUPLICATE.
 * TryGetNextPacket pulls the buffered packet that matches the expected sequence. When a gap is too
 * large or the queue fills, the manager enters a drop state and rejects everything until a packet
 * that starts a frame arrives, then resynchronises on it. Reset clears both the drop state and the
 * sequence anchor, so the next packet is accepted unconditionally.
 */
using System;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.Provider.ONVIF.Stream.TrasnportStrategy;

namespace JALNOBEX.Provider.ONVIF
{
    #region StreamPacketSorter
    public class PacketMgr : IDisposable
    {
        public enum UpdateErr
        {
            ACCEPT = 0,
            REFRESH = 1,
            QUEUE = 2,
            REJECT = 3,
            DUPLICATE = 4,
            DROP = 5,
        }

        private readonly PacketOrderQueue packetOrderQueue;

        /// <summary>
        /// Forward distances above this, taken modulo 65536, are treated as packets behind the
        /// expected one, that is, late arrivals.
        /// </summary>
        private const ushort maxPacketsRetransmissionSize = 29767;
        /// <summary>
        /// A forward gap larger than this stops reordering instead of waiting for the missing
        /// packets.
        /// </summary>
        private const ushort maxPacketsDropSize = 3000;
        private const ushort maxQueueSize = 100;

        private ushort lastSequenceNumber;
        private bool lastSequenceNumberInitialized;
        private string ownerName;
        private bool disposed;

        public ILogger log { get; set; }

        private void SetLastSequnce(ushort sequnce)
        {
            lastSequenceNumber = sequnce;
            lastSequenceNumberInitialized = true;
        }

        private void ClearLastSequnce()
        {
            lastSequenceNumberInitialized = false;
        }

        private bool QueueIsFull
        {
            get
            {
                return packetOrderQueue.Count >= maxQueueSize;
            }
        }

        public long QueueSize
        {
            get
            {
                return packetOrderQueue.Count;
            }
        }

        /// <summary>
        /// Wraps at 65535: when lastSequenceNumber is 65535 the expected value is 0. It is only
        /// meaningful while lastSequenceNumberInitialized is true.
        /// </summary>
        public ushort ExpectedSeq
        {
            get
            {
                return (ushort)(lastSequenceNumber + 1);
            }
        }

        public PacketMgr(string ownerName, ILogger log)
        {
            log.Write(LogLevel.Verbose, "{0} : createNew {1} ", nameof(PacketMgr), ownerName);

            this.packetOrderQueue = new PacketOrderQueue();
            this.log = log;
            this.ownerName = ownerName;
            Reset();
        }

        public void Reset()
        {
            InDrop = false;
            ClearLastSequnce();
        }

        public bool TryGetNextPacket(out Packet packet)
        {
            var ret = packetOrderQueue.TryGet(ExpectedSeq, out packet);
            if (ret)
            {
                // Setting the anchor one below the retrieved sequence leaves ExpectedSeq equal to
                // that packet's number, so passing the packet to CheckAndQueue would accept it and
                // advance the anchor.
                SetLastSequnce((ushort)(packet.Sequence - 1));
            }

            return ret;
        }

        public bool InDrop
        {
            get;
            private set;
        }

        public UpdateErr CheckAndQueue(Packet packet)
        {   // receiver should always get the sender sequence numbers
            ushort seq = packet.Sequence;

            bool isFirstRtpInFrame = packet.Payload.IsFirstInFrame || packet.Payload.ContainsHeader;

            // A packet that begins a frame or carries a header ends the drop state. Because
            // entering the drop also cleared the sequence anchor, that packet then falls through
            // to ACCEPT.
            if (InDrop)
            {
                InDrop = !isFirstRtpInFrame;
            }

            if (InDrop)
            {
                return UpdateErr.REJECT;
            }

            if (lastSequenceNumberInitialized && ExpectedSeq != seq)
            {
                if (lastSequenceNumber == seq)
                {
                    // Whichever the case, we'll never know what to do with this old frame. We'll just ignore it.
                    return UpdateErr.DUPLICATE;
                }

                // Example: with last 100 the expected value is 101. Seq 105 gives forward 4 and is
                // queued, seq 99 gives 65534 and is reported as DUPLICATE, and seq 4200 gives 4099
                // and triggers a drop.
                ushort forward = (ushort)(seq - ExpectedSeq);
                if (forward > maxPacketsRetransmissionSize)
                {
                    // frame that we have already retransmitted
                    return UpdateErr.DUPLICATE;
                }

                // An out-of-order frame start resynchronises directly on that packet (REFRESH).
                // Any other packet that is too far ahead, or arrives while the queue is full,
                // enters the drop state and unanchors the sequence.
                if (forward > maxPacketsDropSize || QueueIsFull || isFirstRtpInFrame)
                {
                    packetOrderQueue.Drop();
                    if (isFirstRtpInFrame)
                    {
                        SetLastSequnce(seq);
                        return UpdateErr.REFRESH;
                    }
                    else
                    {
                        InDrop = true;
                        lastSequenceNumberInitialized = false;
                        return UpdateErr.DROP;
                    }
                }

                // Queue New Frame
                if (!packetOrderQueue.TryAdd(packet))
                {
                    return UpdateErr.REJECT;
                }

                return UpdateErr.QUEUE;
            }

            SetLastSequnce(seq);
            return UpdateErr.ACCEPT;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;

            log.Write(LogLevel.Verbose, $"{nameof(PacketMgr)} : Dispose {ownerName}");

            packetOrderQueue.Dispose();
        }
    }
    #endregion
}
