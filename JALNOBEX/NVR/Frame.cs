/*
 * Holds one video frame as a list of typed headers plus media bytes that stay in pooled packets,
 * and converts between that form and a flat serialized layout. The flat layout is a title header,
 * then one extra-slice header per additional slice, then the remaining headers, then the media;
 * every header carries a 3-byte prefix of type and little-endian length. The append methods and
 * BuildFrame add header bytes to both frameSize and MediaOffset and media bytes to frameSize only,
 * so MediaSize, their difference, counts just media. WriteToBuffer emits the flat layout, while
 * the composer classes build codec streams from the same headers and segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// Marks where a slice starts within the media bytes, with its optional NAL type; a null type
    /// is serialized as 0xFF.
    /// </summary>
    public struct SliceData
    {
        public int offset;
        public byte? nalUnit;
        public SliceData(int offset, byte? nalUnit)
        {
            this.offset = offset;
            this.nalUnit = nalUnit;
        }
    }

    public class Frame : PoolItemRefCount, IFrame
    {
        /// <summary>
        /// Total serialized size in bytes: every header with its prefix, plus the media bytes.
        /// </summary>
        private int frameSize;

        public int Size
        {
            get { return frameSize; }
        }

        public bool IsEmpty
        {
            get { return frameSize - MediaOffset == 0; }
        }

        public int MediaSize
        {
            get { return frameSize - MediaOffset; }
        }

        public FrameType Type { get; set; }

        public int EncodingType { get; set; }

        public Uri Source { get; set; }

        public DateTime Time { get; set; }

        public int FrameSequence { get; set; }

        public int SourceId { get; set; }

        private const int MaxNumOfHeaders = 3;

        /// <summary>
        /// Headers other than the title and extra slices, in append order; their payloads point
        /// either into shortHeaderPocket or into a pooled packet.
        /// </summary>
        private readonly List<FrameHeaderInfo> headers;

       
        /// <summary>
        /// Every packet the frame holds, released by Reset; shortHeaderPocket is always kept first.
        /// </summary>
        public readonly List<IPacket> packets;

        //H265Private
        public readonly List<SliceData> extraSlicesData;
        /// <summary>
        /// Bytes before each header payload: the type, the low length byte and the high length
        /// byte.
        /// </summary>
        private const int headerPrefixSize = 3;
        const int tempBuffSize = 10;
        /// <summary>
        /// Scratch space for one header; 10 bytes covers the 9-byte title header.
        /// </summary>
        private byte[] tempBuff = new byte[tempBuffSize];
        /// <summary>
        /// Title payload: a version byte, a NAL byte and four bytes of frame size.
        /// </summary>
        private const int ActualHeaderSize = 6;
        /// <summary>
        /// Extra-slice payload: four bytes of media offset and one NAL byte.
        /// </summary>
        private const int ActualSliceSize = 5;

        /// <summary>
        /// Holds the first slice's NAL type; its offset field doubles as MediaOffset rather than a
        /// media position.
        /// </summary>
        public SliceData firstSliceData = new SliceData(0, null);
      

        /// <summary>
        /// Length of the serialized header region, which is where media begins; stored in
        /// firstSliceData.offset, so changing either changes the other.
        /// </summary>
        public int MediaOffset
        {
            get
            {
                return firstSliceData.offset;
            }
            private set
            {
                firstSliceData.offset = value;
            }
        }

        public DateTime ContiguesTime { get; set; }

        public bool IsKeyFrame { get { return BitwizeHelper.HasFlag((int)Type, (int)FrameType.I); } }

        /// <summary>
        /// Views of the media in order, each over a packet's buffer from its MediaOffset to its
        /// BufferSize; no bytes are copied.
        /// </summary>
        public List<ArraySegment<byte>> Segments { get; private set; }

        /// <summary>
        /// Shared packet that receives small header payloads by copy, so they need no pool packet
        /// of their own.
        /// </summary>
        IPacket shortHeaderPocket
        {
            get;
        }

        public ulong TimeLineSequence { get; set; }
        public IReadOnlyList<FrameHeaderInfo> Headers
        {
            get { return headers; }
        }

        public bool EndOfStream { get; set; }

        public bool EndOfContiguosSection { get; set; }
        public bool DiscontinuityInTransmittion { get; set; }

        /// <summary>
        /// shortHeaderPocket is added to packets first so that Reset can recognize and keep it.
        /// </summary>
        public Frame()
        {
            shortHeaderPocket = new Packet(1000);
            ContiguesTime = DateTime.MinValue;
            EndOfContiguosSection = false;
            DiscontinuityInTransmittion = false;
            Segments = new List<ArraySegment<byte>>();
            headers = new List<FrameHeaderInfo>();
            extraSlicesData = new List<SliceData>();
            packets = new List<IPacket>();
            packets.Add(shortHeaderPocket);
        }

        /// <summary>
        /// Records the first slice and counts the 9 bytes the title header takes once written.
        /// </summary>
        private void AppendFrameTilte(Nullable<byte> nalType)
        {
            firstSliceData.nalUnit = nalType;
            frameSize += (headerPrefixSize + ActualHeaderSize);
            MediaOffset += (headerPrefixSize + ActualHeaderSize);
        }

        /// <summary>
        /// Reads a title payload where byte 1 is the NAL type and 0xFF means none; the stored frame
        /// size is not read, because frameSize is rebuilt from the parts.
        /// </summary>
        private void AppendFrameTilteHeader(byte[] buff, int offset, int count)
        {
            byte nal = buff[offset + 1];
            var nalType = nal == 0xFF ? new Nullable<byte>() : nal;
            AppendFrameTilte(nalType);
        }

        /// <summary>
        /// Writes the title header to unmanaged memory and returns its 9 bytes; the size check
        /// requires BitwizeHelper.ToBytes to have written exactly four bytes.
        /// </summary>
        private int WriteFrameTilteHeader(IntPtr buff)
        {
            int offset = 0;
            tempBuff[offset++] = (byte)FrameHeaderType.FRAME_TITLE;
            tempBuff[offset++] = (byte)ActualHeaderSize;
            tempBuff[offset++] = 0; //padding

            tempBuff[offset++] = 1;//protocol version
            tempBuff[offset++] = firstSliceData.nalUnit==null? (byte)0xFF : (byte)(firstSliceData.nalUnit); 
            // Writes frameSize as it stands now, so all headers and media must already be counted.
            offset += BitwizeHelper.ToBytes(frameSize, tempBuff, offset);
            if (offset - headerPrefixSize != ActualHeaderSize)
            {
                throw new Exception("WriteFrameTilteHeader - headerSize != ActualHeaderSize");
            }
            Marshal.Copy(tempBuff, 0, buff, offset);
            return offset;
        }

        /// <summary>
        /// Adds a slice at the given media offset and counts its 8 serialized bytes as header
        /// space.
        /// </summary>
        private void AppendExtraSliceHeader(Nullable<byte> nalType, int offset)
        {
            extraSlicesData.Add(new SliceData(offset, nalType));
            frameSize += (headerPrefixSize + ActualSliceSize);
            MediaOffset += (headerPrefixSize + ActualSliceSize);
        }

        /// <summary>
        /// Writes one extra-slice header and returns its 8 bytes.
        /// </summary>
        private int WriteExtraSliceHeader(IntPtr buff, SliceData slice)
        {
            int offset = 0;
            tempBuff[offset++] = (byte)FrameHeaderType.EXTRA_SLICE_HEADER;
            tempBuff[offset++] = (byte)ActualSliceSize;
            tempBuff[offset++] = 0; //padding
            offset += BitwizeHelper.ToBytes(slice.offset, tempBuff, offset);
            tempBuff[offset++] = slice.nalUnit == null ? (byte)0xFF : (byte)(slice.nalUnit);
            if (offset - headerPrefixSize != ActualSliceSize)
            {
                throw new Exception("WriteExtraSliceHeader - headerSize != ActualSliceSize");
            }
            Marshal.Copy(tempBuff, 0, buff, offset);
            return offset;
        }

        /// <summary>
        /// Reads a 4-byte media offset and, only when the payload is longer than four bytes, a NAL
        /// byte; a 4-byte payload yields a null type.
        /// </summary>
        private void ReadExtraSliceHeader(byte[] buff, int offset, int count)
        {
            int realOffset = BitwizeHelper.ToInt32(buff, offset);
            Nullable<byte> nal = null;
            if (count > 4)
            {
                nal = buff[offset + 4];
            }
            AppendExtraSliceHeader(nal, realOffset);
        }

        /// <summary>
        /// Throwing form of TryAppandHeaderBuffer for callers that expect the header to fit.
        /// </summary>
        public void AppandHeaderBuffer(FrameHeaderType type, byte[] buff, int offset, int count)
        {
            if (TryAppandHeaderBuffer(type, buff, offset, count)) return;
            throw new Exception("AppandHeaderBuffer: header size is excceds");
        }

        /// <summary>
        /// Copies a header payload into shortHeaderPocket and records a segment over the copy. It
        /// refuses, changing nothing, when used bytes plus payload plus prefix would reach MaxSize;
        /// with MaxSize 1000 and 900 bytes used, a 97-byte header gives 900 + 97 + 3 = 1000 and is
        /// refused.
        /// </summary>
        public bool TryAppandHeaderBuffer(FrameHeaderType type, byte[] buff, int offset, int count)
        {
            // No headers are counted yet, so any earlier content of the shared packet belongs to
            // no header and is discarded.
            if (MediaOffset == 0)
            {
            shortHeaderPocket.BufferSize = 0;
            }
            if (shortHeaderPocket.BufferSize + count + headerPrefixSize >= shortHeaderPocket.MaxSize)
            {
                return false;
            }
            // The segment starts at the current fill level, so later payloads land after it and
            // never overwrite it.
            var segment = new ArraySegment<byte>(shortHeaderPocket.Buffer, shortHeaderPocket.BufferSize, count);
            headers.Add(new FrameHeaderInfo(type, segment));
            Buffer.BlockCopy(buff, offset, segment.Array, segment.Offset, count);
            shortHeaderPocket.MediaOffset = 0;
            shortHeaderPocket.BufferSize += count;
            int packetSize = headerPrefixSize + count;
            frameSize += packetSize;
            MediaOffset += packetSize;
            return true;
        }

        /// <summary>
        /// InFrame keeps a packet from being listed twice, so Reset releases it only once.
        /// </summary>
        private void AddPacketToPacketsList(IPacket packet)
        {
            if (!packet.InFrame)
            {
                packets.Add(packet);
            }
            packet.InFrame = true;
        }

        /// <summary>
        /// Takes the packet from its MediaOffset to BufferSize as the payload; BuildFrame uses it
        /// when the shared packet is full.
        /// </summary>
        private void AppandHeaderPacket(FrameHeaderType type, IPacket packet)
        {
            AddPacketToPacketsList(packet);
            headers.Add(new FrameHeaderInfo(type, packet));
            int packetSize = headerPrefixSize + packet.BufferSize - packet.MediaOffset;
            frameSize += packetSize;
            MediaOffset += packetSize;
        }

        /// <summary>
        /// Uses a caller-chosen region of the packet as payload; the whole packet is still kept for
        /// release.
        /// </summary>
        public void AppandHeaderPacket(FrameHeaderType type, IPacket packet, ArraySegment<byte> segment)
        {
            AddPacketToPacketsList(packet);
            headers.Add(new FrameHeaderInfo(type, segment));
            int packetSize = headerPrefixSize + segment.Count;
            frameSize += packetSize;
            MediaOffset += packetSize;
        }

        public void AppandHeaderPacket(FrameHeaderType type, IPacket packet, int offset, int count)
        {
            AppandHeaderPacket(type, packet, new ArraySegment<byte>(packet.Buffer, offset, count));
        }

        /// <summary>
        /// The first slice becomes the title header; each later slice is recorded at the current
        /// MediaSize, the byte where its data begins, so after a 1200-byte first slice the second
        /// gets offset 1200. Counting header bytes never changes MediaSize, so that offset stays
        /// valid.
        /// </summary>
        public void AppandSlicePacket(IPacket packet, Nullable<byte> nalType)
        {
            if (MediaSize != 0)
            {
               AppendExtraSliceHeader(nalType, MediaSize);
            }
            else
            {
                AppendFrameTilte(nalType);
            }
            InternalAppandPacket(packet);
        }

        /// <summary>
        /// Continues the current slice; only a frame with no media yet gets a title, with no NAL
        /// type.
        /// </summary>
        public void AppandPacket(IPacket packet)
        {
            if (MediaSize == 0)
            {
                AppendFrameTilte(null);
            }
            InternalAppandPacket(packet);
        }

        /// <summary>
        /// Adds only media bytes to frameSize; MediaOffset stays as is because media follows all
        /// headers.
        /// </summary>
        private void InternalAppandPacket(IPacket packet)
        {
            AddPacketToPacketsList(packet);
            frameSize += packet.BufferSize - packet.MediaOffset;
            Segments.Add(new ArraySegment<byte>(packet.Buffer, packet.MediaOffset, packet.BufferSize - packet.MediaOffset));
        }

        /// <summary>
        /// Rebuilds the frame from a flat buffer in the WriteToBuffer layout, taking sizes and
        /// metadata from frameEntry. Header payloads are copied into shortHeaderPocket or pool
        /// packets, then media is copied into pool packets split at each extra-slice offset. The
        /// rebuilt header length and total size must match frameEntry, otherwise it throws.
        /// </summary>
        public void BuildFrame(byte[] buff, int offset, FrameEntryExt frameEntry, PacketPool packetPool)
        {
            int size = frameEntry.frameSize;
            int buffMediaOffset = frameEntry.frameMediaOffset;
            int actualOffset = offset;
            Type = frameEntry.frameType;
            Time = frameEntry.time;
            FrameSequence = frameEntry.streamSequence;
            ContiguesTime = frameEntry.contiguesTime;
            EncodingType = frameEntry.encodingType;
            // Counters restart so the appends below total from zero.
            shortHeaderPocket.MediaOffset = 0;
            shortHeaderPocket.BufferSize = 0;
            MediaOffset = 0;
            frameSize = 0;
            extraSlicesData.Clear();
            if (buffMediaOffset > 0 && actualOffset < offset + buffMediaOffset)
            {
                while (actualOffset < offset + buffMediaOffset) // Build the frame headers list
                {
                    var type = (FrameHeaderType)buff[actualOffset++];
                    int dataSize = buff[actualOffset++];
                    // The length is two bytes, low byte first.
                    dataSize |= (buff[actualOffset++] << 8); //Allow greater size for overFlow
                    // An unknown type sets the header length to zero, which ends the loop; the
                    // MediaOffset check below then throws unless nothing had been appended yet, in
                    // which case the whole buffer is read as media.
                    if (type >= FrameHeaderType.COUNT)
                    {
                        log.Warn("BuildFrame invalid header type");
                        buffMediaOffset = 0;
                        actualOffset = offset + buffMediaOffset;
                    }
                    else if (type == FrameHeaderType.FRAME_TITLE)
                    {
                        AppendFrameTilteHeader(buff, actualOffset, dataSize);
                        actualOffset += dataSize;
                    }
                    else if (type == FrameHeaderType.EXTRA_SLICE_HEADER)
                    {
                        ReadExtraSliceHeader(buff, actualOffset, dataSize);
                        actualOffset += dataSize;
                    }
                    else
                    {
                        int headerSize = dataSize;
                        if (!TryAppandHeaderBuffer(
                            type, buff, actualOffset, headerSize))//Not optimale for Pool items
                        {
                            // The header did not fit the shared packet, so it gets a pool packet;
                            // a payload larger than one packet is released and rejected.
                            Packet packet = packetPool.Allocate();
                            if (dataSize > packet.MaxSize)
                            {
                                packet.Release();
                                throw new Exception(string.Format(
                                    "BuildFrame failed header size exceeds packet size {0} ,offset {1} media {2}",
                                    dataSize, offset, buffMediaOffset));
                            }
                            headerSize = Math.Min(packet.MaxSize, dataSize);
                            packet.Build(buff, actualOffset, headerSize);
                            AppandHeaderPacket(type, packet);
                        }
                        actualOffset += headerSize;
                    }
                }
            }
          
            // From here actualOffset counts media bytes only; the source position adds offset and
            // MediaOffset.
            actualOffset = 0;
            // Copies media up to each slice start in packet-sized chunks, so no packet spans a
            // slice boundary. With MediaOffset 40, size 5000, one slice at 1200 and MaxSize 1500,
            // this gives a 1200-byte chunk and the loop below adds 1500, 1500 and 760.
            foreach (var slice in extraSlicesData)
            {
                var count = slice.offset;
                while (actualOffset < count)
                {
                    Packet packet = packetPool.Allocate();
                    int sizeToCopy = Math.Min(packet.MaxSize, count - actualOffset);
                    packet.Build(buff, offset + actualOffset + MediaOffset, sizeToCopy);
                    InternalAppandPacket(packet);
                    actualOffset += sizeToCopy;
                }
            }

            // Header bytes counted while parsing must equal the stored header length.
            if (MediaOffset !=buffMediaOffset)
            {
                throw new Exception(string.Format("BuildFrame: MediaOffset {0} != actual buffMediaOffset {1} ", MediaOffset, buffMediaOffset));
            }
            int countToCopy = size - MediaOffset;
            while (actualOffset < countToCopy) // Build the rest
            {
                Packet packet = packetPool.Allocate();
                int sizeToCopy = Math.Min(packet.MaxSize, countToCopy - actualOffset);
                packet.Build(buff, offset + actualOffset + MediaOffset, sizeToCopy);
                InternalAppandPacket(packet);
                actualOffset += sizeToCopy;
            }
            if (frameSize != actualOffset + MediaOffset)
            {
                throw new Exception(string.Format("BuildFrame: frameSize {0} != actual size {1} ", frameSize, actualOffset));
            }
            if (frameSize != size)
            {
                throw new Exception(string.Format("BuildFrame: frameSize {0} != calc size {1} ", frameSize, size));
            }
        }

        /// <summary>
        /// Writes the flat layout to unmanaged memory and returns its length. The title is always
        /// written first and extra slices next, whatever order they were appended in, and
        /// MediaOffset must then equal the bytes written, so a title must have been counted.
        /// </summary>
        public int WriteToBuffer(IntPtr buff, int buffSize)
        {
            if (buffSize < 0)
            {
                throw new BadFrameException("CopyToBuffer: Frame buffer is null");
            }
            int offset = 0;
            offset += WriteFrameTilteHeader(buff + offset);
            foreach (var slice in extraSlicesData)
            {
                offset += WriteExtraSliceHeader(buff + offset, slice);
            }
            foreach (var header in headers)
            {
                if (header.Count < 0)
                {
                    throw new BadFrameException("CopyToBuffer: Invalid sizes ");
                }
                if (header.Count > 0xffff) //Well check that we[ not write more that we can. this should be protected until the first copy but just to be on the safe side
                {
                    log.Warn(string.Format("frame Header size is invalid {0} ,{1}", header.HType, header.Count));
                }
                // Prefix: type, then the length's low and high byte, the order BuildFrame reads
                // back.
                tempBuff[0] = (byte)header.HType;
                tempBuff[1] = (byte)(header.Count & 0xFF);
                tempBuff[2] = (byte)((header.Count >> 8) & 0xFF);
                Marshal.Copy(tempBuff, 0, buff + offset, headerPrefixSize);
                offset += headerPrefixSize;
                Marshal.Copy(header.Array, header.Offset, buff + offset, header.Count);
                offset += header.Count;
            }
            if (MediaOffset != offset)
            {
                throw new BadFrameException(string.Format("CopyToBuffer: MediaOffset {0} != actual size {1} ", MediaOffset, offset));
            }

            // Each media segment is checked against buffSize before it is copied.
            foreach (var segment in Segments)
            {
                if (offset + segment.Count > buffSize)
                {
                    throw new BadFrameException(string.Format("CopyToBuffer: Frame size exceeds {0} > {1}", offset + segment.Count, buffSize));
                }
                Marshal.Copy(segment.Array, segment.Offset, buff + offset, segment.Count);
                offset += segment.Count;
            }

            if (frameSize != offset)
            {
                throw new BadFrameException(string.Format("CopyToBuffer: frameSize {0} != actual size {1} ", frameSize,
                    offset));
            }
            return offset;
        }

        /// <summary>
        /// Produces a decodable stream for a key frame and reports the codec through encodingType;
        /// H.265 and H.264 use codec composers, while JPEG and undefined frames use plain
        /// concatenation. Any other encoding value throws.
        /// </summary>
        public int ComposeFrame(byte[] buff, int buffSize, out VideoEncodingType encodingType)
        {
            if (buff == null || buffSize < 0)
            {
                throw new Exception("CopyToBuffer: Frame buffer is null");
            }
            if (!IsKeyFrame)
            {
                throw new Exception("CopyToBuffer: Frame is not KeyFrame");
            }

            switch (EncodingType)
            {
                case (int)VideoEncodingType.H265:
                    encodingType = VideoEncodingType.H265;
                    var h265Helper = new H265FrameComposer(this);
                 return h265Helper.ComposeFrame(buff,buffSize);
                case (int)VideoEncodingType.H264:
                    encodingType = VideoEncodingType.H264;
                    var h264Helper = new H264FrameComposer(this);
                    return h264Helper.ComposeFrame(buff, buffSize);
                case (int)VideoEncodingType.JPEG:
                    encodingType = VideoEncodingType.JPEG;
                    var helper = new BasicFrameComposer(this);
                    return helper.ComposeFrame(buff, buffSize);
                case (int)VideoEncodingType.UNDEFINED:
                    encodingType = VideoEncodingType.UNDEFINED;
                    var helperX = new BasicFrameComposer(this);
                    return helperX.ComposeFrame(buff, buffSize);
                default:
                    throw new Exception(string.Format("ComposeFrame - invalid encoding {0}", EncodingType));
            }
        }

        /// <summary>
        /// Returns the frame to its empty pooled state: every packet except shortHeaderPocket is
        /// released, the shared one is emptied and kept first, and headers, segments, slices and
        /// counters are cleared, with Type set to P.
        /// </summary>
        public override void Reset()
        {
            foreach (var packet in packets)
            {
                if (packet != shortHeaderPocket)
                {
                    packet.Release();
                }
                else
                {
                    packet.BufferSize = 0;
                }
            }
            packets.Clear();
            packets.Add(shortHeaderPocket);
            headers.Clear();
            Segments.Clear();
            Type = FrameType.P;
            extraSlicesData.Clear();
            frameSize = 0;
            MediaOffset = 0;
            Time = DateTime.MinValue;
            ContiguesTime = DateTime.MinValue;
            EndOfContiguosSection = false;
            DiscontinuityInTransmittion = false;
        }
    }

    /// <summary>
    /// Concatenates header payloads, without their prefixes, followed by the media segments.
    /// </summary>
    public class BasicFrameComposer
    {
        private Frame frame;

        public BasicFrameComposer(Frame frame)
        {
            this.frame = frame;
        }
        
        /// <summary>
        /// Returns the bytes written; the buffSize check covers the media segments.
        /// </summary>
        public int ComposeFrame(byte[] buff, int buffSize)
        {
            int offset = 0;
            foreach (var header in frame.Headers)
            {
                if (header.Count < 0)
                {
                    throw new Exception("BasicFrameComposer - CopyToBuffer: Invalid sizes ");
                }
                Buffer.BlockCopy(header.Array, header.Offset, buff, offset, header.Count);
                offset += header.Count;
            }

            foreach (var segment in frame.Segments)
            {
                if (offset + segment.Count > buffSize)
                {
                    throw new Exception(string.Format("BasicFrameComposer - CopyToBuffer: Frame size exceeds {0}", buffSize));
                }
                Buffer.BlockCopy(segment.Array, segment.Offset, buff, offset, segment.Count);
                offset += segment.Count;
            }
            return offset;
        }
    }

    /// <summary>
    /// Builds an H.265 byte stream: parameter-set headers, each behind a fixed six-byte prefix,
    /// then each slice behind a prefix carrying its NAL type.
    /// </summary>
    public class H265FrameComposer
    {
        private Frame frame;

        public H265FrameComposer(Frame frame)
        {
            this.frame = frame;
        }
        private FrameSliceHelper frameHelper = new FrameSliceHelper();
        private void AppendNAL_VPS(byte[] buff, ref int size)
        {
            Buffer.BlockCopy( new byte[] { 0x00, 0x00, 0x00, 0x01, 0x40, 0x01 }, 0, buff, size, 6);
            size += 6;
        }
        private void AppendNAL_SPS(byte[] buff, ref int size)
        {
            Buffer.BlockCopy(new byte[] { 0x00, 0x00, 0x00, 0x01, 0x42, 0x01 }, 0, buff, size, 6);
            size += 6;
        }
        private void AppendNAL_PPS(byte[] buff, ref int size)
        {
            Buffer.BlockCopy(new byte[] { 0x00, 0x00, 0x00, 0x01, 0x44, 0x01 }, 0, buff, size, 6);
            size += 6;
        }
        /// <summary>
        /// Doubling moves the NAL type one bit up in the first header byte; type 19, for example,
        /// becomes 38.
        /// </summary>
        private void AppendNAL_UNIT_I(byte[] buff, ref int size, byte nalType)
        {
            byte[] arr = { 0x00, 0x00, 0x00, 0x01, 0x00, 0x01 };
            arr[4] = (byte)(nalType * 2);
            Buffer.BlockCopy(arr, 0, buff, size, 6);
            size += 6;
        }

        /// <summary>
        /// Header types other than PPS, SPS and VPS are left out of the stream.
        /// </summary>
        public int ComposeFrame(byte[] buff, int buffSize)
        {
            if (buff == null || buffSize < 0)
            {
                throw new Exception("CopyToBuffer: Frame buffer is null");
            }
            int size = 0;
            foreach (var header in frame.Headers)
            {
                if (header.Count < 0)
                {
                    throw new Exception("CopyToBuffer: Invalid sizes ");
                }
                if (header.HType == FrameHeaderType.PPS)
                {
                    AppendNAL_PPS(buff, ref size);
                }
                else if (header.HType == FrameHeaderType.SPS)
                {
                    AppendNAL_SPS(buff, ref size);
                }
                else if (header.HType == FrameHeaderType.VPS)
                {
                    AppendNAL_VPS(buff, ref size);
                }
                else
                {
                    continue;
                }
                Buffer.BlockCopy(header.Array, header.Offset, buff, size, header.Count);
                size += header.Count;
            }

            // Slices come from FrameSliceHelper after Init with this frame; GetNextSlice returns
            // null when none remain.
            frameHelper.Init(frame);
            for (var slice = frameHelper.GetNextSlice(); slice != null; slice = frameHelper.GetNextSlice())
            {
                // Every slice needs a NAL type, as the prefix has no default.
                if (slice.Value.NalType==null)
                {
                    throw new Exception("CopyToBuffer: H265 nal type not found");
                }
                AppendNAL_UNIT_I(buff, ref size, slice.Value.NalType.Value);
                foreach (var segment in slice.Value.Segments)
                {
                    if (size + segment.Count > buffSize)
                    {
                        throw new Exception(string.Format("CopyToBuffer: Frame size exceeds {0}", buffSize));
                    }
                    Buffer.BlockCopy(segment.Array, segment.Offset, buff, size, segment.Count);
                    size += segment.Count;
                }
            }
            return size;
        }
    }
}
