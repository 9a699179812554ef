/*
 * Parses the fixed RTP header at the start of a received packet buffer, reading each field by bit
 * position as laid out in the diagram at the end. It records the parsed header and the byte offset
 * where the media payload begins on the Packet. Padding, CSRC entries and a header extension are
 * accounted for, either in that offset or in the packet's usable size. ToString formats the most
 * recently loaded fields for logging.
 */
using System;
using System.Text;
using JALNOBEX.Common;
using JALNOBEX.NVR;

namespace JALNOBEX.Provider.ONVIF
{
    public class RTPStandardHeader
    {
        /// <summary>
        /// Reused across calls to Load; each call overwrites its fields before assigning it to
        /// packet.Rtp.
        /// </summary>
        private RTPHeader header;

        private byte paddingCount;
        /// <summary>
        /// Each Load below is followed by Gets covering bits 0 to 31, so the reads treat it as one
        /// 32-bit word at the loaded byte offset.
        /// </summary>
        private BitwizeHelper bw = new BitwizeHelper();

        public RTPStandardHeader()
        {
            header.Version = 2;//2 bits
            header.Padding = false;//1 bit
            header.Marker = false;//1 bit
            header.PayloadType = 96;//7 bits
            header.SequenceNumber = 0;//16 bits
            header.TimeStamp = 0;//32 bits
            header.SSRC = 0;//32 bits  
            paddingCount = 0;
        }

        public int Load(byte[] array, Packet packet)
        {
            bw.Clear();

            // Twelve bytes is the fixed header size: three 32-bit words at offsets 0, 4 and 8.
            if (packet.BufferSize < 12)
            {
                throw new ArgumentOutOfRangeException("BufferSize", "Should be at least 12 bytes");
            }

            int offset = 0;
            bw.Load(array, offset);
            header.Version = bw.Get(0, 2);

            header.Padding = bw.Get(2, 1) == 1;
            if (header.Padding == false)
            {
                paddingCount = 0;
            }
            else
            {
                // With the P bit set, the last byte of the packet holds the padding length. The
                // usable size is trimmed only when that count is smaller than it, and this happens
                // before the later checks, so a packet that then fails validation keeps the
                // trimmed size.
                paddingCount = packet.Buffer[packet.BufferSize - 1];
                if (paddingCount < packet.BufferSize)
                {
                    packet.BufferSize -= paddingCount;
                }
            }

            header.Extension = bw.Get(3, 1) == 1;
            int CSRCCount = bw.Get(4, 4);
            header.Marker = bw.Get(8, 1) == 1;
            header.PayloadType = bw.Get(9, 7);
            header.SequenceNumber = (UInt16)bw.Get(16, 16);

            offset += 4;
            bw.Load(array, offset);
            header.TimeStamp = (UInt32)bw.Get(0, 32);

            offset += 4;
            bw.Load(array, offset);
            header.SSRC = bw.Get(0, 32);

            offset += 4;
            // The media offset starts after the fixed header and skips four bytes per CSRC entry.
            offset += CSRCCount * 4;
            if (header.Extension)
            {
                if (offset + 4 > packet.BufferSize)
                {
                    throw new ArgumentOutOfRangeException("Extension", "Should fit within the packet size");
                }

                // The extension header is a 16-bit profile field followed by a 16-bit length
                // counted in 32-bit words. With a CSRC count of 1 and an extension length of 2,
                // the offset goes from 12 to 16, the length is read at 18, then the offset moves
                // to 20 and the payload starts at 28.
                offset += 2;
                bw.Load(array, offset);
                int length = bw.Get(0, 16);
                offset += 2;
                offset += length * 4;
            }

            // Catches CSRC counts or extension lengths that point past the received data.
            if (offset > packet.BufferSize)
            {
                throw new ArgumentOutOfRangeException("MediaOffset", "Should not exceed the packet size");
            }

            if (header.Version < 0 || header.Version > 4)
            {
                throw new ArgumentOutOfRangeException("Version", "Should be between 0-4");
            }

            if (header.PayloadType < 0 || header.PayloadType > 127)
            {
                throw new ArgumentOutOfRangeException("PayloadType", "Should be between 0x00 - 0x7f");
            }

            // The returned offset is the same value stored as the packet's MediaOffset.
            packet.Rtp = header;
            packet.MediaOffset = offset;
            return offset;
        }

        public override string ToString()
        {
            StringBuilder stb = new StringBuilder(256);
            stb.AppendFormat("Version: {0};; ", header.Version);
            stb.AppendFormat("Marker: {0};; ", header.Marker);
            stb.AppendFormat("Padding: {0};; ", header.Padding);
            stb.AppendFormat("PT: {0};; ", header.PayloadType);
            stb.AppendFormat("SequenceNumber: {0};; ", header.SequenceNumber);
            stb.AppendFormat("TimeStamp: {0};; ", header.TimeStamp);
            stb.AppendFormat("SSRC: {0};; ", header.SSRC);

            return stb.ToString();
        }
    }

    // **********************************************************************
    // The RTP header has the following format:
    //
    // The first twelve octets are present in every RTP packet, while the
    // list of CSRC identifiers is present only when inserted by a mixer. 
    //
    //    0                   1                   2                   3
    //    0 1 2 3 4 5 6 7 8 9 0 1 2 3 4 5 6 7 8 9 0 1 2 3 4 5 6 7 8 9 0 1
    //   +-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
    //   |V=2|P|X|  CC   |M|     PT      |       sequence number         |
    //   +-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
    //   |                           timestamp                           |
    //   +-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
    //   |           synchronization source (SSRC) identifier            |
    //   +=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+=+
    //   |            contributing source (CSRC) identifiers             |
    //   |                             ....                              |
    //   +-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
    //
    // The first twelve octets are present in every RTP packet, while the
    // list of CSRC identifiers is present only when inserted by a mixer. 
    // **********************************************************************
}
