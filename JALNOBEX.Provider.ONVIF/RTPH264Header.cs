/*
 * Parses the payload of one H.264 RTP packet, records which NAL unit types it carries as bit
 * flags, and fills in the packet's media offset and PayloadData from them. Load(Packet,
 * ControlSessionInfo) resets the flags and fragment bits, then walks the payload. The first unit
 * always goes through ExtructANYUnit, and the flags it sets decide whether later rounds use
 * ExtructSTAPUnit (one aggregated unit per round) or ExtructFUUnit (the rest of a fragment). All
 * three feed ExtructUnit, which ORs the type into NALPayloadType, copies SPS and PPS into the
 * session's video info, keeps SEI as a segment and advances the offset. The derived properties
 * then read only the collected flags and the start and end fragment bits.
 */
using System;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using System.Security.Cryptography;

namespace JALNOBEX.Provider.ONVIF
{
    public class RTPH264Header
    {
        /// <summary>
        /// There is one bit per category so that all types in a packet can be ORed into
        /// NALPayloadType; an STAP carrying SPS, PPS and an IDR slice yields STAP_A | SPS | PPS |
        /// NAL_UNIT_I.
        /// </summary>
        [Flags]
        public enum NalTypeFlag : int
        {
            UNDEFINED = 32768,
            NAL_UNIT_P = 1,
            NAL_UNIT_I = 2,
            NAL_UNIT_SEI = 4,
            SPS = 8,
            PPS = 16,
            STAP_A = 32,
            STAP_B = 64,
            MTAP16 = 128,
            MTAP24 = 256,
            FU_A = 512,
            FU_B = 1024,
            AUD = 2048
        }

        /// <summary>
        /// Type numbers from the low five bits of the NAL header, as in RFC 6184; 1 is a non-IDR
        /// slice and 5 is an IDR slice.
        /// </summary>
        enum RtpNalType : int
        {
            NAL_UNIT_P = 1,
            NAL_UNIT_I = 5,
            NAL_UNIT_SEI = 6,
            SPS = 7,
            PPS = 8,
            AUD = 9,
            STAP_A = 24,
            STAP_B = 25,
            MTAP16 = 26,
            MTAP24 = 27,
            FU_A = 28,
            FU_B = 29,
            UNDEFINED = 30
        }

        /// <summary>
        /// Both are true for whole and aggregated units; for fragments they come from the FU
        /// header's S and E bits.
        /// </summary>
        bool startFragment = false;
        bool endFragment = false;
        ControlSessionInfo sessionInfo;

        public RTPH264Header.NalTypeFlag NALPayloadType { get; private set; }


        /// <summary>
        /// Numbers without a case, such as 0, 2 to 4 or 10 to 23, map to UNDEFINED, and
        /// ExtructUnit's default branch then skips their bytes as raw data.
        /// </summary>
        RTPH264Header.NalTypeFlag convertNALType(int inalType)
        {
            switch (inalType)
            {
                case (int)RTPH264Header.RtpNalType.NAL_UNIT_P:
                    return NalTypeFlag.NAL_UNIT_P;
                case (int)RTPH264Header.RtpNalType.NAL_UNIT_I:
                    return NalTypeFlag.NAL_UNIT_I;
                case (int)RTPH264Header.RtpNalType.NAL_UNIT_SEI:
                    return NalTypeFlag.NAL_UNIT_SEI;
                case (int)RTPH264Header.RtpNalType.SPS:
                    return NalTypeFlag.SPS;
                case (int)RTPH264Header.RtpNalType.PPS:
                    return NalTypeFlag.PPS;
                case (int)RTPH264Header.RtpNalType.STAP_A:  //Single-time aggregation packet
                    return NalTypeFlag.STAP_A;
                case (int)RTPH264Header.RtpNalType.STAP_B:  //Single-time aggregation packet
                    return NalTypeFlag.STAP_B;
                case (int)RTPH264Header.RtpNalType.MTAP16:  //Multi-time aggregation packet
                    return NalTypeFlag.MTAP16;
                case (int)RTPH264Header.RtpNalType.MTAP24:  //Multi-time aggregation packet
                    return NalTypeFlag.MTAP24;
                case (int)RTPH264Header.RtpNalType.FU_A:    //fragmentation unit
                    return NalTypeFlag.FU_A;
                case (int)RTPH264Header.RtpNalType.FU_B:    //fragmentation unit
                    return NalTypeFlag.FU_B;
                case (int)RTPH264Header.RtpNalType.AUD:
                    return NalTypeFlag.AUD;
                case (int)RTPH264Header.RtpNalType.UNDEFINED:
                    return NalTypeFlag.UNDEFINED;
                default:
                    return NalTypeFlag.UNDEFINED;
            }
        }

