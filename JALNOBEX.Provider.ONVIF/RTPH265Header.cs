/*
 * Parses the payload header of one H.265 RTP packet, starting at packet.MediaOffset, and describes
 * its contents in a PayloadData set on the packet. Load clears the per-packet fields and reads the
 * two-byte NAL unit header. It then handles type 48 as a run of sized units, type 49 by reading
 * the FU header, and any other type as a single unit. ExtructPayload classifies each unit: slice
 * types set the frame type and media offset, while VPS, SPS and PPS are copied into the session's
 * videoMediaInfo so the encoding helper can reuse them.
 */
using System;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class RTPH265Header
    {
        /// <summary>
        /// Several names share a value (VCL_L and TRAIL_N are 0; IDR_L and BLA_W_LP are 16).
        /// VCL_L..VCL_H and IDR_L..IDR_H serve as range bounds.
        /// </summary>
        enum RtpNalType
        {
            VCL_L = 0,
            VCL_H = 31,

            /// <summary>
            /// 16 through 23 covers the BLA, IDR and CRA types and the reserved IRAP types, and all
            /// of them are treated as key frames.
            /// </summary>
            IDR_L = 16,
               IDR_H = 23,


            /***< Coded slice segment of a non - TSA, non - STSA trailing picture */
            TRAIL_N = 0,
            TRAIL_R = 1,

            /***< Coded slice segment of a non - STSA TSA picture */
            TSA_N = 2,
            TSA_R = 3,

            /***< Coded slice segment of a         STSA picture */
            STSA_N = 4,
            STSA_R = 5,

            /***< Coded slice segment of a non - reference, non-DLP, non-TFD picture */
            RADL_N = 6,
            /***< Coded slice segment of a reference,     non-DLP, non-TFD picture */
            RADL_R = 7,

            /***< Coded slice segment of a non - reference, non-RASL picture */
            RASL_N = 8,
            /***< Coded slice segment of a     reference, non-RASL picture */
            RASL_R = 9,

            RSV_VCL_N10 = 10, /***< Reserved */
            RSV_VCL_R11 = 11, /***< Reserved */
            RSV_VCL_N12 = 12, /***< Reserved */
            RSV_VCL_R13 = 13, /***< Reserved */
            RSV_VCL_N14 = 14, /***< Reserved */
            RSV_VCL_R15 = 15, /***< Reserved */

            BLA_W_LP = 16, /***< Coded slice segment of a BLA picture with signaled associated RASL and RADL pictures / slices */
            BLA_W_RADL = 17, /***< Coded slice segment of a BLA picture with signaled associated DLP pictures / slices */
            BLA_N_LP = 18, /***< Coded slice segment of a BLA picture without signaled associated DLP pictures / slices */
            IDR_W_RADL = 19, /***< Coded slice segment of an IDR picture with signaled associated DLP pictures / slices */
            IDR_N_LP = 20, /***< Coded slice segment of an IDR picture without signaled associated DLP pictures / slices */
            CRA_NUT = 21, /***< Coded slice segment of a CRA picture */

            RSV_IRAP_VCL22 = 22, /***< Reserved */
            RSV_IRAP_VCL23 = 23, /***< Reserved */

            RSV_VCL24 = 24, /***< Reserved */
            RSV_VCL25 = 25, /***< Reserved */
            RSV_VCL26 = 26, /***< Reserved */
            RSV_VCL27 = 27, /***< Reserved */
            RSV_VCL28 = 28, /***< Reserved */
            RSV_VCL29 = 29, /***< Reserved */
            RSV_VCL30 = 30, /***< Reserved */
            RSV_VCL31 = 31, /***< Reserved */

            VPS_NUT = 32, /***< Video parameter set */
            SPS_NUT = 33, /***< Sequence parameter set */
            PPS_NUT = 34, /***< Picture parameter set */
            AUD_NUT = 35, /***< Access unit delimiter */
            EOS_NUT = 36, /***< End of sequence */
            EOB_NUT = 37, /***< End of bitstream */
            FD_NUT = 38, /***< Filler data */
                         /***< Supplemental enhancement information */
            PREFIX_SEI_NUT = 39,
            SUFFIX_SEI_NUT = 40,

            RSV_NVCL41 = 41, /***< Reserved */
            RSV_NVCL42 = 42, /***< Reserved */
            RSV_NVCL43 = 43, /***< Reserved */
            RSV_NVCL44 = 44, /***< Reserved */
            RSV_NVCL45 = 45, /***< Reserved */
            RSV_NVCL46 = 46, /***< Reserved */
            RSV_NVCL47 = 47, /***< Reserved */

            STAP = 48, /***< AP unit list */
            FU = 49, /***< Fragmentation Unit */
        };

        /// <summary>
        /// Type of the last unit processed, passed on as the payload's NAL unit byte. For a
        /// fragment, it is the inner type taken from the FU header.
        /// </summary>
        RtpNalType nalType;


        private BitwizeHelper bw = new BitwizeHelper();

        /// <summary>
        /// Refers to the SEI bytes inside the packet's own buffer; ArraySegment does not copy them.
        /// </summary>
        public ArraySegment<Byte>? SEI { get; private set; }
        /// <summary>
        /// Set by Load before parsing, because parameter sets are written into its videoMediaInfo.
        /// </summary>
        ControlSessionInfo sessionInfo;
        bool startFragment;
        bool endFragment;
        FrameType? frameType;
        bool ContainsHeader;
        bool ContainsFrame;
        bool ContainsData;

        public bool IsStartFU => startFragment;

        /// <summary>
        /// Throws unless the unit fits in the packet; e.g. offset 6 with size 22 needs packetSize
        /// of at least 28. Returns the offset just past the unit.
        /// </summary>
        int ExtructPayload(byte[] packet, int packetSize, int offset,
                    int nullUnitSize,
            RtpNalType nalPayloadType, ref int mediaOffset)
        {
            if (nullUnitSize < 0 || offset < 0 || offset > packetSize || nullUnitSize > packetSize - offset)
            {
                throw new Exception($"H265 packet unit size - Error {offset}+{nullUnitSize}>{packetSize}");
            }
            nalType = nalPayloadType;
            // Slice types 0..31 set the frame type and point mediaOffset at the unit. When a
            // packet has several units, the last one wins.
            if ((int)nalPayloadType >= (int)RtpNalType.VCL_L && (int)nalPayloadType <= (int)RtpNalType.VCL_H)
            {
                if ((int)nalPayloadType >= (int)RtpNalType.IDR_L && (int)nalPayloadType <= (int)RtpNalType.IDR_H)
                {
                    frameType = FrameType.I;
                }
                else
                {
                    frameType = FrameType.P;
                }

                ContainsFrame = true;
                mediaOffset = offset;

                return offset + nullUnitSize;
            }
            switch (nalPayloadType)
            {
                // Filler data counts as frame content but leaves frameType unchanged.
                case RtpNalType.FD_NUT:
                    {

                        ContainsFrame = true;
                        mediaOffset = offset;
                        break;
                    }
                case RtpNalType.SPS_NUT:
                    {
                        if (sessionInfo.videoMediaInfo != null)
                        {
                            // The stored array is reused when its length matches and replaced
                            // otherwise. If the session has no videoMediaInfo, the copy is skipped
                            // but ContainsHeader is still set.
                            if (sessionInfo.videoMediaInfo.SPS == null || sessionInfo.videoMediaInfo.SPS.Count() != nullUnitSize)
                            {
                                sessionInfo.videoMediaInfo.SPS = new byte[nullUnitSize];
                            }
                            Buffer.BlockCopy(packet, offset, sessionInfo.videoMediaInfo.SPS, 0, nullUnitSize);
                        }
                        ContainsHeader = true;

                        break;
                    }
                case RtpNalType.PPS_NUT:
                    {
                        if (sessionInfo.videoMediaInfo != null)
                        {
                            if (sessionInfo.videoMediaInfo.PPS == null || sessionInfo.videoMediaInfo.PPS.Count() != nullUnitSize)
                            {
                                sessionInfo.videoMediaInfo.PPS = new byte[nullUnitSize];
                            }
                            Buffer.BlockCopy(packet, offset, sessionInfo.videoMediaInfo.PPS, 0, nullUnitSize);
                        }
                        ContainsHeader = true;
                        break;
                    }
                case RtpNalType.VPS_NUT:
                    {
                        if (sessionInfo.videoMediaInfo != null)
                        {
                            if (sessionInfo.videoMediaInfo.VPS == null || sessionInfo.videoMediaInfo.VPS.Count() != nullUnitSize)
                            {
                                sessionInfo.videoMediaInfo.VPS = new byte[nullUnitSize];
                            }
                            Buffer.BlockCopy(packet, offset, sessionInfo.videoMediaInfo.VPS, 0, nullUnitSize);
                        }
                        ContainsHeader = true;

                        break;
                    }
                case RtpNalType.PREFIX_SEI_NUT:
                case RtpNalType.SUFFIX_SEI_NUT:
                    {
                        // Prefix and suffix SEI are handled alike, and only the last one in a
                        // packet is kept.
                        SEI = new ArraySegment<byte>(packet, offset, nullUnitSize);
                        ContainsData = true;
                        break;
                    }
                default:
                    break;
            }
            return offset + nullUnitSize;

        }

        /// <summary>
        /// The type is the six bits after the forbidden bit in the first header byte. The second
        /// byte, holding the layer and temporal ids, is skipped.
        /// </summary>
        int ExtructUnitHeader(BitwizeHelper bw, byte[] packet, int packetSize, int offset,
            ref int mediaOffset, out RtpNalType nalPayloadType)
        {
            bw.Load(packet, offset);
            nalPayloadType = (RtpNalType)bw.Get(1, 6);
            offset += 2;

            return offset;
        }

        /// <summary>
        /// In the FU header byte, bit 0 is start, bit 1 is end and bits 2..7 are the inner NAL
        /// type. The fragment runs to the end of the packet.
        /// </summary>
        int ExtructFUUnit(BitwizeHelper bw, byte[] packet, int packetSize, int offset,
            ref int mediaOffset)
        {

            bw.Load(packet, offset);
            startFragment = bw.Get(0, 1) == 1;
            endFragment = bw.Get(1, 1) == 1;
            int nalType = bw.Get(2, 6);

            offset += 1;

            RtpNalType nalPayloadType = (RtpNalType)nalType;

            return ExtructPayload(packet, packetSize, offset, packetSize - offset, nalPayloadType, ref mediaOffset);
        }

        /// <summary>
        /// Each aggregated unit is a 16-bit size followed by its own two-byte NAL header. The size
        /// includes that header, so 2 is subtracted; e.g. size 24 at offset 2 gives a 22-byte
        /// payload at offset 6 and returns 28.
        /// </summary>
        int ExtructSTAPUnit(BitwizeHelper bw, byte[] packet, int packetSize, int offset,
            ref int mediaOffset)
        {
            // Aggregated units are whole, so this packet both starts and ends its data.
            startFragment = endFragment = true;

            bw.Load(packet, offset);

            int nullUnitSize = bw.Get(0, 16);
            nullUnitSize -= 2;
            offset += 2;

            bw.Load(packet, offset);

            Int32 nalType = bw.Get(1, 6);

            offset += 2;

            RtpNalType nalPayloadType = (RtpNalType)nalType;

            return ExtructPayload(packet, packetSize, offset, nullUnitSize, nalPayloadType, ref mediaOffset);
        }

        /// <summary>
        /// Parses from packet.MediaOffset, moves MediaOffset to the media unit found, and replaces
        /// packet.Payload.
        /// </summary>
        public void Load(Packet packet, ControlSessionInfo sessionInfo)
        {
            this.sessionInfo = sessionInfo;
            Load(packet.Buffer, packet.BufferSize, packet.MediaOffset, out int mediaOffset);
            packet.MediaOffset = mediaOffset;
            packet.Payload = new PayloadData(frameType, IsFirstPacketInFrame, IsLastPacketInFrame,
              IsInvalidPacket, ContainsHeader, ContainsFrame, ContainsData, (byte)nalType);
        }

        /// <summary>
        /// Always false: no packet is marked invalid here, and malformed sizes throw instead.
        /// </summary>
        private bool IsInvalidPacket => false;

        private bool IsFirstPacketInFrame => startFragment;
        private bool IsLastPacketInFrame => endFragment;

        /// <summary>
        /// The fields are cleared first because the same instance parses successive packets
        /// (H265EncodingHelper keeps one) and must not carry state from one packet to the next.
        /// </summary>
        private int Load(byte[] packet, int packetSize, int offset, out int mediaOffset)
        {
            bw.Clear();
            SEI = null;
            startFragment = endFragment = false;
            frameType = null;
            ContainsHeader = false;
            ContainsFrame = false;
            ContainsData = false;

            RtpNalType nalPayloadType;

            int nextOffset = mediaOffset = offset;
            // Throws when the offset is at or past the end of the packet.
            if (nextOffset < packetSize)
            {
                nextOffset = ExtructUnitHeader(bw, packet, packetSize, nextOffset, ref mediaOffset, out nalPayloadType);
            }
            else
            {
                throw new Exception($"H265 packet header - Error {nextOffset}>={packetSize}");
            }

            if (nalPayloadType == RtpNalType.STAP)
            {
                // Units are read until the offset reaches the packet end. A size that would run
                // past the end throws in ExtructPayload.
                while (nextOffset < packetSize)
                {
                    // STAP
                    nextOffset = ExtructSTAPUnit(bw, packet, packetSize, nextOffset, ref mediaOffset);
                }
            }
            else if (nalPayloadType == RtpNalType.FU)
            {
                // FU
                nextOffset = ExtructFUUnit(bw, packet, packetSize, nextOffset, ref mediaOffset);
            }
            else
            {
                // SingleUnit
                int lenPaylaod = packetSize - nextOffset;
          
                // A single unit is a complete NAL unit, so it is both first and last, and its
                // payload is the rest of the packet.
                startFragment = endFragment = true;
                nextOffset = ExtructPayload(packet, packetSize, nextOffset, lenPaylaod, nalPayloadType, ref mediaOffset);
            }
            return nextOffset;
        }

    }
}
