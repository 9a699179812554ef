/*
 * Defines data types, most marked for JSON conversion through WebApiConverter and for
 * data-contract serialization, and a few that carry behaviour. TrackRecordingInfo keeps its
 * playback URIs as set and, when ShortenedPeriod is true, appends its start and end times to each
 * URI as it is read. StreamDescribeData splits an RTSP SDP description into media sections. For
 * the first section matching the requested media type, it extracts the encoding and clock rate,
 * plus bitrate and format parameters for audio. SystemTimeInfo snapshots the clock and resolves a
 * time-zone id, and ProfileRecordingConfiguration exposes its duration strings as TimeSpan values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using NodaTime.TimeZones;

namespace JALNOBEX.Common.Types
{
    using NodaTime;
    using JALNOBEX.Common.Errors;
    using JALNOBEX.WebApi.Attributes;
    using JALNOBEX.WebApi.Converters;
    using JALNOBEX.Common.Types.Versioning;

    [JsonConverter(typeof(WebApiConverter))]
    public class IrCutFilterAutoAdjustment
    {
        public string BoundaryType { get; set; }

        public float? BoundaryOffset { get; set; }

        /// <summary>
        /// Gets or sets the response time
        /// </summary>
        public TimeSpan ResponseTime { get; set; }
    }

    /// <summary>
    /// A value type, so each copy is independent; default(KeyValue) has all three strings null.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Name = "KeyValue")]
    public struct KeyValue
    {
        [DataMember(Name = "Key")]
        public string Key { get; set; }

        [DataMember(Name = "Value")]
        public string Value { get; set; }

        [DataMember(Name = "Description")]
        public string Description { get; set; }

        /// <summary>
        /// Sets Description to null explicitly so every member of the struct is assigned before the
        /// constructor returns; the three-argument overload chains here and then overwrites it.
        /// </summary>
        public KeyValue(string key, string value)
        {
            Key = key;
            Value = value;
            Description = null;
        }

        public KeyValue(string key, string value, string description)
          : this(key, value)
        {
            Description = description;
        }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/MulticastConfiguration")]
    public class MulticastConfiguration
    {
        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public int? TTL { get; set; }

        [DataMember]
        public bool AutoStart { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class NewDeviceRequest
    {
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public Guid? PossibleId { get; set; }
        [DataMember]
        public EndPoint[] PossibleEndPoints { get; set; }
        [DataMember]
        public string ProviderStrategy { get; set; }
        [RequestIgnoreAttribute]
        [ResponseIgnoreAttribute]
        [DataMember]
        public Boolean AddASProfiles { get; set; }
        [DataMember]
        public string Vendor { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string CreatedData { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/NewGenericDeviceRequest")]
    public class NewGenericDeviceRequest : NewDeviceRequest
    {
        [DataMember]
        public GenericSource[] GenericVideoSources { get; set; }
        [DataMember]
        public GenericSource[] GenericAudioSources { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/GenericSource")]
    public class GenericSource
    {
        [DataMember]
        public string[] StreamsUri { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    public class NoiseReduction
    {
        /// <summary>
        /// Gets or sets the NoiseReduction level
        /// </summary>
        public float Level { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class VideoSourceConfigurationOptions
    {
        [DataMember]
        public IntRectangleRange BoundsRange { get; set; }

        /// <summary>
        /// Not marked DataMember, so data-contract serialization leaves it out while BoundsRange
        /// and Rotate are written.
        /// </summary>
        public string[] VideoSourceTokensAvailable { get; set; }
        [DataMember]
        public RotateOptions Rotate { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RotateOptions
    {
        [DataMember]
        public RotateMode[] Modes { get; set; }
        [DataMember]
        public int[] DegreeList { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/PingResult")]
    public class PingResult
    {
        [HelpInfo("Time in UTC (Coordinated Universal Time).")]
        [DataMember]
        public DateTime ServerTime { get; set; }

        [Version_3]
        [HelpInfo("The time since the server started running.")]
        [DataMember]
        public TimeSpan UpTime { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class ProfileRecordingConfiguration
    {
        [DataMember]
        public string UserIdentifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public Guid ProfileId { get; set; }
        [DataMember]
        public string PreAlarm { get; set; }
        [DataMember]
        public string PostAlarm { get; set; }
        [DataMember]
        public Guid BoostProfileId { get; set; }
        [DataMember]
        public RecordingMode Mode { get; set; }
        [DataMember]
        public string MaxRetention { get; set; }
        [DataMember]
        public int KeyFrameFilter { get; set; }
        [DataMember]
        public int BoostKeyFrameFilter { get; set; }
        [DataMember]
        public bool LinkedToVmdEvent { get; set; }

        /// <summary>
        /// These four flags are not marked DataMember, so data-contract serialization omits them;
        /// nothing in this class reads or sets them.
        /// </summary>
        public bool BoostProfileTokenFieldSpecified { get; set; }
        public bool MaxRetentionFieldSpecified { get; set; }
        public bool KeyFrameFilterFieldSpecified { get; set; }
        public bool BoostKeyFrameFilterFieldSpecified { get; set; }

        /// <summary>
        /// Exposes PreAlarm, an XML Schema duration string, as a TimeSpan: a null string reads as
        /// zero and 'PT30S' reads as 30 seconds. The setter writes the same format back, so a value
        /// set here round-trips. An empty or malformed string makes XmlConvert throw a
        /// FormatException on read.
        /// </summary>
        public TimeSpan PreAlarmTs
        {
            get
            {
                return PreAlarm == null ? TimeSpan.Zero : XmlConvert.ToTimeSpan(PreAlarm);
            }
            set
            {
                PreAlarm = XmlConvert.ToString(value);
            }
        }

        /// <summary>
        /// Same conversion as PreAlarmTs, applied to PostAlarm; for example TimeSpan.FromMinutes(2)
        /// is stored as 'PT2M'.
        /// </summary>
        public TimeSpan PostAlarmTs
        {
            get
            {
                return PostAlarm == null ? TimeSpan.Zero : XmlConvert.ToTimeSpan(PostAlarm);
            }
            set
            {
                PostAlarm = XmlConvert.ToString(value);
            }
        }

        /// <summary>
        /// Same conversion for MaxRetention; one day is stored as 'P1D', and a null string reads
        /// back as TimeSpan.Zero, the same value a stored 'PT0S' gives.
        /// </summary>
        public TimeSpan MaxRetentionTs
        {
            get
            {
                return MaxRetention == null ? TimeSpan.Zero : XmlConvert.ToTimeSpan(MaxRetention);
            }
            set
            {
                MaxRetention = XmlConvert.ToString(value);
            }
        }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingPlaybackSize
    {
        /// <summary>
        /// Gets or sets  the size
        /// </summary>
        [HelpInfo("Recording size (in bytes).")]
        [DataMember]
        public int Size { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingSection
    {
        [DataMember]
        public DateTime EarliestRecording { get; set; }
        [DataMember]
        public DateTime LatestRecording { get; set; }
        [DataMember]
        public RecordingTimeSection[] RecordingTimeSections { get; set; }
        [DataMember]
        public Guid NvrId { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/RecordingStorageData")]
    public class RecordingStorageData
    {
        [DataMember]
        public TimeSpan ExpectedRetention { get; set; }
        [DataMember]
        public RecordingVolumeData[] Volumes { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/RecordingVolumeData")]
    public class RecordingVolumeData
    {
        [DataMember]
        public Guid? VolumeId { get; set; }
        [DataMember]
        public bool Allocated { get; set; }
        [DataMember]
        public RecordingStorageStatus Status { get; set; }
        [DataMember]
        public string Root { get; set; }
        [DataMember]
        public Int64 TotalSize { get; set; }
        [DataMember]
        public Int64 TotalFreeSize { get; set; }
        [DataMember]
        public Int64 AllocatedSize { get; set; }
        [DataMember]
        public Int64 UsedSize { get; set; }
        [DataMember]
        public Int64 Faults { get; set; }
        [DataMember]
        public DriveType Type { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingTimeSection
    {
        [DataMember]
        public DateTime StartTime { get; set; }
        [DataMember]
        public DateTime EndTime { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    public class Rotate
    {
        public RotateMode Mode { get; set; }

        public int Degree { get; set; }
    }

    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/TrackRecordingInfo")]
    [JsonConverter(typeof(WebApiConverter))]
    public class TrackRecordingInfo : IHaveSampleObject, ITimeLinedRecordingPeriod, ICloneable
    {
        #region Members
        /// <summary>
        /// Backing fields hold the URIs exactly as set; the public properties wrap them and may
        /// append the playback period, so code inside the class uses these fields to avoid
        /// appending it twice.
        /// </summary>
        private Uri rtspUri;
        private Uri httpUri;
        private Uri httpsUri;

        [HelpInfo("Uri to RTSP over TCP.")]
        [DataMember]
        public IGCompatibleMediaUri RtspUri
        {
            // Builds a new wrapper on every read, so a change to StartTime, EndTime or
            // ShortenedPeriod shows up in the next value read; the setter stores only the inner
            // Uri of the given wrapper.
            get { return new IGCompatibleMediaUri(AppendEOPDates(rtspUri)); }
            set { rtspUri = value.Uri; }
        }
        [HelpInfo("Uri to RTSP over HTTP.")]
        [DataMember]
        public IGCompatibleMediaUri HttpUri
        {
            get { return new IGCompatibleMediaUri(AppendEOPDates(httpUri)); }
            set { httpUri = value.Uri; }
        }
        [HelpInfo("Uri to RTSP over HTTPS.")]
        [DataMember]
        public IGCompatibleMediaUri HttpsUri
        {
            get { return new IGCompatibleMediaUri(AppendEOPDates(httpsUri)); }
            set { httpsUri = value.Uri; }
        }
        [HelpInfo("Uri to get playback frame over HTTP.")]
        [DataMember]
        public IGCompatibleUri HttpPlaybackFrameUri { get; set; }
        [HelpInfo("Uri to get playback frame over HTTPS.")]
        [DataMember]
        public IGCompatibleUri HttpsPlaybackFrameUri { get; set; }
        [HelpInfo("First playback time.")]
        [DataMember]
        public DateTime StartTime { get; set; }
        [HelpInfo("Last Playback Time (while recording the end time is 9999-12-31T23:59:59.9999999).")]
        [DataMember]
        public DateTime EndTime { get; set; }
        [HelpInfo("NVR RTSP Credentials (username password)")]
        [DataMember]
        public Credentials Credentials { get; set; }
        [HelpInfo("NVR id.")]
        [DataMember]
        public Guid ServerId { get; set; }
        [HelpInfo("Determines whether the recording is on this NVR or on another (remote).")]
        [DataMember]
        public bool IsRemote { get; set; }

        [EnumSpecificValues(typeof(ServerType), JALNOBEX.Common.Types.ServerType.Device, JALNOBEX.Common.Types.ServerType.NVR)]
        [DataMember]
        public ServerType ServerType { get; set; }
        #endregion

        [DataMember]
        [RequestIgnore]
        [ResponseIgnore]
        public string SourceId { get; set; }

        /// <summary>
        /// When true, the URI getters append the start and end times to the path through
        /// AppendEOPDates.
        /// </summary>
        [DataMember]
        [RequestIgnore]
        [ResponseIgnore]
        public bool ShortenedPeriod { get; set; }

        #region Public Functions
        /// <summary>
        /// Returns a fixed example instance; ServerId is a fresh Guid on each call, and because
        /// ShortenedPeriod stays false the sample URIs read back unchanged.
        /// </summary>
        public object GetSampleObject()
        {
            return new TrackRecordingInfo()
            {
                Credentials = new Credentials()
                {
                    Username = "sample string 1",
                    Password = "sample string 2"
                },
                HttpUri = IGCompatibleMediaUri.Parse("http://temp.com"),
                RtspUri = IGCompatibleMediaUri.Parse("rtsp://temp.com"),
                HttpsUri = IGCompatibleMediaUri.Parse("https://temp.com"),
                ServerId = Guid.NewGuid(),
                ServerType = Common.Types.ServerType.NVR,
                HttpPlaybackFrameUri = IGCompatibleUri.Parse("http://temp.com"),
                HttpsPlaybackFrameUri = IGCompatibleUri.Parse("https://temp.com")
            };
        }

        /// <summary>
        /// Copies the backing URI fields rather than the URI properties: the getters hand back
        /// paths with the period already appended, and the copy would append it a second time on
        /// its next read. Credentials and the frame URIs are assigned as they are, not rebuilt.
        /// </summary>
        public object Clone()
        {
            return new TrackRecordingInfo()
            {
                Credentials = this.Credentials,
                StartTime = StartTime,
                EndTime = EndTime,
                httpUri = httpUri,
                httpsUri = httpsUri,
                HttpPlaybackFrameUri = HttpPlaybackFrameUri,
                HttpsPlaybackFrameUri = HttpsPlaybackFrameUri,
                rtspUri = rtspUri,
                IsRemote = IsRemote,
                ServerId = ServerId,
                ServerType = ServerType,
                ShortenedPeriod = ShortenedPeriod,
            };
        }

        /// <summary>
        /// Returns the URI unchanged unless ShortenedPeriod is set. Otherwise it adds two path
        /// segments, start then end, each in the form yyyy-MM-ddTHH-mm-ss-fff, so a path '/track'
        /// becomes '/track/&lt;start&gt;/&lt;end&gt;' with hyphens between the time parts.
        /// UriBuilder keeps the scheme, host and query as they were.
        /// </summary>
        private Uri AppendEOPDates(Uri uri)
        {
            if (ShortenedPeriod == false)
                return uri;

            var builder = new UriBuilder(uri);

            builder.Path += String.Format("/{0:yyyy-MM-ddTHH-mm-ss-fff}/{1:yyyy-MM-ddTHH-mm-ss-fff}", StartTime, EndTime);

            return builder.Uri;
        }
        #endregion
    }

    /// <summary>
    /// Wraps a raw stream description together with its format so ParseData can extract codec
    /// details from it.
    /// </summary>
    public class StreamDescribeData
    {
        public enum DescribeType
        {
            /// <summary>
            /// The only format ParseData parses; any other value yields an empty result.
            /// </summary>
            RTSP_SDP,
        }

        public DescribeType DataType { get; set; }

        public string Data { get; set; }

        public StreamDescribeData(DescribeType dataType, string data)
        {
            Data = data;
            DataType = dataType;
        }

        /// <summary>
        /// Returns null instead of an unsuccessful Match so callers can chain with ?. and test for
        /// null; matching ignores case, so 'M=VIDEO' is found as well.
        /// </summary>
        private static Match ExtractMatch(string data, string regex)
        {
            Match m = Regex.Match(data, regex, RegexOptions.IgnoreCase);

            if (!m.Success)
                return null;

            return m;
        }

        /// <summary>
        /// Extracts codec details for the first SDP media section that matches the requested stream
        /// type; fields it does not find stay as the new DescribeData left them.
        /// </summary>
        public DescribeData ParseData(MediaType streamType)
        {
            var res = new DescribeData();

            // Null data or a non-SDP format returns the empty result without parsing.
            if (Data == null || DataType != DescribeType.RTSP_SDP)
                return res;

            // Multiline makes ^ match at each line start, and the lookahead splits without
            // consuming, so every piece after the session header begins with its own 'm=' line.
            var dataParts = Regex.Split(Data, "(?=^m=)", RegexOptions.Multiline);

            // Only InAudio searches audio sections; every other media type searches video
            // sections.
            var findType = streamType == MediaType.InAudio ? "audio" : "video";

            foreach (var dataPart in dataParts)
            {
                // For 'm=video 0 RTP/AVP 96' this gives MD 'video', x '0', y 'RTP/AVP' and PT
                // '96'; a piece without an m= line yields null and is skipped below.
                var groupM = ExtractMatch(dataPart, @"m=\s*(?<MD>[^/\s;]+)\s*(?<x>[^/\s;]+)\s*(?<y>[^*\s]+)\s*(?<PT>[^/\s;]+)");

                var groupName = groupM?.Groups["MD"];

                if (groupName == null || !groupName.Value.ToLower().Contains(findType))
                {
                    continue;
                }

                // Takes the first rtpmap attribute in the section, whatever payload number it
                // names; for 'a=rtpmap:96 H264/90000' DATA is 'H264/90000'.
                var rtpmap = ExtractMatch(dataPart, @"a=rtpmap:\s*(?<PT>[^/\s;]+)\s*(?<DATA>[^\s]+)");

                // A section with no rtpmap line gets a synthesized one only when its m= line names
                // a static payload type, 26 for video or 0 and 8 for audio; any other payload
                // number leaves rtpmap null.
                if (rtpmap == null)
                {
                    var groupPT = groupM?.Groups["PT"];

                    if (streamType == MediaType.InVideo)
                    {
                        // Fix packet media type regarding JPEG
                        if (groupPT?.Value == "26")
                        {
                            rtpmap = ExtractMatch("a=rtpmap: 0 JPEG/90000", @"a=rtpmap:\s*(?<PT>[^/\s;]+)\s*(?<DATA>[^\s]+)");
                        }
                    }
                    else
                    {
                        // Fix packet media type regarding G711
                        if (groupPT?.Value == "0")
                        {
                            rtpmap = ExtractMatch("a=rtpmap: 0 PCMU/8000", @"a=rtpmap:\s*(?<PT>[^/\s;]+)\s*(?<DATA>[^\s]+)");
                        }
                        // Fix packet media type regarding another value for G711
                        if (groupPT?.Value == "8")
                        {
                            rtpmap = ExtractMatch("a=rtpmap: 0 PCMA/8000", @"a=rtpmap:\s*(?<PT>[^/\s;]+)\s*(?<DATA>[^\s]+)");
                        }
                    }
                }

                // Stores the encoding and clock text, or null when no rtpmap was found or
                // synthesized.
                res.rtspRTPMAP = rtpmap?.Groups["DATA"]?.Value;

                // Splits 'H264/90000' into CP 'H264' and CLK '90000'.
                var resParsed = ExtractMatch(rtpmap?.Groups["DATA"]?.Value, @"s*(?<CP>[^/\s;]+)/(?<CLK>[^/\r\s;]+)");

                var encoding = resParsed?.Groups["CP"]?.Value.ToUpper();

                // When no encoding name could be read, parsing stops with an exception instead of
                // moving on to a later section.
                if (encoding == null)
                {
                    throw new NullReferenceException("RecordingTask - OnStreamDescribe, Error discEncoding is null");
                }

                // Matching uses Contains on the upper-cased name, so 'MP4V-ES' maps to MPEG4; an
                // unrecognised name leaves mediaEncoding as it was.
                if (streamType == MediaType.InVideo)
                {
                    if (encoding.Contains("H264"))
                    {
                        res.mediaEncoding = (long)VideoEncodingType.H264;
                    }
                    else if (encoding.Contains("JPEG"))
                    {
                        res.mediaEncoding = (long)VideoEncodingType.JPEG;
                    }
                    else if (encoding.Contains("MPEG4") || encoding.Contains("MP4"))
                    {
                        res.mediaEncoding = (long)VideoEncodingType.MPEG4;
                    }

                    // Checked outside the else-if chain, so a name containing H265 sets H265 even
                    // after an earlier branch matched.
                    if (encoding.Contains("H265"))
                    {
                        res.mediaEncoding = (long)VideoEncodingType.H265;
                    }
                }

                else
                {
                    // PCMU is tested first, so the first hit in this chain wins; 'MPEG4-GENERIC'
                    // contains MPEG4 and maps to AAC.
                    if (encoding.Contains("PCMU"))
                    {
                        res.mediaEncoding = (long)AudioEncodingType.PCMU;
                    }
                    else if (encoding.Contains("PCMA"))
                    {
                        res.mediaEncoding = (long)AudioEncodingType.PCMA;
                    }
                    else if (encoding.Contains("G726"))
                    {
                        res.mediaEncoding = (long)AudioEncodingType.G726;
                    }
                    else if (encoding.Contains("MPEG4") || encoding.Contains("MP4"))
                    {
                        res.mediaEncoding = (long)AudioEncodingType.AAC;
                    }
                }

                // The clock rate becomes sampleRate only when it parses as an unsigned integer,
                // such as 90000 or 8000; otherwise sampleRate is not set here.
                var sampleRate = resParsed?.Groups["CLK"]?.Value;

                uint st;

                if (uint.TryParse(sampleRate, out st))
                {
                    res.sampleRate = st;
                }

                // Video stops at the first matching section; audio goes on to read bitrate and
                // format parameters from the same section before stopping.
                if (streamType != MediaType.InAudio)
                {
                    break;
                }

                // For 'b=AS:64' this captures BR '64', so bitRate becomes 64.
                var as_ = ExtractMatch(dataPart, @"AS:s*(?<BR>[^/\r\s;]+)");

                st = 0;

                if (uint.TryParse(as_?.Groups["BR"]?.Value, out st))
                {
                    res.bitRate = st;
                }

                // Captures the text after 'b=', such as 'AS:64', stopping at a slash, semicolon,
                // whitespace or carriage return.
                var rtspBR = ExtractMatch(dataPart, @"b=\s*(?<DATA>[^/\r\s;]+)");

                res.rtspBR = rtspBR?.Groups["DATA"]?.Value;

                // Captures the format parameters after the payload number, up to the first slash
                // or carriage return; for 'a=fmtp:97 config=1408' DATA is 'config=1408'.
                var rtspFmtp = ExtractMatch(dataPart, @"a=fmtp:\s*(?<PT>[^/\s;]+)\s*(?<DATA>[^/\r]+)");

                res.rtspFMTP = rtspFmtp?.Groups["DATA"]?.Value;

                break;
            }

            return res;
        }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class SystemTimeInfo
    {
        /// <summary>
        /// Filled once by the static constructor and only read afterwards; maps time-zone display
        /// names from TimeZoneInfo to tz database ids for the fallback in the instance constructor.
        /// </summary>
        private static ConcurrentDictionary<string, string> missingTimeZones;

        [HelpInfo("Time in UTC (Coordinated Universal Time).")]
        [DataMember]
        public DateTime UtcTime { get; set; }

        [HelpInfo("Time in your local time zone.")]
        [DataMember]
        public DateTime LocalTime { get; set; }

        [HelpInfo("Your time zone.")]
        [DataMember]
        public string TimeZone { get; set; }

        static SystemTimeInfo()
        {
            missingTimeZones = new ConcurrentDictionary<string, string>();
            missingTimeZones.TryAdd("(UTC-10:00) Aleutian Islands", "US/Aleutian");
            missingTimeZones.TryAdd("(UTC-09:30) Marquesas Islands", "Pacific/Marquesas");
            missingTimeZones.TryAdd("(UTC-09:00) Coordinated Universal Time-09", "America/Anchorage");
            missingTimeZones.TryAdd("(UTC-08:00) Baja California", "Mexico/BajaNorte");
            missingTimeZones.TryAdd("(UTC-08:00) Coordinated Universal Time-08", "Mexico/BajaNorte");
            missingTimeZones.TryAdd("(UTC-06:00) Easter Island", "Chile/EasterIsland");
            missingTimeZones.TryAdd("(UTC-05:00) Haiti", "America/Port-au-Prince");
            missingTimeZones.TryAdd("(UTC-05:00) Havana", "America/Havana");
            missingTimeZones.TryAdd("(UTC-04:00) Turks and Caicos", "America/La_Paz");
            missingTimeZones.TryAdd("(UTC-03:00) Araguaina", "America/Araguaina");
            missingTimeZones.TryAdd("(UTC-03:00) Saint Pierre and Miquelon", "America/Miquelon");
            missingTimeZones.TryAdd("(UTC+02:00) Gaza, Hebron", "Asia/Hebron");
            missingTimeZones.TryAdd("(UTC+04:00) Astrakhan, Ulyanovsk", "Europe/Astrakhan");
            missingTimeZones.TryAdd("(UTC+06:00) Omsk", "Asia/Omsk");
            missingTimeZones.TryAdd("(UTC+07:00) Barnaul, Gorno-Altaysk", "Asia/Barnaul");
            missingTimeZones.TryAdd("(UTC+07:00) Hovd", "Asia/Hovd");
            missingTimeZones.TryAdd("(UTC+07:00) Tomsk", "Asia/Tomsk");
            missingTimeZones.TryAdd("(UTC+08:45) Eucla", "Australia/Eucla");
            missingTimeZones.TryAdd("(UTC+09:00) Chita", "Asia/Chita");
            missingTimeZones.TryAdd("(UTC+10:30) Lord Howe Island", "Australia/Lord_Howe");
            missingTimeZones.TryAdd("(UTC+11:00) Bougainville Island", "Pacific/Bougainville");
            missingTimeZones.TryAdd("(UTC+11:00) Norfolk Island", "Pacific/Norfolk");
            missingTimeZones.TryAdd("(UTC+11:00) Sakhalin", "Asia/Sakhalin");
            missingTimeZones.TryAdd("(UTC+12:45) Chatham Islands", "Pacific/Chatham");
        }

        /// <summary>
        /// Captures UTC and local time at construction, so each instance is a snapshot. It first
        /// asks the NodaTime tz database provider for the system default zone and stores its id. If
        /// that throws, it looks up the local zone's display name in missingTimeZones. A display
        /// name absent from the table leaves TimeZone null, because TryGetValue resets its out
        /// argument to the default.
        /// </summary>
        public SystemTimeInfo()
        {
            UtcTime = DateTime.UtcNow;
            LocalTime = DateTime.Now;
            try
            {
                var timeService = NodaTime.DateTimeZoneProviders.Tzdb;

                DateTimeZone timezone = timeService.GetSystemDefault();

                this.TimeZone = timezone.Id;
            }
            catch
            {
                var timeZoneName = string.Empty;
                missingTimeZones.TryGetValue(TimeZoneInfo.Local.DisplayName, out timeZoneName);
                this.TimeZone = timeZoneName;
            }
        }

    }

    [JsonConverter(typeof(WebApiConverter))]
    public class ToneCompensation
    {
        public string Mode { get; set; }

        public float? Level { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    public class UpgradeRequestNVR
    {
        public String SetupFileName { get; set; }

        public Guid[] NvrIds { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    public class UpgradeRequestVMS
    {
        public String SetupFileName { get; set; }

        public Boolean PushUpgradeToNvrs { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/UpgradeRequestToNVR")]
    public class UpgradeRequestToNVR
    {
        [DataMember]
        public String SetupFileName { get; set; }

        [DataMember]
        public Boolean IncludeLogging { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    public class User
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Password { get; set; }
        /// <summary>
        /// True only when both Name and Password are non-empty; a name with an empty password reads
        /// false.
        /// </summary>
        public bool IsWsSecurityUsed
        {
            get
            {
                if (String.IsNullOrEmpty(Name) || String.IsNullOrEmpty(Password))
                    return false;
                return true;
            }
        }
        public UserLevel Level { get; set; }
        /// <summary>
        /// Users are equal when Id, Name and Password match exactly (ordinal, case-sensitive) and
        /// the derived IsWsSecurityUsed flag agrees. Level is not compared, and a null or non-User
        /// argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            User other = obj as User;

            return other != null && other.Id == this.Id && other.Name == this.Name && other.Password == this.Password
                && other.IsWsSecurityUsed == this.IsWsSecurityUsed;
        }

        /// <summary>
        /// Hashes Id alone, which stays consistent with Equals because equal users always share an
        /// Id; users that differ only in name or password land in the same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
