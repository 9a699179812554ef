using System;
using JALNOBEX.Common;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;


namespace JALNOBEX.Provider.ONVIF
{
    public struct JpegHeadr
    {
        public int offset { get; set; }
        public int typeSpecific { get; set; }
        public int fragmentOffset { get; set; }
        public int type { get; set; }
        public int Q { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public int headerSize { get; set; }
        public int headerOffset { get; set; }
    }

    public struct JpegRestartHeadr
    {
        public int restartInterval { get; set; }
        public int F { get; set; }
        public int L { get; set; }
        public int restartCount { get; set; }

        public int headerSize { get; set; }
        public int headerOffset { get; set; }
    }

    public struct JpegQtableHeadr
    {
        public int Precision { get; set; }

        public int headerSize { get; set; }
        public int headerOffset { get; set; }
    }

    public class RTPMjpegHeader
    {
        public JpegHeadr jpegHeader;
        public JpegQtableHeadr QtableHeader;
        public JpegRestartHeadr restartHeadr;

        public bool isFirstPacket
        {
            get { return (jpegHeader.fragmentOffset == 0); }
        }

        public void Load(Packet packet)
        {
            packet.MediaOffset = Load(packet.Buffer, packet.BufferSize, packet.MediaOffset);
            packet.Payload = new PayloadData(FrameType.I, isFirstPacket);
        }


        public int Load(byte[] packet, int packetSize, int _offset)
        {
            // The sizes are cleared first so that headers missing from this packet do not keep the
            // sizes read from the previous one.
            jpegHeader.headerSize = 0;
            restartHeadr.headerSize = 0;
            QtableHeader.headerSize = 0;

            BitwizeHelper bw = new BitwizeHelper();

            int offset = _offset;
            if (offset < 0 || offset + 8 > packetSize)
            {
                throw new Exception("Invalid JPEG header size");
            }
            bw.Load(packet, offset);
            jpegHeader.headerOffset = offset;
            jpegHeader.headerSize = 8;

            jpegHeader.typeSpecific = bw.Get(0, 8);
            // Bytes 1 to 3 hold the 24-bit fragment offset, the position of this fragment within
            // the frame; 0 marks the first fragment.
            jpegHeader.fragmentOffset = bw.Get(8, 24);
            offset += 4;

            bw.Load(packet, offset);
            jpegHeader.type = bw.Get(0, 8);
            jpegHeader.Q = bw.Get(8, 8);
            // Width and Height are kept as the raw byte values; RFC 2435 counts them in 8-pixel
            // units, and no conversion is done here.
            jpegHeader.Width = bw.Get(16, 8);
            jpegHeader.Height = bw.Get(24, 8);
            offset += 4;

            // If type is in the range 64-127, 
            //      a Restart Marker header appears immediately following the main JPEG header.
            if ((jpegHeader.type >= 64) && (jpegHeader.type <= 127))
            {
                if (offset + 4 > packetSize)
                {
                    throw new Exception("Invalid JPEG restart header size");
                }
                bw.Load(packet, offset);
                restartHeadr.headerOffset = offset;
                restartHeadr.headerSize = 4;

                restartHeadr.restartInterval = bw.Get(0, 16);
                restartHeadr.F = bw.Get(16, 1);
                restartHeadr.L = bw.Get(17, 1);
                restartHeadr.restartCount = bw.Get(18, 14);
                offset += 4;
            }
            else
            {
                restartHeadr.headerSize = 0;
            }

            // If the Q field has a value in the range 128-255, 
            // a Quantization Table header appears immediately following the main JPEG header and Restart Marker header.
            // Only header for the first packet is used.
            if ((isFirstPacket) && (jpegHeader.Q >= 128) && (jpegHeader.Q <= 255))
            {
                // This branch relies on isFirstPacket, which reads the fragment offset parsed
                // above, so the test must stay after that parse.
                if (offset + 4 > packetSize)
                {
                    throw new Exception("Invalid JPEG quantization table header size");
                }
                bw.Load(packet, offset);
                int MBZ = bw.Get(0, 8);
                QtableHeader.Precision = bw.Get(8, 8);
                // The 16-bit length counts only table bytes, so the 4 fixed bytes are added: a
                // length of 128 gives 132, and the returned offset moves 132 bytes forward.
                QtableHeader.headerSize = 4 + bw.Get(16, 16);
                if (QtableHeader.headerSize > packetSize - offset)
                {
                    throw new Exception("Invalid JPEG quantization table length");
                }
                QtableHeader.headerOffset = offset;
                offset += QtableHeader.headerSize;
            }
            else
            {
                QtableHeader.headerSize = 0;
            }
            return offset;
        }
    }
}
