/*
 * Speaks RTSP 1.0 to one source. Each command method hands its method name, URI and extra headers
 * to SendCommand, which numbers the request, adds the authorization and session lines, sends it
 * through the socket wrap and waits for the reply text from the receiver. The calls build on each
 * other: Connect starts the receiver; DESCRIBE parses the SDP into controlSessionInfo and records
 * control URLs and the content base; SETUP needs that result to pick a track and reads the
 * transport the server chose; PLAY, GET_PARAMETER, SET_PARAMETER and TEARDOWN address the session
 * URI. The session id, the security object and the parsed control URLs are state that later calls
 * depend on. A reply outside 2xx throws, and so does a send that fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Provider.ONVIF.Stream.ControlStrategy;

namespace JALNOBEX.Provider.ONVIF
{
    /// <summary>
    /// RTSP 1.0 client for one session: sends the commands over the socket wrap, reads the replies
    /// from the deinterleaving receiver, answers 401 challenges once, and keeps what DESCRIBE and
    /// SETUP tell about the stream (session info, ports, session id and timeout).
    /// </summary>
    public class RTSP
    {
        /// <summary>
        /// Commands the server lists in the Public header of its OPTIONS reply.
        /// </summary>
        [Flags]
        public enum Options
        {
            NONE = 0,
            OPTIONS = 0x1,
            DESCRIBE = 0x2,
            SETUP = 0x4,
            PLAY = 0x8,
            PAUSE = 0x10,
            TEARDOWN = 0x20,
            GET_PARAMETER = 0x40,
            SET_PARAMETER = 0x80,
            ANNOUNCE = 0x100,
            RECORD = 0x200,
            REDIRECT = 0x400
        }

        /// <summary>
        /// Sent as a Require header on DESCRIBE, SETUP and PLAY, but only when this client was made
        /// for the back channel.
        /// </summary>
        private const string BackChannelTag = "www.onvif.org/ver20/backchannel";

        protected readonly ILogger log;
        protected readonly ISocketWrap socketWrap;
        /// <summary>
        /// Connect starts it, and SendCommand reads every reply from it. SETUP sets its
        /// InterleavedChannel from the server's Transport reply.
        /// </summary>
        private readonly RTSPDeinterlivedReceiver rtspReceiver;
        /// <summary>
        /// Local RTP port used by unicast SETUP as a pair: 5000 is sent as client_port=5000-5001.
        /// </summary>
        private readonly int clientPort;
        private readonly TransportInfo transportInfo;
        private readonly bool isBackChannel;

        /// <summary>
        /// Adds no authorization at first. After a 401, SendCommand replaces it with one built from
        /// the challenge, and every later request carries that one.
        /// </summary>
        private IRTSPSecurity security = RTSPSecurityFactory.CreateSecurity(RTSPSecurityFactory.SecurityType.None, null, null);
        private RTSPSecurityFactory.SecurityType securityType = RTSPSecurityFactory.SecurityType.None;
        /// <summary>
        /// Session id taken from the last reply that had a Session header, without its parameters.
        /// It is null until then, and once set it is sent on every request.
        /// </summary>
        private string session;
        /// <summary>
        /// Set by DESCRIBE from Content-Base, or from Content-Location when Content-Base is
        /// missing. It is the base for relative control URLs and the fallback request URI.
        /// </summary>
        private string contentBase;
        /// <summary>
        /// Session-level a=control of the SDP. When it is null or "*", SessionUri falls back to
        /// contentBase.
        /// </summary>
        private string aggregateControl;
        /// <summary>
        /// Holds the control value of every parsed media section, including sections not kept in
        /// controlSessionInfo. The key is the media info object that ParseSdp made for the section.
        /// </summary>
        private readonly Dictionary<ControlSessionMediaInfo, string> trackControls = new Dictionary<ControlSessionMediaInfo, string>();

        /// <summary>
        /// Taken and incremented on every send, so a retry after a 401 goes out with a new CSeq.
        /// </summary>
        protected int CmdSeq { get; set; } = 1;

        /// <summary>
        /// Milliseconds allowed for connecting.
        /// </summary>
        protected int CommandTimeout { get; set; } = 60 * 1000;

        /// <summary>
        /// Null until a DESCRIBE reply carries media. SETUP throws while it is null.
        /// </summary>
        public ControlSessionInfo controlSessionInfo { get; private set; }
        /// <summary>
        /// Rebuilt only when an OPTIONS reply has a Public header. Otherwise the earlier flags
        /// stay.
        /// </summary>
        public Options commandOptions { get; private set; } = Options.NONE;

        /// <summary>
        /// Set by a multicast SETUP from the destination the server gives; null for unicast.
        /// </summary>
        public IPAddress multicastAddress { get; private set; }

        /// <summary>
        /// The port RTP arrives on: the local client port for unicast, the group port for
        /// multicast.
        /// </summary>
        public int streamPort { get; private set; }

        /// <summary>
        /// Session timeout in seconds from the Session header, 60 when the server gives none.
        /// </summary>
        public int sessionTimeout { get; private set; } = 60;

        public bool IsConnected => socketWrap.Connected;

        public RTSP(ILogger log, RTSPDeinterlivedReceiver rtspReceiver, ISocketWrap socketWrap, int clientPort, TransportInfo transportInfo, bool isBackChannel = false)
        {
            this.log = log ?? new NullLog();
            this.rtspReceiver = rtspReceiver;
            this.socketWrap = socketWrap;
            this.clientPort = clientPort;
            // Unicast keeps this value. Only a multicast SETUP whose reply gives a port replaces
            // it.
            this.streamPort = clientPort;
            this.transportInfo = transportInfo;
            this.isBackChannel = isBackChannel;
        }

        protected virtual Uri GetSourceUri()
        {
            return socketWrap.sourceUri;
        }

        protected virtual Task<bool> SendRequest(string page)
        {
            return socketWrap.SendAsync(page);
        }

        /// <summary>
        /// Connects the socket and starts reading replies from it.
        /// </summary>
        public virtual async Task<bool> Connect()
        {
            // The receiver is started only after a connection exists. A wrap that is already
            // connected counts as success.
            if (!await _Connect(socketWrap))
                return false;
            rtspReceiver.Start();
            return true;
        }

        protected async Task<bool> _Connect(ISocketWrap wrap)
        {
            if (wrap.Connected)
                return true;
            return await wrap.ConnectAsync(CommandTimeout);
        }

        public virtual void Disconnect()
        {
            socketWrap.Dispose();
        }

        protected Task<string> ReceiveResponce(TimeSpan timeout)
        {
            return rtspReceiver.RTSPReceive(timeout);
        }

        public async Task<string> OPTIONS(int timeoutMs)
        {
            var response = await SendCommand("OPTIONS", SourceUriText, null, timeoutMs);
            var publicHeader = Header(response, "Public");
            if (publicHeader != null)
            {
                // Example: "Public: OPTIONS, DESCRIBE, SETUP, PLAY, TEARDOWN" gives
                // 0x1|0x2|0x4|0x8|0x20 = 0x2F. Names that are not in the enum are skipped.
                commandOptions = Options.NONE;
                foreach (var name in publicHeader.Split(',').Select(n => n.Trim().ToUpperInvariant()))
                {
                    if (Enum.TryParse(name, out Options option))
                        commandOptions |= option;
                }
            }
            return response;
        }

        /// <summary>
        /// Reads the SDP of the source into controlSessionInfo; returns null when the reply carries
        /// no media description.
        /// </summary>
        public async Task<string> DESCRIBE(int timeoutMs)
        {
            var headers = new List<string> { "Accept: application/sdp" };
            if (isBackChannel)
                headers.Add("Require: " + BackChannelTag);

            var response = await SendCommand("DESCRIBE", SourceUriText, headers, timeoutMs);
            var body = Body(response);
            // Media is detected by a line beginning with m=. A reply without that line, or without
            // a blank line ending its head, returns null and changes no state.
            if (body == null || !Regex.IsMatch(body, "^m=", RegexOptions.Multiline))
                return null;

            contentBase = Header(response, "Content-Base") ?? Header(response, "Content-Location");
            // ParseSdp also sets aggregateControl and fills trackControls, which SETUP and
            // SessionUri use to build URIs.
            controlSessionInfo = ParseSdp(body);
            return response;
        }

        /// <summary>
        /// Sets up the track of the media type (the back channel when this client was made for
        /// it) with the transport the transport info asks for.
        /// </summary>
        public async Task<string> SETUP(MediaType mediaType, int timeoutMs)
        {
            if (controlSessionInfo == null)
                throw new InvalidOperationException("RTSP SETUP before DESCRIBE");

            ControlSessionMediaInfo track;
            // A back-channel client always takes the sendonly audio track, whatever mediaType is.
            // Any other media type that is not video, audio or back audio falls to the metadata
            // track.
            if (isBackChannel)
                track = controlSessionInfo.audioBackMediaInfo;
            else if (mediaType == MediaType.VIDEO)
                track = controlSessionInfo.videoMediaInfo;
            else if (mediaType == MediaType.AUDIO)
                track = controlSessionInfo.audioMediaInfo;
            else if (mediaType == MediaType.AUDIO_BACK)
                track = controlSessionInfo.audioBackMediaInfo;
            else
                track = controlSessionInfo.metaDataMediaInfo;

            if (track == null)
                throw new InvalidOperationException($"RTSP SETUP - no {mediaType} track in {SourceUriText}");

            // RTSP over TCP and RTSP over HTTP both carry RTP on the RTSP connection itself, on
            // channels 0 and 1.
            bool interleaved = transportInfo.ProtocolType == CommunicationProtocol.RTSP_TCP || transportInfo.ProtocolType == CommunicationProtocol.RTSP_HTTP;
            bool multicast = transportInfo.ProtocolType == CommunicationProtocol.MULTICAST;

            string transport;
            // With clientPort 5000 over UDP, the header is
            // "RTP/AVP;unicast;client_port=5000-5001".
            if (interleaved)
                transport = "RTP/AVP/TCP;unicast;interleaved=0-1";
            else if (multicast)
                transport = "RTP/AVP;multicast";
            else
                transport = $"RTP/AVP;unicast;client_port={clientPort}-{clientPort + 1}";

            var headers = new List<string> { "Transport: " + transport };
            if (isBackChannel)
                headers.Add("Require: " + BackChannelTag);

            var response = await SendCommand("SETUP", TrackUri(track), headers, timeoutMs);

            // A reply without Transport becomes an empty string, so every match below fails and no
            // state changes.
            var replyTransport = Header(response, "Transport") ?? string.Empty;
            var match = Regex.Match(replyTransport, @"interleaved=(\d+)");
            // The server may pick other channels. "interleaved=2-3" makes the receiver use channel
            // 2.
            if (match.Success)
                rtspReceiver.InterleavedChannel = int.Parse(match.Groups[1].Value);

            match = Regex.Match(replyTransport, @"destination=([^;\s]+)");
            // A destination is kept only when it parses as an address and is multicast. Otherwise
            // multicastAddress stays null.
            if (match.Success && IPAddress.TryParse(match.Groups[1].Value, out IPAddress destination) && IsMulticast(destination))
                multicastAddress = destination;

            // The lookbehind rejects client_port and server_port, so only a bare port matches.
            // With "RTP/AVP;multicast;port=6000-6001;ttl=5", streamPort becomes 6000, but only for
            // multicast transport.
            match = Regex.Match(replyTransport, @"(?<![a-z_])port=(\d+)");
            if (multicast && match.Success)
                streamPort = int.Parse(match.Groups[1].Value);

            match = Regex.Match(replyTransport, @"ssrc=([0-9A-Fa-f]+)");
            // The value is parsed unsigned and then stored bit for bit as an int, so ssrc=FFFFFFFF
            // becomes -1.
            if (match.Success && uint.TryParse(match.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint ssrc))
                controlSessionInfo.ssrc = unchecked((int)ssrc);

            // clockRate follows the track that was set up last.
            controlSessionInfo.clockRate = track.sampleRate;
            return response;
        }

        public async Task<string> PLAY(int timeoutMs)
        {
            // Asks the server to play from the start with an open end.
            var headers = new List<string> { "Range: npt=0.000-" };
            if (isBackChannel)
                headers.Add("Require: " + BackChannelTag);

            var response = await SendCommand("PLAY", SessionUri, headers, timeoutMs);
            // Only the first seq= in RTP-Info is used: "seq=1234;rtptime=0" sets seq to 1234. It
            // is ignored when DESCRIBE has not filled controlSessionInfo.
            var match = Regex.Match(Header(response, "RTP-Info") ?? string.Empty, @"seq=(\d+)");
            if (match.Success && controlSessionInfo != null)
                controlSessionInfo.seq = int.Parse(match.Groups[1].Value);
            return response;
        }

        public Task<string> TEARDOWN(int timeoutMs)
        {
            // TEARDOWN, GET_PARAMETER and SET_PARAMETER all address SessionUri and send no extra
            // headers.
            return SendCommand("TEARDOWN", SessionUri, null, timeoutMs);
        }

        public Task<string> GET_PARAMETER(int timeoutMs)
        {
            return SendCommand("GET_PARAMETER", SessionUri, null, timeoutMs);
        }

        public Task<string> SET_PARAMETER(int timeoutMs)
        {
            return SendCommand("SET_PARAMETER", SessionUri, null, timeoutMs);
        }

        private string SourceUriText => GetSourceUri().ToString();

        /// <summary>
        /// The aggregate control URI of the session for PLAY, TEARDOWN and keep-alives.
        /// </summary>
        private string SessionUri
        {
            get
            {
                if (aggregateControl != null && aggregateControl != "*")
                    return ResolveControl(aggregateControl);
                return contentBase ?? SourceUriText;
            }
        }

        private string TrackUri(ControlSessionMediaInfo track)
        {
            // A track missing from the dictionary leaves control null, which falls back like "*".
            trackControls.TryGetValue(track, out string control);
            if (string.IsNullOrEmpty(control) || control == "*")
                return contentBase ?? SourceUriText;
            return ResolveControl(control);
        }

        /// <summary>
        /// An absolute control URL is used as it is; a relative one is appended to the content
        /// base, or to the source URI when the server sent none.
        /// </summary>
        private string ResolveControl(string control)
        {
            if (control.StartsWith("rtsp://", StringComparison.OrdinalIgnoreCase) || control.StartsWith("rtsps://", StringComparison.OrdinalIgnoreCase))
                return control;
            var baseUri = contentBase ?? SourceUriText;
            return baseUri.EndsWith("/") ? baseUri + control : baseUri + "/" + control;
        }

        private static bool IsMulticast(IPAddress address)
        {
            if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                return address.IsIPv6Multicast;
            var first = address.GetAddressBytes()[0];
            return first >= 224 && first <= 239;
        }

        /// <summary>
        /// Sends one request and returns the reply. A 401 is answered once with the scheme the
        /// server asks for; any other status outside 2xx throws.
        /// </summary>
        private async Task<string> SendCommand(string method, string uri, IEnumerable<string> headers, int timeoutMs)
        {
            // The loop runs at most twice, because only a 401 on the first attempt continues it.
            for (int attempt = 0; ; attempt++)
            {
                var sb = new StringBuilder(256);
                sb.AppendFormat("{0} {1} RTSP/1.0\r\n", method, uri);
                sb.AppendFormat("CSeq: {0}\r\n", CmdSeq++);
                // The security object writes its own header lines, if any, into the builder.
                security.AppendSecurity(ref sb, method, uri);
                if (session != null)
                    sb.AppendFormat("Session: {0}\r\n", session);
                if (headers != null)
                    foreach (var header in headers)
                        sb.Append(header).Append("\r\n");
                sb.Append("\r\n");

                log.Verbose(() => $"RTSP - Request : {sb}");
                // A failed send throws at once. Timeouts or errors while receiving are left to the
                // receiver.
                if (!await SendRequest(sb.ToString()))
                    throw new RtspConnectionWasTerminateException($"RTSP {method} could not be sent to {uri}");

                var response = await ReceiveResponce(TimeSpan.FromMilliseconds(timeoutMs));
                // A first line that is not a status line gives 0, which then throws as a failure
                // below.
                int status = StatusCode(response);

                // The retry needs a user on the socket wrap; without one, a 401 throws like any
                // other status. ExtructKeys reads the challenge into the new security object
                // before the request is rebuilt.
                if (status == 401 && attempt == 0 && socketWrap.user != null)
                {
                    security = RTSPSecurityFactory.CreateSecurity(response, socketWrap.user.Name, socketWrap.user.Password, ref securityType);
                    security.ExtructKeys(response);
                    continue;
                }

                // 1xx and 3xx replies also throw. The message carries the reply's status line.
                if (status < 200 || status >= 300)
                    throw new Exception($"RTSP {method} {uri} failed: {FirstLine(response)}");

                var sessionHeader = Header(response, "Session");
                if (sessionHeader != null)
                {
                    // "Session: 4F2A;timeout=30" sets session to "4F2A" and sessionTimeout to 30.
                    // A missing, non-numeric or zero timeout keeps the previous value.
                    var parts = sessionHeader.Split(';');
                    session = parts[0].Trim();
                    var timeout = parts.Skip(1).Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("timeout=", StringComparison.OrdinalIgnoreCase));
                    if (timeout != null && int.TryParse(timeout.Substring("timeout=".Length), out int seconds) && seconds > 0)
                        sessionTimeout = seconds;
                }
                return response;
            }
        }

        private static string FirstLine(string response)
        {
            var end = response.IndexOf('\n');
            return (end < 0 ? response : response.Substring(0, end)).Trim();
        }

        private static int StatusCode(string response)
        {
            // "RTSP/1.0 200 OK" gives 200.
            var match = Regex.Match(response, @"^RTSP/\d\.\d\s+(\d{3})");
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }

        /// <summary>
        /// The value of the first header of that name in the reply head, or null.
        /// </summary>
        private static string Header(string response, string name)
        {
            // Only the head is searched, so SDP lines in the body cannot match a header. The match
            // is anchored at the start of a line and ignores case. The final \s* drops the
            // trailing \r.
            var headEnd = response.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            var head = headEnd < 0 ? response : response.Substring(0, headEnd);
            var match = Regex.Match(head, "^" + Regex.Escape(name) + @"\s*:\s*(.*?)\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : null;
        }

        private static string Body(string response)
        {
            var headEnd = response.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            // Everything after the first blank line. It is empty when nothing follows.
            return headEnd < 0 ? null : response.Substring(headEnd + 4);
        }

        /// <summary>
        /// One media info per video, audio, back-channel audio (a=sendonly) and metadata section:
        /// payload type, encoding, clock rate, bit rate, and the parameter sets given in fmtp.
        /// </summary>
        private ControlSessionInfo ParseSdp(string sdp)
        {
            var info = new ControlSessionInfo();
            // The split comes before every line that starts with m=. sections[0] holds the
            // session-level lines.
            var sections = Regex.Split(sdp, "(?=^m=)", RegexOptions.Multiline);

            var sessionControl = Regex.Match(sections[0], @"^a=control:\s*(\S+)", RegexOptions.Multiline);
            aggregateControl = sessionControl.Success ? sessionControl.Groups[1].Value : null;

            foreach (var section in sections.Skip(1))
            {
                // "m=video 0 RTP/AVP 96" gives media "video" and payload 96. Only the first format
                // number is used, and a section whose m= line does not fit is skipped.
                var m = Regex.Match(section, @"^m=(\w+)\s+\d+(?:/\d+)?\s+\S+\s+(\d+)", RegexOptions.Multiline);
                if (!m.Success)
                    continue;

                var media = m.Groups[1].Value.ToLowerInvariant();
                var mediaInfo = new ControlSessionMediaInfo { payload = int.Parse(m.Groups[2].Value) };

                string encodingName = null;
                // The rtpmap line is looked up for that payload only. "a=rtpmap:96 H264/90000"
                // gives H264 at 90000. A channel count after a second slash is ignored.
                var rtpmap = Regex.Match(section, @"^a=rtpmap:\s*" + mediaInfo.payload + @"\s+([^/\s]+)/(\d+)", RegexOptions.Multiline);
                if (rtpmap.Success)
                {
                    encodingName = rtpmap.Groups[1].Value.ToUpperInvariant();
                    mediaInfo.sampleRate = int.Parse(rtpmap.Groups[2].Value);
                }
                else if (mediaInfo.payload == 0 || mediaInfo.payload == 8)
                {
                    // Static payload types of RFC 3551 need no rtpmap.
                    encodingName = mediaInfo.payload == 0 ? "PCMU" : "PCMA";
                    mediaInfo.sampleRate = 8000;
                }
                else if (mediaInfo.payload == 26)
                {
                    encodingName = "JPEG";
                    mediaInfo.sampleRate = 90000;
                }

                // The AS bandwidth value is stored as given, in kilobits per second as SDP defines
                // it.
                var bandwidth = Regex.Match(section, @"^b=AS:\s*(\d+)", RegexOptions.Multiline);
                if (bandwidth.Success)
                    mediaInfo.bitRate = int.Parse(bandwidth.Groups[1].Value);

                var control = Regex.Match(section, @"^a=control:\s*(\S+)", RegexOptions.Multiline);
                mediaInfo.presentation = control.Success ? control.Groups[1].Value : null;
                // A null control is stored too, and TrackUri then falls back to the base URI.
                trackControls[mediaInfo] = mediaInfo.presentation;

                // Only the first fmtp line of the section is read, whatever payload number it
                // names.
                var fmtp = Regex.Match(section, @"^a=fmtp:\s*\d+\s+(.*?)\s*$", RegexOptions.Multiline);
                var parameters = fmtp.Success ? ParseFmtp(fmtp.Groups[1].Value) : new Dictionary<string, string>();

                if (media == "video")
                {
                    mediaInfo.encoding = (int)VideoEncoding(encodingName);
                    // Parameter sets are kept without their NAL header (1 byte in H.264, 2 in
                    // H.265), as the RTP payload parsers keep the ones sent in band.
                    if (parameters.TryGetValue("sprop-parameter-sets", out string sets))
                    {
                        // The first unit is the SPS and the second the PPS. Any further units are
                        // ignored.
                        var units = sets.Split(',');
                        mediaInfo.SPS = units.Length > 0 ? NalPayload(units[0], 1) : null;
                        mediaInfo.PPS = units.Length > 1 ? NalPayload(units[1], 1) : null;
                    }
                    // These run after sprop-parameter-sets, so an H.265 sprop-sps or sprop-pps
                    // overwrites what was taken from it.
                    if (parameters.TryGetValue("sprop-vps", out string vps))
                        mediaInfo.VPS = NalPayload(vps, 2);
                    if (parameters.TryGetValue("sprop-sps", out string sps))
                        mediaInfo.SPS = NalPayload(sps, 2);
                    if (parameters.TryGetValue("sprop-pps", out string pps))
                        mediaInfo.PPS = NalPayload(pps, 2);
                    // A config with odd length or non-hex characters leaves VOL null.
                    if (parameters.TryGetValue("config", out string config))
                        mediaInfo.VOL = FromHex(config);
                    // Only the first video section is kept. Later ones still have entries in
                    // trackControls.
                    if (info.videoMediaInfo == null)
                        info.videoMediaInfo = mediaInfo;
                }
                else if (media == "audio")
                {
                    mediaInfo.encoding = (int)AudioEncoding(encodingName);
                    // A sendonly audio section is taken as the back channel. Any other audio
                    // section is the normal audio.
                    bool sendOnly = Regex.IsMatch(section, @"^a=sendonly\s*$", RegexOptions.Multiline);
                    if (sendOnly)
                    {
                        if (info.audioBackMediaInfo == null)
                            info.audioBackMediaInfo = mediaInfo;
                    }
                    else if (info.audioMediaInfo == null)
                        info.audioMediaInfo = mediaInfo;
                }
                else if (media == "application" && info.metaDataMediaInfo == null)
                {
                    // Only the first application section is kept as metadata.
                    info.metaDataMediaInfo = mediaInfo;
                }
            }
            return info;
        }

        private static Dictionary<string, string> ParseFmtp(string text)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var part in text.Split(';'))
            {
                var eq = part.IndexOf('=');
                // Splitting at the first '=' keeps base64 padding in the value, so
                // "sprop-vps=QAE=" stores "QAE=". Parts without a name are skipped, and a later
                // duplicate overwrites an earlier one.
                if (eq > 0)
                    result[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
            }
            return result;
        }

        private static VideoEncodingType VideoEncoding(string name)
        {
            // Null or unknown names give 0 cast to the enum.
            if (name == null)
                return 0;
            if (name.Contains("H265") || name.Contains("HEVC"))
                return VideoEncodingType.H265;
            if (name.Contains("H264"))
                return VideoEncodingType.H264;
            if (name.Contains("JPEG"))
                return VideoEncodingType.JPEG;
            if (name.Contains("MP4V") || name.Contains("MPEG4"))
                return VideoEncodingType.MPEG4;
            return 0;
        }

        private static AudioEncodingType AudioEncoding(string name)
        {
            switch (name)
            {
                case "PCMU":
                    return AudioEncodingType.PCMU;
                case "PCMA":
                    return AudioEncodingType.PCMA;
                case "L16":
                    return AudioEncodingType.PCM;
                case "MPEG4-GENERIC":
                case "MP4A-LATM":
                    return AudioEncodingType.AAC;
            }
            // Covers every G726 rate name, such as "G726-32". Any other name, including null,
            // gives -1.
            if (name != null && name.StartsWith("G726"))
                return AudioEncodingType.G726;
            return (AudioEncodingType)(-1);
        }

        /// <summary>
        /// The base64 NAL unit of an fmtp parameter without its header bytes; null when it is not
        /// base64 or has nothing after the header.
        /// </summary>
        private static byte[] NalPayload(string text, int headerSize)
        {
            byte[] unit;
            try
            {
                unit = Convert.FromBase64String(text.Trim());
            }
            catch (FormatException)
            {
                return null;
            }
            // A 4-byte unit with a 1-byte header gives 3 bytes. A unit that is only a header gives
            // null.
            return unit.Length > headerSize ? unit.Skip(headerSize).ToArray() : null;
        }

        private static byte[] FromHex(string text)
        {
            // An empty string passes the check and gives an empty array.
            if (text.Length % 2 != 0 || !Regex.IsMatch(text, "^[0-9A-Fa-f]*$"))
                return null;
            var bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(text.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return bytes;
        }
    }
}
