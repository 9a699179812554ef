/*
 * Runs the recording of one track. The constructor loads the track's settings from the database,
 * prefers track details already stored on the volumes, sizes the frame queues from the recording
 * mode, and wires a media listener through a chain of frame filters into a continuous recording
 * strategy. Start begins the stream after construction, and Dispose stops it, unhooks the strategy
 * events and disposes the strategy and filters. Stream descriptions are parsed as SDP to fill or
 * check the codec, clock rate and bit rate, and aborts and contradicting details are reported to
 * the owner through events.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.Common.Types;
using JALNOBEX.Configurations;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.Recording.Common;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.Volumes;
using JALNOBEX.NVR.Types.Statistics;

namespace JALNOBEX.Recording.Manager
{
    /// <summary>
    /// RecordingTask represent a recording operation
    /// </summary>
    public class RecordingTask : IDisposable
    {
        #region Members
        #region Helper Classes

        /// <summary>
        /// Settings for one track gathered by BuildTrackData; the private properties below read
        /// from it and SettingsCompareEquale compares against it.
        /// </summary>
        private class TrackData
        {
            public MediaType mediaType;
            public TrackInfo trackInfo;
            public Guid profileId;
            public Guid deviceId;
            public Guid providerId;
            public string deviceHost;
            public RecordingMode mode;
            public TimeSpan preAlarm;
            public TimeSpan postAlarm;
            public TimeSpan maxRetention;
            public Guid? boostProfileId;
            public int? onlyKeyFrame;
            public bool useFifo;
        }

        #endregion Helper Classes

        /// <summary>
        /// Set by Dispose and by the first handled abort; once set, OnRecordingAbort no longer
        /// raises onAbort. Volatile so a write on one thread is seen by readers on others.
        /// </summary>
        private volatile bool streamAborted;
        private readonly ILogger log;
        private VolumeManager volumeManager;
        private MediaListener mediaListener { get; set; }  
        private BaseRecordingStrategy recordingStrategy{ get; set; }
        private TrackData trackData { get; set; }
        /// <summary>
        /// These read straight from trackData, so they only work once the constructor has assigned
        /// it.
        /// </summary>
        private RecordingMode recordingMode { get => trackData.mode; }
        private TimeSpan PreAlarm { get => trackData.preAlarm; }
        private TimeSpan PostAlarm { get => trackData.postAlarm; }
        private Guid? BoostProfileId { get => trackData.boostProfileId; }
        private int? OnlyKeyFrame { get => trackData.onlyKeyFrame; }

        /// <summary>
        /// Head of the frame filter chain; the listener's onFrame feeds its Process, and frames
        /// pass down the chain to the strategy's OnFrame.
        /// </summary>
        private JALNOBEX.Common.Collections.Chain<NVR.Frame> firstFrameFilter;
        /// <summary>
        /// Same object as the head filter, kept under its event interface so NotifyEvent can signal
        /// event start and end.
        /// </summary>
        private readonly IRecordingEventRecipient recordingEventRecipient;

        /// <summary>
        /// Raised with the recording id when the strategy aborts, unless the task has already
        /// aborted or is being disposed.
        /// </summary>
        public event Action<Guid> onAbort = null;
        /// <summary>
        /// Raised with recording id and track id when a description contradicts track details read
        /// from file, after the listener has been disposed.
        /// </summary>
        public event Action<Guid, Int64> onUpdateTrack = null;

        /// <summary>
        /// Serializes OnStreamDescribe so two descriptions can't compare, update and write the
        /// track details at the same time.
        /// </summary>
        private object describeLoker;

        #endregion Members
        #region Properties
        /// <summary>
        /// Both times fall back to DateTime.MinValue while no strategy has been built.
        /// </summary>
        public DateTime StartTime => (recordingStrategy != null ? recordingStrategy.startTime : DateTime.MinValue);
        public DateTime EndTime => (recordingStrategy != null ? recordingStrategy.endTime : DateTime.MinValue);
        /// <summary>
        /// These read trackInfo, which may be the copy loaded from file rather than the one built
        /// from the database.
        /// </summary>
        public long TrackId => trackData.trackInfo.TrackId;
        public Guid RecordingId => trackData.trackInfo.RecordingId;
        public string RecordingUuid => trackData.trackInfo.RecordingId.ToString();
        public string SourceUuid => trackData.trackInfo.SourceUuid;
        public Guid ProfileId => trackData.profileId;
        public Guid DeviceId => trackData.deviceId;
        public string DeviceHost => trackData.deviceHost;
        public MediaType MediaType => trackData.mediaType;
        #endregion Properties

        /// <summary>
        /// Constructor
        /// </summary>
        public RecordingTask(Guid recordingId, JALNOBEX.NVR.Types.Recording rec, bool eventState, VolumeManager volumeManager,
                             RecordingNotificationPublisher notificationPublisher, NVRPerfCounters perfCounterNvr)
        {
            describeLoker = new object();

            this.log = TenantLocator.ResolveLog("NVR.Services.Recording");
            log.Write(LogLevel.Verbose, $">>>>> RecordingTask: - Start recording - Id: {recordingId}");

            this.volumeManager = volumeManager;

            // Initiate variables 
            trackData = BuildTrackData(recordingId, rec);

            bool isNewTrack = true;
            // Details stored on the volumes for this track take precedence; when found, the
            // strategy is told the track is not new, and later descriptions are checked against
            // them instead of being written straight away.
            var oldTrack = TrackInfo.ReadTrackInfoFromFile(log, volumeManager, trackData.trackInfo);
            if (oldTrack != null)
            {
                trackData.trackInfo = oldTrack;
                isNewTrack = false;
            }

            // Register the track
            volumeManager.Register(trackData.trackInfo.TrackId);

            PerfCountersRecording perfCountersRecording =  TenantLocator.Resolve<PerfCountersRecording>();
            var instanceName = $"{trackData?.deviceHost}_{trackData?.mediaType}_{recordingId}";
            RecordingPerfCounters recordingPerfCounters = new RecordingPerfCounters
            {
                fileUsagePerfCounter = new PerfCounterInstance(perfCountersRecording, "FileUsage", instanceName, true),
                framesInFilePerfCounter = new PerfCounterInstance(perfCountersRecording, "FileFrames", instanceName, true),
                framesQueuePerfCounter = new PerfCounterInstance(perfCountersRecording, "FrameQueue", instanceName, true)
            };

            // Determine queue size according to recording mode
            var frameRate = 20;
            int framesBuffSize = 0;
            int preAlarmQueueSize = 0;
            int reserveQueueSize = 0;
            int successorQueueSize = 0; 

            // The second argument of each Configuration.Get call is the fallback value, here 100
            // buffered frames and 5 key frames.
            int preAlarmFramesSize =  Configuration.Get<int>(ConfigurationPaths.RecordingBuffer, 100);
            int keyFramesQueueSize =  Configuration.Get<int>(ConfigurationPaths.KeyFramesQueue, 5);
            
            if(recordingMode == RecordingMode.PreAlarmSaving)
            {
                // Uses the whole duration of the TimeSpan in seconds, so a 1 min 5 s pre-alarm
                // counts as 65 s here.
                int preAlarmDurationFramesSize = Math.Min(((int)rec.PreAlarm.TotalSeconds + 3) * frameRate, Configuration.Get<int>(ConfigurationPaths.PreAlarmQueue, 900));

                // Example with values 100, 5 and 900 and a 10 s pre-alarm: duration frames =
                // min((10+3)*20, 900) = 260, pre-alarm queue = 100+260 = 360, reserve = 365,
                // successor = 260, total buffer = 625. The frame rate is a fixed 20 per second.
                preAlarmQueueSize =  preAlarmFramesSize + preAlarmDurationFramesSize;
                reserveQueueSize = preAlarmQueueSize +  keyFramesQueueSize;
                successorQueueSize = preAlarmDurationFramesSize;

                framesBuffSize = reserveQueueSize + successorQueueSize;
            }
            else
            {
                preAlarmQueueSize = preAlarmFramesSize;
                reserveQueueSize = preAlarmQueueSize + keyFramesQueueSize;

                // Only the Seconds component of PostAlarm is used here, so a 5 s post-alarm gives
                // (5+1)*20 = 120 frames plus a reserve of 100+5 = 105, 225 in all;
                // successorQueueSize stays 0 in these modes.
                framesBuffSize = ((rec.PostAlarm.Seconds + 1) * frameRate) + reserveQueueSize;
            }

            try
            {
                // Initiate the media receiver
                BaseGateway gateway = GetGatewayManager();
                // The listener gets the buffer size computed above and the track's encoding; a
                // failure is logged and rethrown, so no task is created.
                mediaListener = new MediaListener(gateway, notificationPublisher, trackData.profileId, trackData.trackInfo.SourceId, trackData.providerId, MediaType, framesBuffSize, (int)trackData.trackInfo.MediaEncoding);

            }
            catch (Exception e)
            {
                log.Write(LogLevel.Error, $"{nameof(RecordingTask)}: Initiate reciever recordingId {recordingId} failed [{e.Message}]");
                throw;
            }

            try
            {
                log.Write(LogLevel.Verbose, $"{nameof(RecordingTask)}: Start Recording Id {recordingId} ");

                IFileAllocator fileAllocator = null; 

                // Initiate file builder
                switch (MediaType)
                {
                    // Video and, through the default case, metadata and any other type get a video
                    // file allocator; both audio directions get an audio one.
                    case MediaType.InVideo:
                        fileAllocator = new VideoFileAllocator(volumeManager, trackData.trackInfo, perfCounterNvr);
                        break;
                    case MediaType.InAudio:
                    case MediaType.OutAudio:
                        fileAllocator = new AudioFileAllocator(volumeManager, trackData.trackInfo, perfCounterNvr);
                        break;
                    case MediaType.Metadata:
                    default:
                        fileAllocator = new VideoFileAllocator(volumeManager, trackData.trackInfo, perfCounterNvr);
                        break;
                }

                BitRateAgrigator brAgrigator = StatisticsManager.GetRecordingBRSampler(trackData.trackInfo.SourceId, trackData.trackInfo.MediaType);

                // Every recording mode uses the continuous strategy; the modes differ only in the
                // filters placed before it.
                recordingStrategy = new ContinuesRecording(isNewTrack, trackData.trackInfo, fileAllocator, reserveQueueSize, preAlarmQueueSize, recordingPerfCounters, brAgrigator)
                {
                    NotificationPublisher = notificationPublisher,
                    log = log
                };

                // Strategy volume and storage errors disable one or all volumes; Dispose removes
                // these handlers again.
                recordingStrategy.onAbort += OnRecordingAbort;
                recordingStrategy.onVolumeError += volumeManager.DisableVolume;
                recordingStrategy.onStorageError += volumeManager.DisableAllVolumes;

                // The event filter always heads the chain, built from the post-alarm duration and
                // the event state passed in.
                EventListenerFilter eventFilter = new EventListenerFilter(PostAlarm, eventState);
                recordingEventRecipient = eventFilter;

                // activeLastChain tracks the tail so each mode can append its filter, and the
                // termination is set on whatever ends up last.
                JALNOBEX.Common.Collections.Chain<Frame> activeLastChain = firstFrameFilter = eventFilter;

                switch (recordingMode)
                {
                    case RecordingMode.Continues:
                    {
                        break;
                    }

                    case RecordingMode.Event:
                    {
                        ActivityAgrigator aAgrigator = StatisticsManager.GetMotionSampler(trackData.trackInfo.SourceId);
                        // Event mode inserts a pre-alarm filter; successorQueueSize is only set in
                        // PreAlarmSaving, so here its capacity is always 450 frames.
                        activeLastChain = activeLastChain.SetSuccessor(new PreAlarmFilter(PreAlarm, Math.Max(successorQueueSize, 450), recordingStrategy.IntervalController, aAgrigator));
                        break;
                    }

                    case RecordingMode.PreAlarmSaving:
                    {
                        break;
                    }

                    case RecordingMode.EventSaving:
                    {
                        break;
                    }

                    case RecordingMode.Boost:
                    {
                        // Boost mode needs a boost profile and a video track; otherwise this
                        // throws, and the catch below logs and rethrows it.
                        if (BoostProfileId == null || MediaType != MediaType.InVideo)
                        {
                            throw new Exception($"{nameof(RecordingTask)}.ctor - Boost arguments invalid");
                        }

                        activeLastChain = activeLastChain.SetSuccessor(new EventBoostFilter(mediaListener, BoostProfileId.Value, ProfileId));
                        break;
                    }

                    default:
                        throw new Exception("Invalid Recording Mode");
                }

                if (OnlyKeyFrame != null)
                {
                    if (OnlyKeyFrame > 0)
                    {
                        activeLastChain.SetSuccessor(new KeyFrameDilutionFilter((int)OnlyKeyFrame));
                    }
                }

                // The strategy's OnFrame ends the chain, and subscribing the head's Process
                // completes the path listener, filters, strategy.
                activeLastChain.SetTermination(recordingStrategy.OnFrame);
                mediaListener.onFrame += firstFrameFilter.Process;
                mediaListener.onSignalLoss += OnSignalLoss;

                // Descriptions from the listener go to OnStreamDescribe, which may rewrite the
                // stored track details or ask the owner to rebuild.
                mediaListener.onDescription += OnStreamDescribe;
            }
            catch (Exception e)
            {
                log.Write(LogLevel.Error, $"{nameof(RecordingTask)}: Building Recording recording {recordingId} failed [{e.Message}]");
                throw;
            }

        }

        /// <summary>
        /// Call after construction to start the stream that the constructor set up.
        /// </summary>
        public void Start()
        {
            mediaListener.StartStream();
        }

        /// <summary>
        /// Builds track settings from the recording and the database: the recording's active track,
        /// its profile and the profile's device. Throws if rec is null, no active track exists, the
        /// profile is missing, or the profile has no UDP stream URI.
        /// </summary>
        private static TrackData BuildTrackData(Guid recordingId, JALNOBEX.NVR.Types.Recording rec)
        {
            if (rec == null)
            {
                throw new ArgumentNullException(nameof(rec), "RecordingTask - BuildTrackData, Error");
            }

            TrackData data = new TrackData();
            DBDevice dbDevice = new DBDevice();
            DBRecording dbRecording = new DBRecording();
            DBProfile dbProfile = new DBProfile();
            
            // Extract track
            var track = dbRecording.GetTrackByRecording(recordingId)?.FirstOrDefault(t => t.State == JALNOBEX.NVR.Types.OperationState.ACTIVE);
            // Only the first ACTIVE track of the recording is used.
            if (track == null)
            {
                throw new NullReferenceException($"{nameof(RecordingTask)} - BuildTrackData, Error track from DB is not active , recordingId:{recordingId}");
            }

            // Extract profile
            var profile = dbProfile.GetProfile(rec.ProfileId);
            if (profile == null)
            {
                throw new NullReferenceException($"{nameof(RecordingTask)} - BuildTrackData, Error profile from DB is null, profileId:{rec.ProfileId}");
            }

            if (profile.Uris.udpUri == null)
            {
                throw new NullReferenceException($"{nameof(RecordingTask)} - BuildTrackData {recordingId}, Error profile {rec.ProfileId} has no Stream Uri");
            }

            // Extract device
            DeviceInfo device = dbDevice.GetDevice(profile.DeviceId);

            long mediaEncoding = 0;
            uint sampleRate = 0;
            uint bitRate = 0;

            // Only audio and video tracks with an encoder configuration get codec values here;
            // other cases keep encoding, sample rate and bit rate at 0 until a stream description
            // fills them.
            if (track.MediaType == MediaType.InAudio && profile.AudioEncoderConfiguration != null)
            {
                mediaEncoding = (long)profile.AudioEncoderConfiguration.AudioEncoding;
                sampleRate = (uint)profile.AudioEncoderConfiguration.SampleRate;
                bitRate = (uint)profile.AudioEncoderConfiguration.BitRate;
            }
            else if (track.MediaType == MediaType.InVideo && profile.VideoEncoderConfiguration != null)
            {
                mediaEncoding = (int)profile.VideoEncoderConfiguration.VideoEncoding;
                // Video uses a fixed 90000 clock and keeps bit rate at 0.
                sampleRate = 90000;
            }

            // Build track data
            data.mediaType = track.MediaType;
            data.profileId = rec.ProfileId;
            // ProviderId.Value throws InvalidOperationException when the device has no provider
            // id.
            data.providerId = device.ProviderId.Value;
            data.mode = rec.Mode;
            data.preAlarm = rec.PreAlarm;
            data.postAlarm = rec.PostAlarm;
            data.maxRetention = rec.MaxRetention;
            data.boostProfileId = rec.BoostProfileId;
            data.deviceId = profile.DeviceId;
            data.deviceHost = device.Host;
            data.onlyKeyFrame = null;
            data.useFifo = true;
            // GetSourceId throws for metadata tracks or when the profile lacks the matching source
            // or output configuration.
            data.trackInfo = TrackInfo.Create(device, GetSourceId(profile, track.MediaType), recordingId, track.Id, 
                                              track.MediaType, mediaEncoding, sampleRate, bitRate);

            return data;
        }

        /// <summary>
        /// Forwards the start or end of an event to the event filter heading the chain; the null
        /// check skips it when no recipient exists.
        /// </summary>
        public void NotifyEvent(Guid recordingId, bool startRecording)
        {
            if (startRecording)
            {
                recordingEventRecipient?.onStartEvent();
            }
            else
            {
                recordingEventRecipient?.onEndEvent();
            }
        }

        /// <summary>
        /// Case-insensitive match that returns null instead of a failed Match, so callers can chain
        /// ?. on the result.
        /// </summary>
        private static Match ExtractMatch(string data, string regex)
        {
            Match matchRes = Regex.Match(data, regex, RegexOptions.IgnoreCase);
            return matchRes.Success ? matchRes : null;
        }

       /// <summary>
       /// Parses an RTSP SDP description for the codec, clock rate and, for audio, bit rate and
       /// fmtp of this track's media, then stores them in the track details or, if they contradict
       /// details read from file, stops the stream and asks for a rebuild. Other description types
       /// are ignored.
       /// </summary>
       public void OnStreamDescribe(StreamDescribeData describeData)
        {
            String hBitRate = null;
            String hRtpMap = null;
            String hFmtp = null;
            uint? sampleRate = null;
            uint? bitRate = null;
            long? recordType = null;

            if (describeData == null || describeData.DataType != StreamDescribeData.DescribeType.RTSP_SDP)
            {
                return;
            }

            lock (describeLoker)
            {

                // The lookahead splits before each line starting with m=, so every chunk holds one
                // media section with its attributes, plus a leading session chunk.
                var array = Regex.Split(describeData.Data, "(?=^m=)", RegexOptions.Multiline);
                // Only InAudio searches for audio sections; every other media type looks for
                // video.
                String mediaType = trackData?.mediaType == MediaType.InAudio ? "audio" : "video";

                foreach (var media in array)
                {

                    // Captures the media name and the fourth field as payload type, e.g. "m=video
                    // 0 RTP/AVP 96" gives MD "video" and PT "96".
                    var media_m = ExtractMatch(media, "m=\\s*(?<MD>[^/\\s;]+)\\s*(?<x>[^/\\s;]+)\\s*(?<y>[^*\\s]+)\\s*(?<PT>[^/\\s;]+)");
                    var media_MD = media_m?.Groups["MD"];

                    // The first matching section wins; the break at the end of this block ends the
                    // search.
                    if (media_MD != null && media_MD.Value.ToLower().Contains(mediaType))
                    {
                        var media_rtpmap = ExtractMatch(media, "a=rtpmap:\\s*(?<PT>[^/\\s;]+)\\s*(?<DATA>[^\\s]+)");

                        // Without an rtpmap line, static payload types get a synthetic rtpmap: 26
                        // as JPEG/90000 for video, 0 and 8 as PCMU/8000 and PCMA/8000 otherwise.
                        if (media_rtpmap == null)
                        {
                            var media_PT = media_m?.Groups["PT"];
                            if (trackData?.mediaType == MediaType.InVideo)
                            {
                                if (media_PT?.Value == "26")  // MJPEG
                                {
                                    media_rtpmap = ExtractMatch("a=rtpmap: 0 JPEG/90000","a=rtpmap:\\s*(?<PT>[^/\\s;]+)\\s*(?<DATA>[^\\s]+)");
                                }
                            }
                            else
                            {
                                if (media_PT?.Value == "0")     // PCMU
                                {
                                    media_rtpmap = ExtractMatch("a=rtpmap: 0 PCMU/8000","a=rtpmap:\\s*(?<PT>[^/\\s;]+)\\s*(?<DATA>[^\\s]+)");
                                }

                                if (media_PT?.Value == "8")     // PCMA
                                {
                                    media_rtpmap = ExtractMatch("a=rtpmap: 0 PCMA/8000","a=rtpmap:\\s*(?<PT>[^/\\s;]+)\\s*(?<DATA>[^\\s]+)");
                                }
                            }

                        }
                        
                        // hRtpMap keeps the whole encoding part, e.g. "H264/90000" from
                        // "a=rtpmap:96 H264/90000".
                        hRtpMap = media_rtpmap?.Groups["DATA"]?.Value;

                        // Splits the encoding part at the slash into codec and clock, e.g.
                        // "H264/90000" gives CP "H264" and CLK "90000".
                        var data = ExtractMatch(media_rtpmap?.Groups["DATA"]?.Value, "s*(?<CP>[^/\\s;]+)/(?<CLK>[^/\\r\\s;]+)");
                        String discEncoding = data?.Groups["CP"]?.Value.ToUpper();
                        // An encoding part with no slash leaves the codec unmatched and ends the
                        // handling with this exception.
                        if (discEncoding == null)
                        {
                            throw new NullReferenceException("RecordingTask - OnStreamDescribe, Error discEncoding is null");
                        }

                        // Codec names map to encoding codes: for video H264 102, JPEG 100, MPEG4
                        // or MP4 101, H265 103; for other tracks PCMU 0, PCMA 1, G726 2, MPEG4 or
                        // MP4 3. Unlisted codecs leave recordType null.
                        if (trackData.mediaType == MediaType.InVideo)
                        {
                            if (discEncoding.Contains("H264"))
                            {
                                recordType = 102;
                            }
                            else if (discEncoding.Contains("JPEG"))
                            {
                                recordType = 100;
                            }
                            else if (discEncoding.Contains("MPEG4") || discEncoding.Contains("MP4"))
                            {
                                recordType = 101;
                            }

                            // Tested after the else-if chain, so H265 overrides any earlier match.
                            if (discEncoding.Contains("H265"))
                            {
                                recordType = 103;
                            }
                        }
                        else
                        {
                            if (discEncoding.Contains("PCMU"))
                            {
                                recordType = 0;
                            }
                            else if (discEncoding.Contains("PCMA"))
                            {
                                recordType = 1;
                            }
                            else if (discEncoding.Contains("G726"))
                            {
                                recordType = 2;
                            }
                            else if (discEncoding.Contains("MPEG4") || discEncoding.Contains("MP4"))
                            {
                                recordType = 3;
                            }
                        }

                        // The clock becomes the sample rate, e.g. 90000 or 8000; a non-numeric
                        // clock leaves it null.
                        if (uint.TryParse(data?.Groups["CLK"]?.Value, out uint tmp))
                        {
                            sampleRate = tmp;
                        }

                        if (trackData.mediaType == MediaType.InAudio)
                        {
                            // The numeric value after AS: becomes the bit rate, e.g. 64 from
                            // "b=AS:64".
                            if (uint.TryParse(ExtractMatch(media, "AS:s*(?<BR>[^/\\r\\s;]+)")?.Groups["BR"]?.Value, out uint tmp2))
                            {
                                bitRate = tmp2;
                            }

                            // The raw b= text is kept, e.g. "AS:64".
                            hBitRate = ExtractMatch(media, "b=\\s*(?<DATA>[^/\\r\\s;]+)")?.Groups["DATA"]?.Value;
                            // Keeps everything after the fmtp payload type up to the line end.
                            hFmtp = ExtractMatch(media, "a=fmtp:\\s*(?<PT>[^/\\s;]+)\\s*(?<DATA>[^/\\r]+)")?.Groups["DATA"]?.Value;
                        }
                        break;
                    }
                }

                // Nothing is compared or written without track details.
                if (trackData?.trackInfo == null)
                {
                    return;
                }

                // Check for RTPMAP
                if (String.IsNullOrEmpty(hRtpMap))
                {
                    // With no rtpmap found, for instance when no section of this media kind
                    // exists, the description is only logged.
                    log.Write(LogLevel.Warning,
                              $"{nameof(RecordingTask)} video trackInfo  {trackData?.trackInfo?.TrackId} describe Invalid RtpmMap - {describeData.Data}");
                    return;
                }

                // True means the stored details must be written or replaced.
                bool needsWriting = false;

                // Details not loaded from file are always written; loaded ones are acted on only
                // when a compared value differs.
                if (!trackData.trackInfo.fromFile)
                {
                    needsWriting = true;
                }

                // check for video track info compare
                if (trackData.mediaType == MediaType.InVideo)
                {
                    // Video compares rtpmap, encoding and sample rate; other tracks also compare
                    // the b= text, fmtp and, when parsed, the bit rate.
                    needsWriting = needsWriting || (trackData.trackInfo.RtspRTPMAP != hRtpMap ||
                                                    !(trackData.trackInfo.MediaEncoding.Equals(recordType)) ||
                                                    !(trackData.trackInfo.SampleRate.Equals(sampleRate)));
                }
                else // check for audio track info compare
                {
                    needsWriting = needsWriting || (trackData.trackInfo.RtspRTPMAP != hRtpMap ||
                                                    trackData.trackInfo.RtspBR != hBitRate ||
                                                    trackData.trackInfo.RtspFMTP != hFmtp ||
                                                    !trackData.trackInfo.MediaEncoding.Equals(recordType) ||
                                                    !trackData.trackInfo.SampleRate.Equals(sampleRate) ||
                                                    (bitRate.HasValue && !trackData.trackInfo.BitRate.Equals(bitRate)));
                }

                // no new info from stream, noting to do
                if (!needsWriting)
                {
                    return;
                }

                // this track has come from file, because the info has changed THE FILE WAS NOT CORRECT, need to fix and reopen
                //  this track is disabled in this session update describe will return next session
                if (trackData.trackInfo.fromFile)
                {
                    // Details from file that disagree with the stream are not overwritten in this
                    // session: the listener is disposed, and the owner is asked to rebuild only if
                    // the track info file still exists.
                    log.Write(LogLevel.Warning, $"{nameof(RecordingTask)} trackInfo was modified {trackData?.trackInfo?.TrackId} -"
                              + $" rtspRTPMAP : {trackData.trackInfo.RtspRTPMAP},{hRtpMap} "
                              + $" mediaEncoding: {trackData.trackInfo.MediaEncoding},{recordType}  "
                              + $" sampleRate: {trackData.trackInfo.SampleRate},{sampleRate}"
                              + $" describeData:{describeData.Data}");

                    // stop previous live stream
                    mediaListener?.Dispose();
                    mediaListener = null;

                    // test file was correct and this track still exists 
                    if (!TrackInfo.TrackInfoFileExists(log, volumeManager, trackData.trackInfo))
                    {
                        // With the file gone, only a warning is logged, no rebuild is requested
                        // and the listener stays disposed.
                        log.Write(LogLevel.Warning, $"{nameof(RecordingTask)} - OnStreamDescribe, from file compare {trackData.trackInfo.TrackId}, but file was not found !!!!");
                        return;
                    }
     
                    // restart this session (recordingStrategy and trackInfo) with new info from stream.
                    onUpdateTrack?.Invoke(RecordingId, TrackId);
                    return;
                }

                if (String.IsNullOrEmpty(hBitRate) && String.IsNullOrEmpty(hRtpMap) && String.IsNullOrEmpty(hFmtp))
                {
                    log.Write(LogLevel.Warning, $"{nameof(RecordingTask)} - OnStreamDescribe, Invalid describe {describeData.Data}");
                 }

                // Text fields are always replaced; numeric ones only when a value was parsed, so
                // an unknown codec keeps the earlier encoding.
                trackData.trackInfo.RtspBR = hBitRate;
                trackData.trackInfo.RtspRTPMAP = hRtpMap;
                trackData.trackInfo.RtspFMTP = hFmtp;

                if (recordType.HasValue)
                {
                    trackData.trackInfo.MediaEncoding = recordType.Value;
                }

                if (sampleRate.HasValue)
                {
                    trackData.trackInfo.SampleRate = sampleRate.Value;
                }

                if (bitRate.HasValue)
                {
                    trackData.trackInfo.BitRate = bitRate.Value;
                }

              // Writes the updated details through the volume manager, where the constructor's
              // ReadTrackInfoFromFile looks for them.
              TrackInfo.CreateTrackInfoFile(log, volumeManager, trackData.trackInfo);
            }
        }


        public JALNOBEX.NVR.Types.FileDescriptor? GetCurrentRecordingFileDescriptor()
        {
            // Returns null when the strategy has no current file.
            return recordingStrategy.CurrentFile?.Descriptor;
        }

        public IReadableFile GetCurrentRecordingFile()
        {
            // Returns a clone of the current file, or null when there is no strategy or file.
            return recordingStrategy?.CurrentFile?.Clone();
        }

        public System.Collections.Generic.IEnumerable<JALNOBEX.Recording.Common.TimeSegments.TimeSegment> GetCurrentRecordingFileTimeSegments()
        {
            return recordingStrategy?.CurrentFile?.TimeSegments;
        }

        public void UpdateStreamsReceiver()
        {
            mediaListener?.UpdateStreamsReciver();
        }

        /// <summary>
        /// Unregisters the track and disposes the listener, then unhooks and disposes the strategy
        /// and the filter chain; each half logs its own exception, so a failure in the first still
        /// runs the second.
        /// </summary>
        public void Dispose()
        {
            log.Write(LogLevel.Verbose, $">>>>> RecordingTask: - Stop recording - Id: {RecordingId}");

            try
            {
                // Unregister the track
                volumeManager.UnRegister(trackData.trackInfo.TrackId);

                // Setting the flag here keeps aborts raised during shutdown from reaching onAbort.
                streamAborted = true;

                // Stop get the stream
                mediaListener?.Dispose();
            }
            catch(Exception e)
            { 
                log.Write(e, $">>>>> RecordingTask: - despose error - Id: {RecordingId}"); 
            }
            
            try
            {
                if (recordingStrategy != null)
                {
                    // Handlers are removed before disposal so strategy errors during shutdown no
                    // longer disable volumes or raise onAbort.
                    recordingStrategy.onAbort -= OnRecordingAbort;
                    recordingStrategy.onVolumeError -= volumeManager.DisableVolume;
                    recordingStrategy.onStorageError -= volumeManager.DisableAllVolumes;

                    // Stop recording
                    recordingStrategy.Dispose();
                }

                firstFrameFilter?.DisposeAllSuccessors();
            }
            catch (Exception e)
            {
                log.Write(e, $">>>>> RecordingTask: - despose - Id: {RecordingId}"); 
            }
        }

        #region Helper Methods

        /// <summary>
        /// The gateway comes from the tenant service locator, not from the constructor arguments.
        /// </summary>
        private BaseGateway GetGatewayManager()
        {
            return TenantLocator.Resolve<BaseGateway>();
        }

        #endregion Helper Methods

        /// <summary>
        /// True only when profile, pre-alarm, post-alarm, boost profile, mode and maximum retention
        /// all equal the values this task was built with; the key-frame and FIFO fields are not
        /// compared.
        /// </summary>
        public bool SettingsCompareEquale(JALNOBEX.NVR.Types.Recording rec)
        {
            return (rec.ProfileId == trackData.profileId &&
                    rec.PreAlarm == trackData.preAlarm  &&
                    rec.PostAlarm == trackData.postAlarm &&
                    rec.BoostProfileId == trackData.boostProfileId &&
                    rec.Mode == trackData.mode &&
                    rec.MaxRetention == trackData.maxRetention);
        }

        #region Accessories

        /// <summary>
        /// Picks the id for the media type: the video or audio source id, or the output id for
        /// OutAudio. Missing configuration, metadata and any other type throw ArgumentException.
        /// </summary>
        private static Guid GetSourceId(JALNOBEX.NVR.Types.Profile profile, MediaType mediaType)
        {
            switch (mediaType)
            {
                case MediaType.InVideo:
                {
                    if (profile.VideoSourceConfiguration != null)
                    {
                        return profile.VideoSourceConfiguration.SourceId;
                    }
                    else
                    {
                       throw new ArgumentException($"{nameof(RecordingTask)} - GetEncodingType, Error profile.VideoEncoderConfiguration == null");
                    }
                }

                case MediaType.InAudio:
                {
                    if (profile.AudioSourceConfiguration != null)
                    {
                        return profile.AudioSourceConfiguration.SourceId;
                    };
                    throw new ArgumentException(
                        $"{nameof(RecordingTask)} - GetEncodingType, Error profile.AudioEncoderConfiguration == null");

                }
                case MediaType.OutAudio:
                {
                    if (profile.AudioOutputConfiguration != null)
                    {
                        return profile.AudioOutputConfiguration.OutputId;
                    }
                    throw new ArgumentException(
                        $"{nameof(RecordingTask)} - GetEncodingType, Error profile.AudioEncoderConfiguration == null");

                }
                default:
                    throw new ArgumentException($"{nameof(RecordingTask)} - GetSourceUuid, Error Not found");
            }
        }

        /// <summary>
        /// Always logs the abort; onAbort is raised only while the flag is clear, and the flag is
        /// set first so later aborts are only logged.
        /// </summary>
        private void OnRecordingAbort()
        {
            log.Write(LogLevel.Error, "Recording track {0} was aborted", TrackId);
            if (streamAborted == false)
            {
                streamAborted = true;
                onAbort?.Invoke(RecordingId);
            }
        }

        /// <summary>
        /// A signal loss closes the strategy's current recording interval.
        /// </summary>
        private void OnSignalLoss()
        {
            recordingStrategy.SetIntervalCompleted();
        }

        /// <summary>
        /// Passes the completion source straight to the strategy.
        /// </summary>
        public void SetShutdownTaskCompletion(TaskCompletionSource<bool> taskComp)
        {
            recordingStrategy.SetShutdownTaskCompletion(taskComp);
        }

        #endregion Accessories
    }
}