        public ArraySegment<byte> SEI { get; private set; }
        public bool IsStartFU { get { return startFragment; } }

        /// <summary>
        /// Handles one unit whose payload begins at offset, just past its NAL header, and returns
        /// the offset after what it consumed. Slices, SPS, PPS, SEI and unknown types consume all
        /// nalSize bytes. FU-A and FU-B consume only the FU header (plus FU-B's 2 extra bytes) and
        /// report the inner type in FUType. STAP-A and STAP-B consume only STAP-B's 2 extra bytes,
        /// leaving the aggregated units to later rounds of Load.
        /// </summary>
        private int ExtructUnit(BitwizeHelper bw, byte[] packet, int packetSize, int offset, int nullUnitSize, RTPH264Header.NalTypeFlag nalPayloadType, ref int mediaOffset, out NalTypeFlag? FUType)
        {
            FUType = null;
            int nalSize = nullUnitSize;
            NALPayloadType |= nalPayloadType;

            switch (nalPayloadType)
            {
                case NalTypeFlag.NAL_UNIT_P:
                case NalTypeFlag.NAL_UNIT_I:
                    // Slice data starts right here; if an STAP holds several slices, the last one
                    // processed sets mediaOffset.
                    mediaOffset = offset;
                    offset += nalSize;
                    break;

                case NalTypeFlag.SPS:
                    if (sessionInfo.videoMediaInfo != null)
                    {
                        // The stored buffer is reused only when its length matches the current
                        // SPS, so no trailing bytes are left from before.
                        if (sessionInfo.videoMediaInfo.SPS == null || sessionInfo.videoMediaInfo.SPS.Count() != nalSize)
                        {
                            sessionInfo.videoMediaInfo.SPS = new byte[nalSize];
                        }
                        Buffer.BlockCopy(packet, offset, sessionInfo.videoMediaInfo.SPS, 0, nalSize);
                    }
                    offset += nalSize;
                    break;

                case NalTypeFlag.PPS:
                    if (sessionInfo.videoMediaInfo != null)
                    {
                        if (sessionInfo.videoMediaInfo.PPS == null || sessionInfo.videoMediaInfo.PPS.Count() != nalSize)
                        {
                            sessionInfo.videoMediaInfo.PPS = new byte[nalSize];
                        }
                        Buffer.BlockCopy(packet, offset, sessionInfo.videoMediaInfo.PPS, 0, nalSize);
                    }
                    offset += nalSize;
                    break;

                case NalTypeFlag.NAL_UNIT_SEI:
                    SEI = new ArraySegment<byte>(packet, offset, nalSize);
                    offset += nalSize;
                    break;

                case NalTypeFlag.FU_A:  //Fragmentation units (FUs)
                case NalTypeFlag.FU_B:  //Fragmentation units (FUs)
                    {
                        if (offset >= packetSize)
                        {
                            throw new Exception("Invalid FU header");
                        }
                        bw.Load(packet, offset);
                        // Example: indicator 0x7C (type 28) and FU header 0x85 give S=1, E=0 and
                        // inner type 5. The packet is then flagged FU_A and NAL_UNIT_I, it starts
                        // but does not end the frame, and its slice data begins two bytes into the
                        // payload.
                        startFragment = bw.Get(0, 1) == 1;  //start fragment
                        endFragment = bw.Get(1, 1) == 1;    //end fragment
                        int FUFlag = bw.Get(3, 5);
                        offset++;
                        if (nalPayloadType == NalTypeFlag.FU_B)
                        {
                            // 2 byte tail
                            offset += 2;
                        }

                        FUType = convertNALType(FUFlag);
                    }
                    break;

                case NalTypeFlag.STAP_A:
                case NalTypeFlag.STAP_B:    //each NAL Unit is preceded by a 2-byte unsigned << network byte order >> size field
                    // The STAP flag set above makes the following rounds of Load read each
                    // aggregated unit through ExtructSTAPUnit.
                    startFragment = endFragment = true;
                    if (nalPayloadType == NalTypeFlag.STAP_B)
                    {
                        offset += 2;
                    }

                    break;
                //considering others data types are raw-data
                default:
                    offset = offset + nalSize;
                    break;
            }

            return offset;
        }

