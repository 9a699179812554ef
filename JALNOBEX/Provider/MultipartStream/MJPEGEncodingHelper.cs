/*
 * Turns the packets of one JPEG image into a Frame by walking its marker segments with a
 * byte-level state machine that carries on across packet boundaries. Values from the frame,
 * quantization and restart-interval segments are kept in fields; when the image data starts, they
 * are written once as JPEG, restart and quantization headers, and from that point every packet is
 * appended to the frame as media. Packets that held only marker segments are released at the end.
 * BuildFrame clears the fields first, so one instance can serve successive images.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.MultipartStream
{
    public class MJPEGEncodingHelper
    {
        /// <summary>
        /// Raw table bytes from all DQT segments read, without their precision bytes.
        /// </summary>
        private List<byte> quantizationTables = new List<byte>();
        /// <summary>
        /// Packets consumed only by marker parsing; they are released after the frame is built.
        /// </summary>
        private List<Packet> packetsToRelease = new List<Packet>();
        /// <summary>
        /// 132 bytes fit the 4-byte prefix plus two 64-byte tables; AddQuantizationHeader enlarges
        /// the buffer when more is needed.
        /// </summary>
        private byte[] quantizationBuffer = new byte[132];
        private byte[] restartBuffer = new byte[4];
        /// <summary>
        /// Bytes 1 to 3 are never written, so they stay zero.
        /// </summary>
        private byte[] jpegBuffer = new byte[8];
        public MJPEGEncodingHelper()
        {

        }
        static MJPEGEncodingHelper()
        {
            // Keys are in BitConverter.ToString form, two hex bytes joined by a dash, matching
            // what ParseMarker builds.
            markerTypeDictionary = new Dictionary<string, MarkerType>();
            markerLength = new Dictionary<MarkerType, int>();
            markerTypeDictionary.Add("FF-D8", MarkerType.SOI);
            markerTypeDictionary.Add("FF-E0", MarkerType.APP);
            markerTypeDictionary.Add("FF-E1", MarkerType.APP1);
            markerTypeDictionary.Add("FF-E2", MarkerType.APP2);
            markerTypeDictionary.Add("FF-DB", MarkerType.DQT);
            markerTypeDictionary.Add("FF-C0", MarkerType.SOF0);
            markerTypeDictionary.Add("FF-C2", MarkerType.SOF0);
            markerTypeDictionary.Add("FF-C4", MarkerType.DHT);
            markerTypeDictionary.Add("FF-DA", MarkerType.SOS);
            markerTypeDictionary.Add("FF-DD", MarkerType.DRI);
            markerTypeDictionary.Add("FF-FE", MarkerType.COM);
            // Length bytes after each marker: SOI has none, every other marker here a 2-byte
            // length.
            markerLength.Add(MarkerType.SOI, 0);
            markerLength.Add(MarkerType.APP, 2);
            markerLength.Add(MarkerType.APP1, 2);
            markerLength.Add(MarkerType.APP2, 2);
            markerLength.Add(MarkerType.DQT, 2);
            markerLength.Add(MarkerType.SOF0, 2);
            markerLength.Add(MarkerType.SOF2, 2);
            markerLength.Add(MarkerType.DHT, 2);
            markerLength.Add(MarkerType.SOS, 2);
            markerLength.Add(MarkerType.DRI, 2);
            markerLength.Add(MarkerType.COM, 2);
        }
        int Width { get; set; }
        int Height { get; set; }
        int Type { get; set; }
        /// <summary>
        /// Fixed at 255, so BuildJpegHeaders always adds the quantization header.
        /// </summary>
        int Q
        {
            get
            {
                return 0xFF;
            }
        }
        int TypeSpecific { get; set; }
        int RestartInterval { get; set; }
        byte Precision { get; set; }
        /// <summary>
        /// ParseMarker reads two marker bytes, ParseLength two length bytes, SkipData the scan
        /// header payload, and ParseData either another segment's payload or, after the scan
        /// header, the image data.
        /// </summary>
        enum ParseState
        {
           ParseMarker,
            ParseLength,
            SkipData,
           ParseData
        }

        private static Dictionary<string, MarkerType> markerTypeDictionary;
        private static Dictionary<MarkerType, int> markerLength;

        /// <summary>
        /// Walks each packet from its MediaOffset. A marker with no length goes straight to the
        /// next marker; otherwise the big-endian length minus its own two bytes gives the payload
        /// size. Once image data is reached, headers are added on the first such packet, that
        /// packet is appended from the image byte, and each later packet from its own MediaOffset;
        /// packets before that point are released after the loop.
        /// </summary>
        public void BuildFrame(Packet[] packets, ref Frame frame)
        {
            Reset();
            int bufferLengthToRead = 2;
            MarkerType markerToRead = MarkerType.None;
            ParseState parseState = ParseState.ParseMarker;
            List<byte> markeData = new List<byte>();
            bool endOfFrame = false;
            bool isFirstPacket=true;
            ushort seq = 0;
            for (int i = 0; i < packets.Length; i++)
            {
                Packet packet = packets[i];
                int count = packet.BufferSize;
                bool shouldBreak = false;
                for (int j = packet.MediaOffset; j < count; j++)
                {
                    switch (parseState)
                    {
                        case ParseState.SkipData:
                            markeData.Add(packet.Buffer[j]);
                            if (bufferLengthToRead == markeData.Count)
                            {
                                parseState = ParseState.ParseData;
                                markeData.Clear();
                            }
                            break;
                        case ParseState.ParseMarker:
                            markeData.Add(packet.Buffer[j]);
                            if (bufferLengthToRead == markeData.Count)
                            {
                                // The out length is overwritten by the table lookup, which decides
                                // whether a length field follows.
                                markerToRead = ParseMarker(markeData.ToArray(), out bufferLengthToRead);
                                bufferLengthToRead = markerLength[markerToRead];
                                if (bufferLengthToRead == 0)
                                {
                                    parseState = ParseState.ParseMarker;
                                    bufferLengthToRead = 2;
                                }
                                else
                                    parseState = ParseState.ParseLength;
                                markeData.Clear();
                            }
                            break;
                        case ParseState.ParseLength:
                            markeData.Add(packet.Buffer[j]);
                            if (bufferLengthToRead == markeData.Count)
                            {
                                // Length bytes 00 11, for example, give 17 - 2 = 15 payload bytes.
                                bufferLengthToRead = (markeData[0] << 8 | markeData[1]) - markeData.Count;
                                if (bufferLengthToRead == 0)
                                {
                                    parseState = ParseState.ParseMarker;
                                    bufferLengthToRead = 2;
                                }
                                else if (markerToRead == MarkerType.SOS)
                                    parseState = ParseState.SkipData;
                                else
                                    parseState = ParseState.ParseData;
                                markeData.Clear();
                            }
                            break;
                        case ParseState.ParseData:
                            // Reaching here with SOS means the scan header was skipped and this
                            // byte starts the image data.
                            if (markerToRead == MarkerType.SOS)
                            {
                                endOfFrame = true;
                                if(isFirstPacket)
                                {
                                    BuildJpegHeaders(ref frame);
                                    isFirstPacket = false;
                                }
                                // A nonzero j marks where the image data starts in the first
                                // packet; later packets enter at j equal to their MediaOffset,
                                // which leaves it unchanged.
                                if (j != 0)
                                {
                                    packet.MediaOffset = j;
                                }
                                packet.Sequence = seq++;
                                frame.AppandPacket(packet);
                                // The rest of the packet is image data owned by the frame, so no
                                // more bytes are parsed.
                                shouldBreak = true;
                            }
                            else
                            {
                                markeData.Add(packet.Buffer[j]);
                                if (bufferLengthToRead == markeData.Count)
                                {
                                    ReadMarker(markerToRead, markeData.ToArray());
                                    bufferLengthToRead = 2;
                                    parseState = ParseState.ParseMarker;
                                    markeData.Clear();
                                }
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    if (shouldBreak)
                    {
                        break;
                    }
                }
                // Once image data has started, packets belong to the frame and must not be
                // released here.
                if (!endOfFrame)
                {
                    packetsToRelease.Add(packet);
                }
            }
            foreach (var packet in packetsToRelease)
            {
                packet.Release();
            }
        }

        /// <summary>
        /// Type must start at 0 so the flag bits from DRI and SOF parsing do not carry over between
        /// images.
        /// </summary>
        private void Reset()
        {
            quantizationTables.Clear();
            packetsToRelease.Clear();
            Width = 0;
            Height = 0;
            Type = 0;
            TypeSpecific = 0;
            RestartInterval = 0;
            Precision = 0;
        }
        int precisionTableIndex = 0;
        private void BuildJpegHeaders(ref Frame frame)
        {
            AddJpegHeader(ref frame);
            // ParseDri sets bit 0x40, so a DRI segment puts Type in this range; with sampling type
            // 1 it becomes 0x41.
            if (Type >= 64 && Type <= 127) // We have Restart interval
            {
                AddRestartHeader(ref frame);
            }
            if (Q >= 128 && Q <= 255) // We have quantization table
            {
                AddQuantizationHeader(ref frame);
            }
        }

        /// <summary>
        /// Layout: a zero byte, the precision bits, a big-endian table length, then the tables; two
        /// 8-bit tables give length 128 and 132 bytes in all.
        /// </summary>
        private void AddQuantizationHeader(ref Frame frame)
        {
            if (quantizationBuffer.Length < quantizationTables.Count + 4)
            {
                quantizationBuffer = new byte[quantizationTables.Count + 4];
            }
            quantizationBuffer[0] = 0;
            quantizationBuffer[1] = Precision;
            ushort length = (ushort)quantizationTables.Count;
            quantizationBuffer[2] = (byte)(length >> 8);
            quantizationBuffer[3] = (byte)length;
            Buffer.BlockCopy(quantizationTables.ToArray(), 0, quantizationBuffer, 4, quantizationTables.Count);
            frame.AppandHeaderBuffer(FrameHeaderType.QTABLE, quantizationBuffer, 0, quantizationTables.Count + 4);
        }

        private void AddRestartHeader(ref Frame frame)
        {
            // Interval big-endian in bytes 0 and 1, then 0xFF in bytes 2 and 3; an interval of 300
            // gives 01 2C FF FF.
            restartBuffer[0] = (byte)(RestartInterval >> 8);
            restartBuffer[1] = (byte)(RestartInterval);
            restartBuffer[1] = (byte)(RestartInterval & 0xFF);
            restartBuffer[2] = restartBuffer[3] = 0xFF;
            frame.AppandHeaderBuffer(FrameHeaderType.RESTART, restartBuffer, 0, restartBuffer.Length);
        }

        private void AddJpegHeader(ref Frame frame)
        {
            // Width and height are stored in units of 8 pixels, so 640 becomes 80.
            jpegBuffer[0] = (byte)TypeSpecific;
            jpegBuffer[4] = (byte)Type;
            jpegBuffer[5] = (byte)Q;
            jpegBuffer[6] = (byte)(Width / 8);
            jpegBuffer[7] = (byte)(Height / 8);
            frame.AppandHeaderBuffer(FrameHeaderType.JPEGHD, jpegBuffer, 0, jpegBuffer.Length);
        }

        private void ReadMarker(MarkerType markerType, byte[] data)
        {
            // Only frame, quantization and restart segments carry values used here; other known
            // markers are read and dropped, and unknown types throw.
            switch (markerType)
            {
                case MarkerType.SOF0:
                case MarkerType.SOF2:
                    ParseSOF0(data);
                    break;
                case MarkerType.DQT:
                    ParseQuantizationHeader(data);
                    break;
                case MarkerType.SOI:
                break;
                case MarkerType.APP: break;
                case MarkerType.APP1: break;
                case MarkerType.APP2: break;
                case MarkerType.DHT: break;
                case MarkerType.DRI:
                    ParseDri(data);
                    break;
                 case MarkerType.COM: break;
                default:
                    throw new ArgumentOutOfRangeException("markerType", markerType, null);
            }
        }

        private void ParseQuantizationHeader0(byte[] data)
        {
            if ((data[0] >> 4) == 1)
            {
                Precision |= (byte)(1 << precisionTableIndex);
            }
            precisionTableIndex++;
            quantizationTables.AddRange((byte[])data.Clone());
            quantizationTables.RemoveAt(quantizationTables.Count - data.Length);
        }

        /// <summary>
        /// Each table is a byte whose high nibble is its precision, then 64 entries for precision 0
        /// or 128 bytes otherwise. A 16-bit table sets bit index in Precision, while two 8-bit
        /// tables add 128 bytes and leave Precision at 0. Precision and the index restart with each
        /// DQT segment, while table bytes add to those already collected.
        /// </summary>
        private void ParseQuantizationHeader(byte[] data)
        {
            Precision = 0;
            int i = 0;
            int index = 0;
            while (i < data.Length)
            {
                int pq = data[i] >> 4;
                int tableSize = pq == 0 ? 64 : (64 * 2);
                for (int j = 0; j < tableSize; j++)
                {
                    quantizationTables.Add(data[i + 1 + j]);
                }
                int currentPrecision = pq == 0 ? 0 : (1 << index);
                Precision |= (byte)currentPrecision;
                i += 1 + tableSize;
                index++;
            }
        }

        private void ParseDri(byte[] data)
        {
            // Big-endian interval; bit 0x40 in Type signals that a restart header is needed.
            RestartInterval = (data[0] << 8) | data[1];
            Type = Type | 0x40;
        }

        private void ParseSOF0(byte[] data)
        {
            // Reads the precision, 16-bit height and width, the component count, the next byte and
            // then the sampling factor byte.
            int index = 0;
            int precision = data[index];
            Height = (data[++index] << 8) | data[++index];
            Width = (data[++index] << 8) | data[++index];
            int numberOfComponents = data[++index];
            int components1 = data[++index];
            byte components = data[++index];
            int currentType = 0;
            // Sampling byte 0x21 selects type 0 and 0x22 type 1; any other value throws.
            if (components == 0x21)
            {
                currentType = 0;
            }
            else if (components == 0x22)
            {
                currentType = 1;
            }
            else
            {
                throw new Exception(string.Format("ParseSOF0 - Type not suported, type:{0:X}", components));
            }
            // Keeps bits 6 and up, such as the DRI flag, and replaces the low six bits; 0x40 with
            // type 1 gives 0x41.
            Type = (Type >> 6) << 6 | currentType;
        }

        private MarkerType ParseMarker(byte[] data, out int lengthToRead)
        {
            // The two bytes FF and D8 become the key FF-D8.
            string markerStr = BitConverter.ToString(data, 0);

            lengthToRead = 2;
            try
            {
                return markerTypeDictionary[markerStr];
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("MJPEGEncodingHelper.ParseMarker[{0}] - Failure", markerStr), e);
            }
        }
    }
}
