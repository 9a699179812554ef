/*
 * Builds one JPEG picture per frame from MJPEG RTP packets, and every frame is a key frame. On the
 * first packet of a picture, the frame is cleared and the main JPEG, restart and
 * quantization-table headers found by RTPMjpegHeader are copied from that packet's buffer. After
 * that, each packet's data is appended.
 */
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    class MJPEGEncodingHelper : BaseEncodingHelper
    {
        private RTPMjpegHeader mjpegRtp = new RTPMjpegHeader();

        protected override void LoadInternal(Packet packet, ControlSessionInfo sessionInfo)
        {
            mjpegRtp.Load(packet);
        }

        public override bool AppendPacketToFrame(Packet packet, ref Frame frame, bool isFirstPacketInFrame, ref ControlSessionInfo sessionInfo)
        {
            if (isFirstPacketInFrame)
            {
                // Clears the frame so that this picture's headers come first in it.
                frame.Reset();
                frame.Type = FrameType.I;

                //  Append headers
                if (mjpegRtp.jpegHeader.headerSize > 0)
                {
                    frame.AppandHeaderBuffer(FrameHeaderType.JPEGHD, packet.Buffer, mjpegRtp.jpegHeader.headerOffset, mjpegRtp.jpegHeader.headerSize);
                }
                if (mjpegRtp.restartHeadr.headerSize > 0)
                {
                    frame.AppandHeaderBuffer(FrameHeaderType.RESTART, packet.Buffer, mjpegRtp.restartHeadr.headerOffset, mjpegRtp.restartHeadr.headerSize);
                }
                if (mjpegRtp.QtableHeader.headerSize > 0)
                {
                    frame.AppandHeaderBuffer(FrameHeaderType.QTABLE, packet.Buffer, mjpegRtp.QtableHeader.headerOffset, mjpegRtp.QtableHeader.headerSize);
                }
            }

            frame.AppandPacket(packet);

            return true;
        }
    }
}
