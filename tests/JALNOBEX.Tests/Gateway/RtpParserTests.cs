/*
 * Builds RTP packets byte by byte in one buffer, reads the fixed header with RTPStandardHeader,
 * and then hands the packet to the H.264, H.265 or JPEG payload parser. The tests check the frame
 * flags each parser sets, how far it moves MediaOffset past its own headers, and what it stores in
 * the session. Two tests push packets through a whole RtpFrameBuilder, as the RTSP-over-TCP
 * receiver would, to see which frames it emits and what ComposeFrame writes. A last test covers
 * PacketOrderQueue's rules on duplicates and on releasing pooled packets. Parser instances keep
 * state between Load calls, so the fragment tests reuse one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.Provider.ONVIF;
using JALNOBEX.Provider.ONVIF.Stream.TrasnportStrategy;
using Xunit;

namespace JALNOBEX.Tests.Gateway
{
    /// <summary>
    /// The RTP payload parsers of the ONVIF provider on packets built here: a 12-byte RTP header
    /// read by RTPStandardHeader, then an H.264, H.265 or JPEG payload.
    /// </summary>
    public class RtpParserTests
    {
        /// <summary>
        /// Length of the fixed RTP header with no CSRC entries and no extension. Parsers move
        /// MediaOffset past it and then past their own payload headers, e.g. 12 + 1 for a single
        /// H.264 unit.
        /// </summary>
        private const int RtpHeaderSize = 12;

        /// <summary>
        /// Makes a standalone packet with sequence 0x1234, timestamp 3000 and no marker. It then
        /// runs the standard header reader, so the Rtp fields and MediaOffset are set before any
        /// payload parser is called.
        /// </summary>
        private static Packet Rtp(params byte[] payload)
        {
            var packet = new Packet(1500);
            Write(packet, 0x1234, 3000, false, payload);
            new RTPStandardHeader().Load(packet.Buffer, packet);
            return packet;
        }

        private static void Write(Packet packet, ushort sequence, uint timeStamp, bool marker, byte[] payload)
        {
            // 0x80 gives RTP version 2 with no padding, extension or CSRCs. The second byte is
            // payload type 96, with the top bit added as the marker (0x60 or 0xE0). Sequence and
            // timestamp are written big-endian, and the SSRC is fixed at 0x11223344.
            var header = new byte[] { 0x80, (byte)(marker ? 0xE0 : 0x60), (byte)(sequence >> 8), (byte)sequence,
                (byte)(timeStamp >> 24), (byte)(timeStamp >> 16), (byte)(timeStamp >> 8), (byte)timeStamp, 0x11, 0x22, 0x33, 0x44 };
            Buffer.BlockCopy(header, 0, packet.Buffer, 0, header.Length);
            Buffer.BlockCopy(payload, 0, packet.Buffer, header.Length, payload.Length);
            // BufferSize marks how much of the 1500-byte buffer holds the packet: 12 header bytes
            // plus the payload.
            packet.BufferSize = header.Length + payload.Length;
        }

        /// <summary>
        /// A builder fed as RTSPDeinterlivedReceiver feeds it on RTSP/TCP: pooled packets, no packet manager.
        /// </summary>
        private static Action<ushort, uint, bool, byte[]> Receiver(ControlSessionInfo session, VideoEncodingType encoding, OnFrame onFrame)
        {
            // The encoding and the 90 kHz video clock are filled in before the session is handed
            // to Initialize.
            session.videoMediaInfo.encoding = (int)encoding;
            session.videoMediaInfo.sampleRate = 90000;
            var builder = new RtpFrameBuilder(new FrameFactory(null), MediaType.VIDEO, "RtpParserTests", new NullLog());
            builder.Initialize(session);
            builder.onFrame += onFrame;
            return (sequence, timeStamp, marker, payload) =>
            {
                Packet packet;
                // Each packet is taken from the builder's own pool, as on the RTSP/TCP path. The
                // assert fails the test if no packet can be had.
                Assert.True(builder.TryAllocatPacket(out packet));
                Write(packet, sequence, timeStamp, marker, payload);
                packet.rcvTime = DateTime.UtcNow;
                // The null first argument is the absent packet manager. Every packet appended here
                // must be accepted.
                Assert.True(builder.AppendPacketToFrame(null, packet));
            };
        }

        private static ControlSessionInfo Session()
        {
            return new ControlSessionInfo { videoMediaInfo = new ControlSessionMediaInfo() };
        }

        [Fact]
        public void StandardHeaderIsReadBeforeThePayload()
        {
            // The payload bytes do not matter here; only the header fields written by Write are
            // read back.
            var packet = Rtp(0x65, 0x88);

            Assert.Equal(RtpHeaderSize, packet.MediaOffset);
            Assert.Equal(2, packet.Rtp.Version);
            // 96 comes from the second header byte, 0x60, with the marker bit clear.
            Assert.Equal(96, packet.Rtp.PayloadType);
            Assert.Equal(0x1234, packet.Rtp.SequenceNumber);
            Assert.Equal(3000u, packet.Rtp.TimeStamp);
            Assert.Equal(0x11223344, packet.Rtp.SSRC);
            Assert.False(packet.Rtp.Marker);
        }

        [Fact]
        public void H264SingleIdrUnitIsAWholeIFrame()
        {
            // A single unit carries a whole frame, so the one packet is both first and last.
            // MediaOffset moves past only its one-byte NAL header.
            var packet = Rtp(0x65, 0x88, 0x84, 0x00, 0x10);

            new RTPH264Header().Load(packet, Session());

            Assert.Equal(FrameType.I, packet.Payload.FrameType);
            Assert.True(packet.Payload.IsFirstInFrame);
            Assert.Equal(true, (bool?)packet.Payload.IsLastInFrame);
            Assert.True(packet.Payload.ContainsFrame);
            Assert.False(packet.Payload.ContainsHeader);
            Assert.Equal(RtpHeaderSize + 1, packet.MediaOffset);
        }

        [Fact]
        public void H264StapAKeepsSpsAndPpsInTheSession()
        {
            // An aggregation packet: after its one-byte header come units, each prefixed by a
            // two-byte length, here 5 and then 4 bytes.
            var packet = Rtp(0x78,
                0x00, 0x05, 0x67, 0x42, 0x00, 0x1E, 0xAB,
                0x00, 0x04, 0x68, 0xCE, 0x3C, 0x80);
            var session = Session();

            new RTPH264Header().Load(packet, session);

            Assert.True(packet.Payload.ContainsHeader);
            Assert.False(packet.Payload.ContainsFrame);
            Assert.Null(packet.Payload.FrameType);
            // The stored SPS and PPS are the unit bodies without their first (NAL header) byte. So
            // 5 length bytes give 4 stored bytes, and 4 give 3.
            Assert.Equal(new byte[] { 0x42, 0x00, 0x1E, 0xAB }, session.videoMediaInfo.SPS);
            Assert.Equal(new byte[] { 0xCE, 0x3C, 0x80 }, session.videoMediaInfo.PPS);
        }

        [Fact]
        public void H264FragmentationUnitsMarkStartAndEnd()
        {
            // Start and end fragments of one frame. MediaOffset skips the indicator byte and the
            // fragment header: 12 + 2.
            var first = Rtp(0x7C, 0x85, 0xAA, 0xBB, 0xCC);
            var last = Rtp(0x5C, 0x41, 0xDD, 0xEE);
            var parser = new RTPH264Header();

            parser.Load(first, Session());
            // IsStartFU is state on the parser instance, which is why both fragments go through
            // the same parser.
            Assert.True(parser.IsStartFU);
            parser.Load(last, Session());

            Assert.Equal(FrameType.I, first.Payload.FrameType);
            Assert.True(first.Payload.IsFirstInFrame);
            Assert.Equal(false, (bool?)first.Payload.IsLastInFrame);
            Assert.Equal(RtpHeaderSize + 2, first.MediaOffset);

            Assert.Equal(FrameType.P, last.Payload.FrameType);
            Assert.False(last.Payload.IsFirstInFrame);
            Assert.Equal(true, (bool?)last.Payload.IsLastInFrame);
            // The end fragment clears the flag, ready for the next frame.
            Assert.False(parser.IsStartFU);
        }

        [Fact]
        public void H264SeiIsSideData()
        {
            // SEI bytes are collected in the parser, not in the session, without the leading NAL
            // header byte.
            var packet = Rtp(0x06, 0x05, 0x02, 0x11, 0x22);
            var parser = new RTPH264Header();

            parser.Load(packet, Session());

            Assert.True(packet.Payload.ContainsData);
            Assert.False(packet.Payload.ContainsFrame);
            Assert.Equal(new byte[] { 0x05, 0x02, 0x11, 0x22 }, parser.SEI.ToArray());
        }

        [Fact]
        public void InterleavedFrameEndingWithoutMarkerIsFlushedByTheNextTimeStamp()
        {
            // Frames are recorded in the order the builder emits them through onFrame.
            var frames = new List<FrameType>();
            var receive = Receiver(Session(), VideoEncodingType.H264, frame => frames.Add(frame.Type));

            // The first frame's only packet has no marker, so it cannot end the frame by itself.
            // The packet at timestamp 6000 flushes it as I, and that packet's own marker then ends
            // the P frame.
            receive(1, 3000, false, new byte[] { 0x65, 0x88, 0x84 });
            receive(2, 6000, true, new byte[] { 0x41, 0x9A, 0x02 });

            Assert.Equal(new List<FrameType> { FrameType.I, FrameType.P }, frames);
        }

        [Theory]
        [InlineData(VideoEncodingType.H264, new byte[] { 0x67 }, new byte[] { 0x65, 0x88, 0x84 })]
        [InlineData(VideoEncodingType.H265, new byte[] { 0x42, 0x01 }, new byte[] { 0x26, 0x01, 0xAF })]
        public void ShorterSpsReplacesTheStoredOneInTheNextKeyFrame(VideoEncodingType encoding, byte[] spsNal, byte[] idr)
        {
            // The new SPS is 3 bytes against a stored 5. This shows that no tail of the older,
            // longer one is kept.
            var shortSps = new byte[] { 0x4D, 0x00, 0x28 };
            var session = Session();
            byte[] composed = null;
            var receive = Receiver(session, encoding, frame =>
            {
                // ComposeFrame writes the frame into the buffer and returns its length. Only the
                // last frame composed is kept.
                var buffer = new byte[256];
                VideoEncodingType type;
                composed = buffer.Take(frame.ComposeFrame(buffer, buffer.Length, out type)).ToArray();
            });

            // Each SPS unit is fed as its own packet, sharing the key frame's timestamp. The key
            // frame's packet carries the marker.
            receive(1, 3000, false, spsNal.Concat(new byte[] { 0x42, 0x00, 0x1E, 0xAB, 0xCD }).ToArray());
            receive(2, 3000, true, idr);
            receive(3, 6000, false, spsNal.Concat(shortSps).ToArray());
            receive(4, 6000, true, idr);

            var startCode = new byte[] { 0x00, 0x00, 0x00, 0x01 };
            Assert.Equal(shortSps, session.videoMediaInfo.SPS);
            // The expected second key frame is: start code, NAL header, the 3-byte SPS, start
            // code, IDR unit. The stored SPS lacks the NAL header bytes, and the composed frame
            // has them again.
            Assert.Equal(startCode.Concat(spsNal).Concat(shortSps).Concat(startCode).Concat(idr), composed);
        }

        [Fact]
        public void H265SingleUnitsGiveIAndPFrames()
        {
            // H.265 NAL headers are two bytes, so single units move MediaOffset by 2.
            var idr = Rtp(0x26, 0x01, 0xAF, 0x01, 0x02);
            var trail = Rtp(0x02, 0x01, 0xD0, 0x03);
            var parser = new RTPH265Header();

            parser.Load(idr, Session());
            parser.Load(trail, Session());

            Assert.Equal(FrameType.I, idr.Payload.FrameType);
            Assert.True(idr.Payload.IsFirstInFrame);
            Assert.Equal(true, (bool?)idr.Payload.IsLastInFrame);
            Assert.True(idr.Payload.ContainsFrame);
            Assert.Equal((byte?)19, idr.Payload.NalUnit);
            Assert.Equal(RtpHeaderSize + 2, idr.MediaOffset);

            Assert.Equal(FrameType.P, trail.Payload.FrameType);
            Assert.Equal((byte?)1, trail.Payload.NalUnit);
        }

        [Fact]
        public void H265FragmentationUnitStartsAnIFrame()
        {
            // A fragment has a two-byte payload header plus a one-byte fragment header, so
            // MediaOffset reaches 12 + 3.
            var packet = Rtp(0x62, 0x01, 0x93, 0x10, 0x20, 0x30);
            var parser = new RTPH265Header();

            parser.Load(packet, Session());

            Assert.True(parser.IsStartFU);
            Assert.Equal(FrameType.I, packet.Payload.FrameType);
            Assert.True(packet.Payload.IsFirstInFrame);
            Assert.Equal(false, (bool?)packet.Payload.IsLastInFrame);
            Assert.Equal(RtpHeaderSize + 3, packet.MediaOffset);
        }

        [Fact]
        public void H265AggregationKeepsVpsSpsAndPps()
        {
            // After the two-byte aggregation header come three units, each with a two-byte length.
            // Each stored parameter set drops its two-byte NAL header, so units of 4, 4 and 3
            // bytes give 2, 2 and 1.
            var packet = Rtp(0x60, 0x01,
                0x00, 0x04, 0x40, 0x01, 0xAA, 0xBB,
                0x00, 0x04, 0x42, 0x01, 0xCC, 0xDD,
                0x00, 0x03, 0x44, 0x01, 0xEE);
            var session = Session();

            new RTPH265Header().Load(packet, session);

            Assert.True(packet.Payload.ContainsHeader);
            Assert.False(packet.Payload.ContainsFrame);
            Assert.Equal(new byte[] { 0xAA, 0xBB }, session.videoMediaInfo.VPS);
            Assert.Equal(new byte[] { 0xCC, 0xDD }, session.videoMediaInfo.SPS);
            Assert.Equal(new byte[] { 0xEE }, session.videoMediaInfo.PPS);
        }

        [Fact]
        public void H265UnitRunningPastThePacketIsRejected()
        {
            // The length field claims 0x0020 = 32 bytes, but only 3 follow. The parser must throw
            // rather than read past the packet.
            var packet = Rtp(0x60, 0x01, 0x00, 0x20, 0x40, 0x01, 0xAA);

            Assert.ThrowsAny<Exception>(() => new RTPH265Header().Load(packet, Session()));
        }

        [Fact]
        public void JpegMainHeaderGivesTheFirstPacketOfAnIFrame()
        {
            var packet = Rtp(0x00, 0x00, 0x00, 0x00, 0x01, 0x32, 0x50, 0x3C, 0xFF, 0xD8);
            var parser = new RTPMjpegHeader();

            parser.Load(packet);

            Assert.Equal(RtpHeaderSize + 8, packet.MediaOffset);
            Assert.True(parser.isFirstPacket);
            Assert.Equal(1, parser.jpegHeader.type);
            Assert.Equal(50, parser.jpegHeader.Q);
            Assert.Equal(80, parser.jpegHeader.Width);
            Assert.Equal(60, parser.jpegHeader.Height);
            Assert.Equal(FrameType.I, packet.Payload.FrameType);
            Assert.True(packet.Payload.IsFirstInFrame);
        }

        [Fact]
        public void JpegRestartMarkerHeaderFollowsTheMainHeader()
        {
            // Type 0x41 = 65 adds a four-byte restart marker header after the main one. It holds
            // interval 0x0010 = 16, then 0xFFFF split into the F and L bits (1, 1) and a 14-bit
            // count of 0x3FFF. MediaOffset reaches 12 + 8 + 4.
            var packet = Rtp(0x00, 0x00, 0x00, 0x00, 0x41, 0x32, 0x50, 0x3C, 0x00, 0x10, 0xFF, 0xFF, 0xFF, 0xD8);
            var parser = new RTPMjpegHeader();

            parser.Load(packet);

            Assert.Equal(RtpHeaderSize + 12, packet.MediaOffset);
            Assert.Equal(16, parser.restartHeadr.restartInterval);
            Assert.Equal(1, parser.restartHeadr.F);
            Assert.Equal(1, parser.restartHeadr.L);
            Assert.Equal(0x3FFF, parser.restartHeadr.restartCount);
        }

        [Fact]
        public void JpegQuantizationTableIsSkippedOnlyOnTheFirstPacket()
        {
            // A quantization table header: four bytes with length 0x0080 = 128, followed by 128
            // table bytes, 132 in all.
            var table = new byte[] { 0x00, 0x00, 0x00, 0x80 }.Concat(Enumerable.Repeat((byte)0x10, 128));
            // Q 0xFF = 255 on the first packet announces the table, so MediaOffset skips 8 + 132
            // bytes.
            var first = Rtp(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x01, 0xFF, 0x50, 0x3C }.Concat(table).Concat(new byte[] { 0xFF, 0xD8 }).ToArray());
            // The later packet keeps Q 255 but has fragment offset 0x0003E8 = 1000. So no table
            // header is read, and only the main header is skipped.
            var later = Rtp(0x00, 0x00, 0x03, 0xE8, 0x01, 0xFF, 0x50, 0x3C, 0x12, 0x34);
            var parser = new RTPMjpegHeader();

            parser.Load(first);
            Assert.Equal(132, parser.QtableHeader.headerSize);
            Assert.Equal(RtpHeaderSize + 8 + 132, first.MediaOffset);

            parser.Load(later);
            Assert.False(parser.isFirstPacket);
            Assert.Equal(1000, parser.jpegHeader.fragmentOffset);
            Assert.Equal(0, parser.QtableHeader.headerSize);
            Assert.Equal(RtpHeaderSize + 8, later.MediaOffset);
            Assert.False(later.Payload.IsFirstInFrame);
        }

        [Fact]
        public void JpegPacketShorterThanTheMainHeaderIsRejected()
        {
            // Five bytes are fewer than the eight-byte main header.
            var packet = Rtp(0x00, 0x00, 0x00, 0x00, 0x01);

            Assert.ThrowsAny<Exception>(() => new RTPMjpegHeader().Load(packet));
        }

        [Fact]
        public void OrderQueueKeepsOnePacketPerSequenceAndReleasesOnDrop()
        {
            var pool = new Pool<Packet>(() => new Packet(1500), 4, "RtpParserTests");
            var five = pool.Allocate();
            var seven = pool.Allocate();
            var otherFive = pool.Allocate();
            five.Sequence = 5;
            seven.Sequence = 7;
            otherFive.Sequence = 5;
            // The nonzero size on five lets the test see that Drop resets the packet it releases.
            five.BufferSize = 100;

            using (var queue = new PacketOrderQueue())
            {
                // Drop on an empty queue reports false.
                Assert.False(queue.Drop());
                Assert.True(queue.TryAdd(seven));
                Assert.True(queue.TryAdd(five));
                // A second packet with sequence 5 is refused; the queue keeps the one already
                // there.
                Assert.False(queue.TryAdd(otherFive));
                Assert.Equal(2, queue.Count);

                Packet got;
                // Lookup is by exact sequence, and 6 was never added.
                Assert.False(queue.TryGet(6, out got));
                Assert.True(queue.TryGet(7, out got));
                Assert.Same(seven, got);
                Assert.Equal(1, queue.Count);
                // TryGet removes the packet, so asking again fails.
                Assert.False(queue.TryGet(7, out got));

                // Drop releases the remaining packet, five, and its reference count and size fall
                // to 0. Seven, already taken out, keeps its count of 1.
                Assert.True(queue.Drop());
                Assert.Equal(0, queue.Count);
                Assert.Equal(0, five.RefCount);
                Assert.Equal(0, five.BufferSize);
                Assert.Equal(1, seven.RefCount);
            }
        }
    }
}
