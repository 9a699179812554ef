/*
 * Inspects the start of an MPEG-4 video packet, records the frame type and first-packet flag, and
 * stores them as the packet's payload. A packet counts as the first in a frame when a VOP start
 * code, 00 00 01 B6, is found. The top two bits of the next byte give the coding type: 00 means I,
 * anything else P. Example: B6 followed by 0x12 gives I, and followed by 0x52 gives P.
 */
using System;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public class MPEG4Peeker
    {
        public FrameType frameType { get; private set; }
        public bool isFirstPacketInFrame { get; private set; }
        public bool includesVol { get; private set; }

        public void Load(Packet packet)
        {
            Load(packet.Buffer, packet.MediaOffset, packet.BufferSize);
            packet.Payload = new PayloadData(frameType, isFirstPacketInFrame);
        }

        /// <summary>
        /// size is used as an end index, capped at the array length. The scan for the VOP code runs
        /// only while the index is below 200 of the array. includesVol keeps its previous value
        /// when no start code is found at offset.
        /// </summary>
        public void Load(byte[] array, int offset, int size)
        {
            frameType = FrameType.P;
            int end = Math.Min(size, array.Length);
            if ((offset >= 0) && (offset + 3 < end) && (array[offset + 0] == 0) && (array[offset + 1] == 0) && (array[offset + 2] == 0x1))
            {
                includesVol = (array[offset + 3] == 0xB0);
                isFirstPacketInFrame = false;
                for (int index1 = offset; index1 < 200; index1++)
                    if (index1 + 4 < end)
                    {
                        if ((array[index1 + 0] == 0) && (array[index1 + 1] == 0) && (array[index1 + 2] == 0x1) && (array[index1 + 3] == 0xB6))
                        {
                            isFirstPacketInFrame = true;
                            if ((array[index1 + 4] & 0xC0) == 0x0)
                            {
                                frameType = FrameType.I;
                                return;
                            }
                            frameType = FrameType.P;
                            return;
                        }
                    }
                    else
                        return;
            }
            else
            {
                isFirstPacketInFrame = false;
                return;
            }
        }
    }
}
