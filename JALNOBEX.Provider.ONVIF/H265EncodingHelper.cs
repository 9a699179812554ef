/*
 * Assembles H.265 RTP packets into frames from the state that RTPH265Header leaves after Load. The
 * parser captures VPS, SPS and PPS into the session, and this helper puts them back, in that
 * order, at the head of each key frame. SEI units go into the frame as headers through
 * AppendDataToFrame. Other packets go through AppendPacketToFrame, which fixes the frame type from
 * the first packet of an empty frame.
 */
using System;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    class H265EncodingHelper : BaseEncodingHelper
    {
        private RTPH265Header H265Rtp = new RTPH265Header();
        protected override void LoadInternal(Packet packet, ControlSessionInfo sessionInfo)
        {
            H265Rtp.Load(packet, sessionInfo);
        }
        public override bool AppendDataToFrame(Packet packet, ref Frame frame)
        {
            // SEI has a value only when the last parsed packet held a prefix or suffix SEI unit. A
            // start fragment gives an SEI header; later fragments give SEI_FU.
            if (H265Rtp.SEI.HasValue)
            {
                if (H265Rtp.IsStartFU)
                {
                    frame.AppandHeaderPacket(FrameHeaderType.SEI, packet, H265Rtp.SEI.Value);
                }
                else
                {
                    frame.AppandHeaderPacket(FrameHeaderType.SEI_FU, packet, H265Rtp.SEI.Value);
                }
                return true;
            }
            return false;
        }
        public override bool AppendPacketToFrame(Packet packet, ref Frame frame, bool isFirstPacketInFrame, ref ControlSessionInfo sessionInfo)
        {
            // Only an empty frame takes a type. An untyped first packet makes it P and logs a
            // warning.
            if (frame.IsEmpty)
            {
                if (packet.Payload.FrameType.HasValue)
                {
                    frame.Type = packet.Payload.FrameType.Value;
                    if (frame.Type == FrameType.I)
                    {
                        if (sessionInfo.videoMediaInfo?.VPS != null && sessionInfo.videoMediaInfo.VPS.Count() > 0)
                        {
                            frame.AppandHeaderBuffer(FrameHeaderType.VPS, sessionInfo.videoMediaInfo.VPS, 0, sessionInfo.videoMediaInfo.VPS.Length);
                        }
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
                else
                {
                    _log.Write(LogLevel.Warning, "Unknown RTP frame type {0}", packet.Sequence);
                    frame.Type = FrameType.P;
                }
            }
            // The first packet in a frame is added as a slice together with its NAL unit byte; the
            // rest are added as plain packets.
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
