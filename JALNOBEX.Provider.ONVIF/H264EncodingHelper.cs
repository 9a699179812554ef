/*
 * Assembles H.264 RTP packets into frames from the state that RTPH264Header keeps after Load.
 * AppendDataToFrame diverts SEI packets into the frame's SEI headers. AppendPacketToFrame sets the
 * frame type from the first packet and, for key frames, puts the session's stored SPS and PPS
 * ahead of the slice data. Load must run on a packet before either append call, since both read
 * the parser's state.
 */
using System;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    class H264EncodingHelper : BaseEncodingHelper
    {
        private RTPH264Header H264Rtp = new RTPH264Header();
        protected override void LoadInternal(Packet packet, ControlSessionInfo sessionInfo)
        {
            H264Rtp.Load(packet, sessionInfo);
        }

        public override bool AppendDataToFrame(Packet packet, ref Frame frame)
        {
            // An SEI start fragment becomes an SEI header and later fragments become SEI_FU.
            // Returning true tells the caller the packet was taken as side data.
            if (BitwizeHelper.HasFlag((int)H264Rtp.NALPayloadType, (int)RTPH264Header.NalTypeFlag.NAL_UNIT_SEI))
            {
                // Add SEI section to frame
                if (H264Rtp.IsStartFU)
                {
                    frame.AppandHeaderPacket(FrameHeaderType.SEI, packet, H264Rtp.SEI);
                }
                else
                {
                    frame.AppandHeaderPacket(FrameHeaderType.SEI_FU, packet, H264Rtp.SEI);
                }
                return true;
            }
            return false;
        }

        public override bool AppendPacketToFrame(Packet packet, ref Frame frame, bool isFirstPacketInFrame, ref ControlSessionInfo sessionInfo)
        {
            // The type and parameter sets are set only while the frame is still empty, so later
            // packets cannot change them.
            if (packet.Payload.FrameType.HasValue && frame.IsEmpty)
            {
                frame.Type = packet.Payload.FrameType.Value;
                if (frame.Type == FrameType.I)
                {
                    if (sessionInfo.videoMediaInfo?.SPS != null && sessionInfo.videoMediaInfo.SPS.Count() > 0)
                    {
                        frame.AppandHeaderBuffer(FrameHeaderType.SPS, sessionInfo.videoMediaInfo.SPS, 0, sessionInfo.videoMediaInfo.SPS.Length);
                    }
                    if (sessionInfo.videoMediaInfo?.PPS != null && sessionInfo.videoMediaInfo.PPS.Count() > 0)
                    {
                        frame.AppandHeaderBuffer(FrameHeaderType.PPS, sessionInfo.videoMediaInfo.PPS, 0, sessionInfo.videoMediaInfo.PPS.Length);
                    }
                }
            }
            // A packet with no type still starts a frame: the frame defaults to P and the RTP
            // sequence number is logged.
            if (!packet.Payload.FrameType.HasValue && frame.IsEmpty)
            {
                _log.Write(LogLevel.Warning, "Unknown RTP frame type {0}", packet.Sequence);
                frame.Type = FrameType.P;
            }
            
            // The first packet is added together with its NAL unit byte so the slice start can be
            // rebuilt; continuation packets are appended as they are.
            if (isFirstPacketInFrame)
            {
                frame.AppandSlicePacket(packet, packet.Payload.NalUnit);
            }
            else
            {
                frame.AppandPacket(packet);
            }


            return true;
        }

    }
}