        /// <summary>
        /// Treats the rest of the packet as one unit. Both fragment bits are set true first; when
        /// the unit is an FU, ExtructUnit overwrites them from the FU header, and its inner type is
        /// also ORed into the flags.
        /// </summary>
        private int ExtructANYUnit(BitwizeHelper bw, byte[] packet, int packetSize, int offset, ref int mediaOffset, out NalTypeFlag? FUType)
        {
            FUType = null;
            bw.Load(packet, offset);

            RTPH264Header.NalTypeFlag nalPayloadType = convertNALType(bw.Get(3, 5));
            offset++;

            int FUSize = packetSize - offset;
            startFragment = endFragment = true;
            var ret = ExtructUnit(bw, packet, packetSize, offset, FUSize, nalPayloadType, ref mediaOffset, out FUType);
            if (FUType.HasValue)
            {
                NALPayloadType |= FUType.Value;
            }

            return ret;
        }

        /// <summary>
        /// Consumes the fragment data after the FU header as a unit of the inner type, so a slice
        /// fragment sets mediaOffset and runs to the end of the packet.
        /// </summary>
        private int ExtructFUUnit(BitwizeHelper bw, byte[] packet, int packetSize, int offset, ref int mediaOffset, NalTypeFlag nalPayloadType)
        {
            int FUSize = packetSize - offset;
            NalTypeFlag? FUType;
            return ExtructUnit(bw, packet, packetSize, offset, FUSize, nalPayloadType, ref mediaOffset, out FUType);
        }

        /// <summary>
        /// Reads one aggregated unit: a 16-bit size that counts the one-byte NAL header, then that
        /// header, then the payload. Example: size 16 at offset 20 gives nalSize 15, the header at
        /// 22 and the payload at 23 to 37, and returns 38 for the next round. A size of 0 becomes
        /// -1 and is rejected.
        /// </summary>
        private int ExtructSTAPUnit(BitwizeHelper bw, byte[] packet, int packetSize, int offset, ref int mediaOffset)
        {
            int nalSize;

            if (offset + 2 >= packetSize)
            {
                throw new Exception("Invalid STAP unit size");
            }

            bw.Load(packet, offset);
            nalSize = bw.Get(0, 16);
            nalSize--;
            offset += 2;

            if (nalSize < 0 || nalSize > packetSize - offset - 1)
            {
                throw new Exception("Invalid STAP unit size");
            }

            bw.Load(packet, offset);
            int NALType = bw.Get(3, 5);
            NalTypeFlag nalPayloadType = convertNALType(NALType);
            offset++;

            // removing headers size
            NalTypeFlag? FUType;
            return ExtructUnit(bw, packet, packetSize, offset, nalSize, nalPayloadType, ref mediaOffset, out FUType);
        }

