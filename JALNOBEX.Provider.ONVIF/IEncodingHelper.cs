/*
 * Builds frames from packets: Load primes the helper from a packet and session info, and the
 * Append methods may replace the frame by ref.
 */
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    interface IEncodingHelper
    {
        void Load(Packet packet, ControlSessionInfo sessionInfo);

        bool AppendPacketToFrame(Packet packet, ref Frame frame, bool isFirstPacketInFrame, ref ControlSessionInfo sessionInfo);
        bool AppendDataToFrame(Packet packet, ref Frame frame);
    }
}
