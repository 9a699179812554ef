/*
 * Marks every raw packet as an I-type, first-in-frame payload. Each packet is appended to the
 * current frame, which is set to I, and the call always returns true.
 */
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    internal class RAWEncodingHelper : BaseEncodingHelper
    {
        protected override void LoadInternal(Packet packet, ControlSessionInfo sessionInfo)
        {
            packet.Payload = new PayloadData(FrameType.I, true);
        }

        public override bool AppendPacketToFrame(Packet packet, ref Frame frame, bool isFirstPacketInFrame, ref ControlSessionInfo sessionInfo)
        {
            frame.Type = FrameType.I;
            frame.AppandPacket(packet);
            return true;
        }
    }
}