        /// <summary>
        /// sessionInfo must be set before parsing because ExtructUnit writes SPS and PPS into it;
        /// PayloadData is built afterwards from the flags just collected.
        /// </summary>
        public void Load(Packet packet, ControlSessionInfo sessionInfo)
        {
            this.sessionInfo = sessionInfo;
            int mediaOffset;
            Load(packet.Buffer, packet.BufferSize, packet.MediaOffset, out mediaOffset);
            packet.MediaOffset = mediaOffset;
            packet.Payload = new PayloadData(frameType, IsFirstPacketInFrame, IsLastPacketInFrame, IsInvalidPacket, ContainsHeader, ContainsFrame, ContainsData);
        }

        private int Load(byte[] packet, int packetSize, int offset, out int mediaOffset)
        {
            // Flags and fragment bits are reset for each packet; with NALPayloadType at 0, the
            // first round always goes to ExtructANYUnit.
            bw.Clear();
            startFragment = endFragment = false;
            NALPayloadType = 0;
            NalTypeFlag? FUType = null;

            int pos = mediaOffset = offset;

            while (pos < packetSize)
            {
                if (BitwizeHelper.HasFlag((int)this.NALPayloadType, (int)NalTypeFlag.STAP_A) || BitwizeHelper.HasFlag((int)this.NALPayloadType, (int)NalTypeFlag.STAP_B))
                {
                    pos = ExtructSTAPUnit(bw, packet, packetSize, pos, ref mediaOffset);
                }
                else if (BitwizeHelper.HasFlag((int)this.NALPayloadType, (int)NalTypeFlag.FU_A) || BitwizeHelper.HasFlag((int)this.NALPayloadType, (int)NalTypeFlag.FU_B))
                {
                    if (FUType.HasValue)
                    {
                        pos = ExtructFUUnit(bw, packet, packetSize, pos, ref mediaOffset, FUType.Value);
                    }
                    else
                    {
                        throw new Exception("FU type not found");
                    }
                }
                else
                {
                    // others data contents
                    pos = ExtructANYUnit(bw, packet, packetSize, pos, ref mediaOffset, out FUType);
                }
            }

            return pos;
        }
        private FrameType? frameType
        {
            get
            {
                if (BitwizeHelper.HasFlag((int)this.NALPayloadType, (int)NalTypeFlag.NAL_UNIT_I))
                    return FrameType.I;

                if (BitwizeHelper.HasFlag((int)this.NALPayloadType, (int)NalTypeFlag.NAL_UNIT_P))
                    return FrameType.P;

                return null;
            }
        }
        private bool IsInvalidPacket
        {
            // True only when UNDEFINED is the only flag; an unknown unit next to a known one
            // leaves the packet valid.
            get { return NALPayloadType == NalTypeFlag.UNDEFINED; }
        }
        private bool IsFirstPacketInFrame
        {
            get { return startFragment; }
        }
        private bool IsLastPacketInFrame
        {
            get { return endFragment; }
        }
        private bool ContainsHeader
        {
            get
            {
                return BitwizeHelper.HasFlag((int)this.NALPayloadType, (int)NalTypeFlag.PPS) || BitwizeHelper.HasFlag((int)NALPayloadType, (int)NalTypeFlag.SPS);
            }
        }
        private bool ContainsFrame
        {
            get
            {
                return BitwizeHelper.HasFlag((int)this.NALPayloadType, (int)NalTypeFlag.NAL_UNIT_I) || BitwizeHelper.HasFlag((int)NALPayloadType, (int)NalTypeFlag.NAL_UNIT_P);
            }
        }
        private bool ContainsData
        {
            get
            {
                return BitwizeHelper.HasFlag((int)this.NALPayloadType, (int)NalTypeFlag.NAL_UNIT_SEI);
            }
        }
        /// <summary>
        /// A single reader shared by all parsing methods; each one reloads it at the offset it
        /// needs.
        /// </summary>
        BitwizeHelper bw = new BitwizeHelper();
    }
}
