/*
 * Builds MPEG-4 video frames, taking each frame's type from MPEG4Peeker on its first packet. If a
 * key frame's first packet has no VOL header, a packet built from the session's stored VOL bytes
 * is allocated from the frame factory and placed in front.
 */
using System.Linq;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    class MPEG4EncodingHelper : BaseEncodingHelper
    {
        IFrameFactory factory;
        MPEG4Peeker palyloadPeeker = new MPEG4Peeker();

        public MPEG4EncodingHelper(IFrameFactory factory)
        {
            this.factory = factory;
        }

        protected override void LoadInternal(Packet packet, ControlSessionInfo sessionInfo)
        {
            palyloadPeeker.Load(packet);
        }

        public override bool AppendPacketToFrame(Packet packet, ref Frame frame, bool isFirstPacketInFrame, 
            ref ControlSessionInfo sessionInfo)
        {

            if (isFirstPacketInFrame)
            {
                frame.Type = palyloadPeeker.frameType;
                if (frame.Type == FrameType.I && !palyloadPeeker.includesVol &&
                    sessionInfo.videoMediaInfo != null &&
                    sessionInfo.videoMediaInfo.VOL != null &&
                    sessionInfo.videoMediaInfo.VOL.Count() > 0)
                {
                    // The VOL packet is appended before the current packet, so its bytes come
                    // first in the frame.
                    var volPacket = factory.Packets.Allocate();
                    volPacket.Build(sessionInfo.videoMediaInfo.VOL, 0, sessionInfo.videoMediaInfo.VOL.Count());

                    frame.AppandPacket(volPacket);
                }
            }
            frame.AppandPacket(packet);

            return true;
        }
    }
}
