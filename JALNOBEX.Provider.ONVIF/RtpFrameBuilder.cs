using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    /// <summary>
    /// Rebuilds RTP packets into frames for one media stream and raises onFrame for each one; every
    /// public entry takes the same lock, so packets and Dispose never interleave.
    /// </summary>
    public class RtpFrameBuilder : IDisposable
    {
        RTPStandardHeader rtp = new RTPStandardHeader();
        private IEncodingHelper encodingHelper;
        ControlSessionMediaInfo controlSessionMediaInfo;
        public readonly IFrameFactory factory;
        ControlSessionInfo sessinfo;

        uint lastFrameTimeStamp;
        uint dbglastTimeStampSequence;
        uint lastPacketTimeStamp;

        FrameTimeAdjustment timeAdj = new FrameTimeAdjustment();

        private JALNOBEX.NVR.Frame frame;
        private string sourceName;
        private MediaType mediaType;

        /// <summary>
        /// ONVIF Frame don't have Frame info 
        /// with these flags we can check that built (merged) real frames arrive
        /// packet as we treat like frames
        /// when Frame can come from RTP packets (RTP marker information) Or when it is in info header Like jpeg
        /// not all Frames have info header sometimes we don't know it is in what packet it arrive
        /// </summary>
        bool noFrames;
        /// <summary>
        /// Kept in ticks per millisecond once Initialize has run, so a timestamp difference divided
        /// by it gives milliseconds.
        /// </summary>
        long sampleRate;

        public event OnFrame onFrame;
        AutoSequence frameSequence = new AutoSequence();
        private bool isFirstFrame = true;
        /// <summary>
        /// Setting the logger also replaces the three repeat-suppressing loggers, so per-packet
        /// warnings go to the new target without flooding it.
        /// </summary>
        public ILogger log
        {
            private get
            {
                return _log;
            }
            set
            {
                _log = value;
                logSSRC = new SuppressRepeatLogger(value);
                logPacket = new SuppressRepeatLogger(value);
                logFrame = new SuppressRepeatLogger(value);

            }
        }

        private ILogger _log = new NullLog();

        private ILogger logSSRC = new NullLog();
        private ILogger logPacket = new NullLog();
        private ILogger logFrame = new NullLog();

        public DateTime LastPacketRcvTime { get; private set; } = DateTime.MinValue;
        /// <summary>
        /// frame time is defined time when the first packet arrive
        /// this time stamp is used to detect the start of a frame
        /// </summary>
        public uint? LastPacketTimeStamp { get; private set; }

        private object locker = new object();
        private int disposed = 0;

        ContiguesMarker contiguesMarker = new ContiguesMarker();

        /// <summary>
        /// Initialize must run before any packet arrives, since the encoding helper, media info and
        /// sample rate are only set there.
        /// </summary>
        public RtpFrameBuilder(IFrameFactory factory, MediaType mediaType, string sourceName, ILogger log)
        {
            this.log = log;
            this.sourceName = sourceName;
            this.mediaType = mediaType;
            this.factory = factory;

            log.Write(LogLevel.DEBG, "RtpFrameBuilder: new {0}", sourceName);
            frameSequence.Reset();
        }

        /// <summary>
        /// Agment data and frame structure with SDP decription
        /// This creates required structrue for receiving RTP packet to frames
        /// </summary>
        /// <param name="sessionInfo">sdp description of the stream</param>
        public void Initialize(ControlSessionInfo sessionInfo)
        {
            // Kept by reference, so an SSRC learned from the first packet is written back into the
            // shared session info.
            this.sessinfo = sessionInfo;

            if (mediaType == MediaType.VIDEO)
            {
                controlSessionMediaInfo = sessionInfo.videoMediaInfo;

                switch (controlSessionMediaInfo.encoding)
                {
                    case (int)VideoEncodingType.H264:
                        encodingHelper = new H264EncodingHelper { log = this.log };
                        break;

                    case (int)VideoEncodingType.H265:
                        encodingHelper = new H265EncodingHelper { log = this.log };
                        break;

                    case (int)VideoEncodingType.JPEG:
                        encodingHelper = new MJPEGEncodingHelper { log = this.log };
                        break;

                    case (int)VideoEncodingType.MPEG4:
                        encodingHelper = new MPEG4EncodingHelper(factory) { log = this.log };
                        break;

                    default:
                        throw new Exception("rtpFrameBuilder : Video Encoding is not supported " + sourceName);
                }
            }

            else if ((mediaType == MediaType.AUDIO || mediaType == MediaType.AUDIO_BACK))
            {
                // The back channel uses its own media description, separate from the incoming
                // audio one.
                controlSessionMediaInfo = (mediaType == MediaType.AUDIO) ? sessionInfo.audioMediaInfo : sessionInfo.audioBackMediaInfo;
                switch ((AudioEncodingType)controlSessionMediaInfo.encoding)
                {
                    case AudioEncodingType.PCMA:
                    case AudioEncodingType.PCMU:
                    case AudioEncodingType.PCM:
                        // These raw audio encodings have no frame boundaries inside the payload,
                        // so every accepted packet closes and dispatches a frame.
                        noFrames = true;
                        encodingHelper = new RAWEncodingHelper();
                        break;

                    case AudioEncodingType.AAC:
                        encodingHelper = new AACEncodingHelper();
                        break;

                    default:
                        throw new Exception("rtpFrameBuilder : Audio Encoding is not supported " + sourceName);
                }
            }
            else
            {
                throw new Exception("rtpFrameBuilder : Initialize -  Encoding is not supported " + sourceName);
            }
            // A clock rate given in Hz is turned into ticks per millisecond: 90000 becomes 90 and
            // 8000 becomes 8. A rate of 1000 or less is kept as given.
            sampleRate = (long)controlSessionMediaInfo.sampleRate;
            if (sampleRate > 1000)
            {
                sampleRate /= 1000;
            }
            // Video RTP normally runs a 90 kHz clock; any other rate is only logged, and frame
            // timing still uses it.
            if (mediaType == MediaType.VIDEO && sampleRate != 90)
            {
                log.Write(LogLevel.WARN, "{0} video with abnormal sampleRate {1}", sourceName, controlSessionMediaInfo.sampleRate);
            }
        }

        /// <summary>
        /// Returns false when the factory pool yields no packet, so the caller can skip receiving
        /// instead of using null.
        /// </summary>
        public bool TryAllocatPacket(out JALNOBEX.NVR.Packet packet)
        {
            packet = factory.Packets.Allocate();
            return packet != null;
        }

        /// <summary>
        /// handle only packets with SSRC that matched the session 
        /// packet Merge Flow and is defining by 2 levels of flags:
        /// One is when the closed frame is valid.
        /// It is determined by the RTP marker flag (In those frames that have Marker flag) 
        /// and noFrames is used to tag those cases (g711)
        /// the other flags is using each frame info flags (start of frame or merge of multiple rtp packets in one frame
        /// </summary>
        /// <param name="packetMgr"></param>
        /// <param name="packet"></param>
        /// <returns></returns>
        public bool AppendPacketToFrame(PacketMgr packetMgr, JALNOBEX.NVR.Packet packet)
        {
            bool retainPacket = false;

            lock (locker)
            {
                try
                {
                    if (disposed == 1)
                    {
                        return false;
                    }

                    // A zero-length buffer signals that the transport has closed, so the stream is
                    // reported as aborted.
                    if (packet.BufferSize == 0)
                    {
                        logPacket.Write(LogLevel.WARN, "{0} an Empty packet was sent Abort Stream" , sourceName);
                        return false;
                    }
                    LastPacketRcvTime = packet.rcvTime;
                    rtp.Load(packet.Buffer, packet);


                    // A new timestamp arriving in sequence means the previous frame is complete
                    // even though no marker was seen, so it is flushed here. An empty frame is
                    // released instead of being dispatched.
                    if ((LastPacketTimeStamp != null) && (packet.Rtp.TimeStamp != LastPacketTimeStamp))
                    {
                        if (frame != null && (packetMgr == null || packet.Rtp.SequenceNumber == packetMgr.ExpectedSeq))
                        {
                            if (!frame.IsEmpty)
                            {
                                DispatchFrame();
                            }
                            else
                            {
                                frame.Release();
                                frame = default(JALNOBEX.NVR.Frame);
                            }
                        }
                    }
                    LastPacketTimeStamp = packet.Rtp.TimeStamp;

                    // An SSRC of zero means RTSP gave none, so the first packet's SSRC is adopted,
                    // and a later different SSRC then aborts the stream. An SSRC given by the
                    // session only causes other SSRCs to be logged and ignored.
                    if (sessinfo.ssrc == 0)
                    {
                        sessionSSRCFound = false;
                        sessinfo.ssrc = packet.Rtp.SSRC;
                    }

                    if (sessinfo.ssrc != packet.Rtp.SSRC)
                    {
                        if (!sessionSSRCFound)
                        { 
                            logSSRC.Warn(string.Format("AddPacket: {0} no (RTSP) session SSRC {1}. found more then one SSRC, Abort Stream", sourceName, packet.Rtp.SSRC));
                            // Short pause before returning the abort, so a stream that keeps
                            // failing does not spin in a tight loop.
                            Task.Delay(10).Wait();
                            return false;
                        }
    
                        logSSRC.Write(LogLevel.INFO, "AddPacket: more then one SSRC {0} for {1}", packet.Rtp.SSRC, sourceName);
                    }
                    else
                    {
                        if (frame == null)
                        {
                            frame = factory.CreateFrame();
                        }

                        // The reorder queue orders packets by this field, so it must be copied
                        // from the RTP header before CheckAndQueue is called.
                        packet.Sequence = packet.Rtp.SequenceNumber;

                        encodingHelper.Load(packet, sessinfo);

                        if (packetMgr != null)
                        {
                            switch (packetMgr.CheckAndQueue(packet))
                            {
                                case PacketMgr.UpdateErr.ACCEPT:
                                    break;

                                case PacketMgr.UpdateErr.REFRESH:
                                    logPacket.Warn($" -- Packet [{packet.Sequence}] queue was droped - Refresh - Expected [{packetMgr.ExpectedSeq}], for {sourceName}");
                                    frame?.Reset();
                                    break;

                                case PacketMgr.UpdateErr.QUEUE:

                                    // doesn't release packet - since we need the packet in the queue
                                    log.Warn($" -- Packet [{packet.Sequence}] was queued - Expected [{packetMgr.ExpectedSeq}], for {sourceName}");
                                    // The queue now owns the packet, so the finally block must not
                                    // release it.
                                    retainPacket = true;
                                    return true;

                                case PacketMgr.UpdateErr.DROP:
                                    logPacket.Alert($"Packet [{packet.Sequence}]  queue was dropped - Expected [{packetMgr.ExpectedSeq}], for {sourceName}");
                                    frame?.Reset();
                                    return true;

                                case PacketMgr.UpdateErr.DUPLICATE:
                                    logPacket.Warn($"Packet [{packet.Sequence}] was retransmit - Expected [{packetMgr.ExpectedSeq}], for {sourceName}");
                                    return true;

                                case PacketMgr.UpdateErr.REJECT:
                                    frame?.Reset();
                                    if (!packetMgr.InDrop)
                                    {
                                        logPacket.Warn($"Packet [{packet.Sequence}] was rejected - Expected [{packetMgr.ExpectedSeq}], for {sourceName}");
                                    }
                                    return true;
                            }
                        }

                        //if the packet doesn't conatains both info and frame it should not be processed
                        //  probably need to be discarded but it's not this code decission

                        if (!packet.Payload.ContainsHeader && !packet.Payload.ContainsFrame  && !packet.Payload.ContainsData)
                        {
                            if (packet.Payload.IsInvalid)
                            {
                                logPacket.Write(LogLevel.DEBG, " ---- >>> {1} Invalid Packet {0}", packet.Rtp.SequenceNumber,sourceName);
                            }
                            return true;
                        }

                        //if this packet in new frame and there are frames for the previous packets drop it - new frame
                        //if this packet not in new frame and there are not previous frames to this packet start a new frame drop it
                        if (packet.Payload.IsFirstInFrame != frame.IsEmpty)
                        {
                            if (packet.Rtp.TimeStamp != lastPacketTimeStamp)
                            {
                                if (packet.Payload.IsFirstInFrame)
                                {
                                    logPacket.Warn(string.Format("AddPacket: source {0} found first packet but frame is not empty {1}", sourceName, packet.Rtp.SequenceNumber));
                                }
                                else
                                {
                                    logPacket.Warn(string.Format("AddPacket: source {0} expecting first packet, but no first packet found (frame is empty) {1}", sourceName, packet.Rtp.SequenceNumber));
                                    packet.Payload.SetAsFirstInFrame();
                                }
                                frame.Reset();
                            }
                        }

                        lastPacketTimeStamp = packet.Rtp.TimeStamp;

                        if (packet.Payload.ContainsData)
                        {
                            // The helper's return value decides ownership: true means the frame
                            // now holds the packet and it must not be released.
                            retainPacket = encodingHelper.AppendDataToFrame(packet, ref frame);
                        }

                        if (!packet.Payload.ContainsFrame)
                        {
                            //frame with no frame info (only data)
                            //possible merged - ignore in the meaning of staring new frame
                            return true;
                        }

                        // A helper that accepted the packet now holds it, so it must not be
                        // released in the finally block.
                        if (!encodingHelper.AppendPacketToFrame(packet, ref frame, packet.Payload.IsFirstInFrame, ref sessinfo))
                        {
                            logPacket.Write(LogLevel.WARN, " ---- >>> {1} AppendPacketToFrame falid {0}", packet.Rtp.SequenceNumber, sourceName);
                            return true;
                        }
                        retainPacket = true;

                        //touch the time stamp on the first packet and use "time stamp" difference to track frame time moment
                        if (packet.Payload.IsFirstInFrame)
                        {
                            // Milliseconds since the previous frame start. Unsigned subtraction
                            // handles timestamp wrap-around: for example, at 90 ticks/ms,
                            // 4294967000 to 2000 gives 2296 ticks, or 25 ms.
                            UInt32 delta = (UInt32)(((long)(packet.Rtp.TimeStamp - lastFrameTimeStamp)) / sampleRate);
                            // Gaps above 10 seconds are only logged, not rejected.
                            if (!isFirstFrame && delta > 10000) {
                                log.Write(LogLevel.WARN, $" source {sourceName} - Frame RTP paket {packet.Sequence} time stamp {packet.Rtp.TimeStamp} >> {dbglastTimeStampSequence} {lastFrameTimeStamp} is too big - delta={delta} ");
                            }

                            // The first frame is timed from its receive time. Later frames advance
                            // by the RTP delta so that network jitter does not skew them.
                            frame.Time = isFirstFrame ? timeAdj.Compute(packet.rcvTime) : timeAdj.Compute(packet.rcvTime, delta);
                            if (frame.Time.Kind != DateTimeKind.Utc || frame.Time.Year == 1)
                            {
                                if (disposed == 0)
                                {
                                    log.Error(string.Format("RTPFrameBuilder - AppendPacketToFrame, Error time:{0:d/M/yyyy HH:mm:ss.fff}", frame.Time));
                                }
                            }

                            isFirstFrame = false;
                            lastFrameTimeStamp = packet.Rtp.TimeStamp;
                            dbglastTimeStampSequence = packet.Rtp.SequenceNumber;
                        }

                        //g711 Marker is set - no frame is defined afterward
                        //In case of Video Marker is set - delay frame pub to next slice (till Marker
                        if (packet.Rtp.Marker || noFrames)
                        {
                            // A frame that never saw a first packet has no time, so it is dropped
                            // rather than dispatched with MinValue.
                            if (frame.Time == DateTime.MinValue)
                            {
                                logFrame.Warn(string.Format("AddPacket: Frame has no first packet {0}, Ignore Frame {1} ", frame.packets.Count, packet.Sequence));
                                return true;
                            }


                            DispatchFrame();

                        }
                    }
                }
                finally
                {
                    if(retainPacket == false)
                    {
                        packet.Release();
                    }
                    
                }
            }

            return true;
        }

        /// <summary>
        /// used to invoke new frame and dispose reset structure for the next frame
        /// </summary>
        private void DispatchFrame()
        {
            // Clearing the timestamp stops the next packet from flushing the frame a second time
            // through the timestamp-change check.
            LastPacketTimeStamp = null;

            frame.FrameSequence = frameSequence.Inc();

            frame.ContiguesTime = contiguesMarker.SetOnce(frame.Time);

            frame.EncodingType = controlSessionMediaInfo.encoding;

            if (onFrame == null)
            {
                log.Warn("AddPacket: No target pubsub");
            }

            try
            {
                onFrame?.Invoke(frame);
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.ERR, "AddPacket: Frame PUB/SUB failed {0} for {1}", ex, sourceName);
                throw;
            }
            finally
            {
                frame.Release();
                frame = default(JALNOBEX.NVR.Frame);
            }

        }

        /// <summary>
        /// Can be called more than once. Once this returns, AppendPacketToFrame returns false for
        /// every packet.
        /// </summary>
        public void Dispose()
        {
            lock (locker)
            {
                if (disposed == 1)
                {
                    return;
                }
                disposed = 1;

                //if there's an open frame collection we might have leak nafter this point
                frame?.Release();
                frame = default(JALNOBEX.NVR.Frame);
            }
        }

        bool sessionSSRCFound = true;
    }
}
