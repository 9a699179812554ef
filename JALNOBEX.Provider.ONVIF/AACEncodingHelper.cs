using System;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    /// <summary>
    /// Every AAC packet gets an I-frame payload on load, and every frame it joins is typed I. AAC
    /// data therefore never carries another frame type.
    /// </summary>
    class AACEncodingHelper : BaseEncodingHelper
    {
        protected override void LoadInternal(Packet packet, ControlSessionInfo sessionInfo)
        {
             packet.Payload = new PayloadData(FrameType.I, true);
        }

        public override bool AppendPacketToFrame(Packet packet, ref Frame frame, bool isFirstPacketInFrame, ref ControlSessionInfo sessionInfo)
        {
            frame.AppandPacket(packet);
            frame.Type = FrameType.I;
            return true;
        }

    }
}
