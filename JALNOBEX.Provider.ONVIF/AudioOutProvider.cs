/*
 * Streams audio to a device's RTSP back channel as RTP over UDP. Start connects the single RTSP
 * client held in _rtsp and runs OPTIONS, DESCRIBE, SETUP and PLAY. It then takes the device's RTP
 * port from the SETUP reply and creates a UDP sender aimed at the host's first IPv4 address.
 * DispatchFrame puts each frame's segments behind a 12-byte RTP header whose timestamp and
 * sequence come from per-instance counters. DispatchBuffer hands the bytes to the sender under
 * _senderLocker, the same lock that Start and Stop take to create or dispose the sender. Stop
 * tears the session down, and CheckIfAudioOutExists probes with a separate, short-lived client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.Provider.ONVIF.Stream.ControlStrategy;

namespace JALNOBEX.Provider.ONVIF
{
    public class AudioOutProvider : IAudioOutProvider
    {
        public ILogger log
        {
            set { _log = value; }
        }

        private ILogger _log = new NullLog();
        private IStreamTransportStrategy _transportStrategy;

        private RTSP _rtsp;
        private int _serverRtpPort;
        /// <summary>
        /// Local UDP sockets are bound within 5000–9990, both for the port handed to the RTSP
        /// client and for the sender's socket in Start.
        /// </summary>
        private Common.Types.Range<int> portRange = new Common.Types.Range<int>(5000, 9990);

        // .. RTP Packet
        //
        private SendRTP_UDP _udpSender;

        private readonly object _senderLocker = new object();
        /// <summary>
        /// This stays null until the first DispatchFrame. That frame seeds a random base timestamp,
        /// sequence number and SSRC, and later timestamps are offsets from its time.
        /// </summary>
        private DateTime? _startFrameTime;
        private uint _initTimestamp;
        private ushort _sequenceNumber;
        private uint _ssrcId;


        public AudioOutProvider()
        {

        }

        #region Public Methods
        /// <summary>
        /// The lock keeps Start and Stop from replacing or disposing the sender in the middle of a
        /// send. When no sender exists, the buffer is dropped.
        /// </summary>
        public void DispatchBuffer(byte[] buffer, int size)
        {
            lock (_senderLocker)
            {
                if (_udpSender != null)
                {
                    _udpSender.DispatchBuffer(buffer, size);
                }
            }
        }

        /// <summary>
        /// UpdateAndGetTimestamp must run first, because it also advances _sequenceNumber and, on
        /// the first frame, seeds the _ssrcId used in the header.
        /// </summary>
        public void DispatchFrame(Frame frame)
        {
            var rtpTimestamp = UpdateAndGetTimestamp(frame.Time);
            var rtpHeader = BuildG711RtpHeader(_sequenceNumber, rtpTimestamp, _ssrcId);
            byte[] buffer = BuildBuffer(rtpHeader, frame.Segments);
            DispatchBuffer(buffer, buffer.Length);
        }

        #endregion

        #region Start/Stop Method

        /// <summary>
        /// Builds a standalone RTSP client and transport strategy without touching _rtsp. The
        /// caller owns both and must Disconnect and Dispose them.
        /// </summary>
        private RTSP CreateRtspClient(Uri uri , User user,bool useBackChannel, out IStreamTransportStrategy transportStrategy)
        {
            var transportInfo        = TransportInfo.Create();
            transportStrategy = SendRTPBase.TransportFactory(transportInfo.ProtocolType, uri.ToString(), transportInfo.PortRange);

            //  .. Bind of SOCKET JUST for testing existing available port
            //
            int port;
            // The bound socket goes to the strategy, and its port number is passed to the RTSP
            // client.
            var udpSocket = SocketUtils.TryCreateUdpSocket(portRange, out port);
            transportStrategy.SetSocket(udpSocket);

            var socket = new SocketWrap(_log, uri, user);
            var receiver = new RTSPDeinterlivedReceiver(socket, null, log: _log);
            return new RTSP(_log, receiver, socket, port, transportInfo, useBackChannel);

        }

        /// <summary>
        /// Does nothing when _rtsp already exists, so a second Start reuses the open client.
        /// Otherwise it builds the same pieces as CreateRtspClient, but into the fields.
        /// </summary>
        private void ProvideRtspClientOpen(Uri uri, User user,bool useBackChannel)
        {
            if (_rtsp == null)
            {
                var transportInfo        = TransportInfo.Create();
                _transportStrategy = SendRTPBase.TransportFactory(transportInfo.ProtocolType, uri.ToString(), transportInfo.PortRange);

                //  .. Bind of SOCKET JUST for testing existing available port
                //

                int port;
                var udpSocket = SocketUtils.TryCreateUdpSocket(portRange, out port);
                _transportStrategy.SetSocket(udpSocket);

                var socket = new SocketWrap(_log, uri, user);
                var receiver = new RTSPDeinterlivedReceiver(socket, null, log: _log);
                _rtsp = new RTSP(_log, receiver, socket, port, transportInfo,useBackChannel);
                _log.Write(LogLevel.Debug,"AudioOutProvider.ProvideRtspClientOpen - Opened OK(port={0})",port);
            }

        }

        /// <summary>
        /// Does nothing when no client is open. Clearing both fields lets the next
        /// ProvideRtspClientOpen build fresh ones.
        /// </summary>
        private void CloseRtspClient()
        {
            if (_rtsp != null)
            {
                _rtsp.Disconnect();
                _rtsp = null;
                
                _transportStrategy.Dispose();
                _transportStrategy = null;

                _log.Write(LogLevel.Debug,"AudioOutProvider.CloseRtspClient - Closed OK");
            }
        }

        /// <summary>
        /// Returns true only when Connect and DESCRIBE succeed, the reply lacks the unsupported
        /// back-channel header, and an audio back-channel media entry was parsed. Every failure is
        /// logged and yields false.
        /// </summary>
        public async Task<bool> CheckIfAudioOutExists(Uri uri, User user)
        {
            var rtsp = CreateRtspClient(uri, user, true, out var transportStrategy);

            var exists = false;
            try
            {
                await rtsp.Connect();
                var result = await rtsp.DESCRIBE(timeoutMs: 60000);

                // An Unsupported header that names the ONVIF back-channel tag means the device
                // refuses back-channel audio.
                if (result.Contains("Unsupported: www.onvif.org/ver20/backchannel"))
                    throw new Exception("Backchannel Unsupported");

                if (rtsp.controlSessionInfo.audioBackMediaInfo == null)
                    throw new Exception("NO Audioback channel");

                exists = true;
            }
            catch (Exception ex)
            {
                _log.Write(LogLevel.Info, "CheckIfAudioOutExists - {0}: {1}", ex.Message, uri);
                exists = false;
            }

            // This is reached after success or after a caught failure, so the probe client and
            // strategy are released in both cases.
            rtsp.Disconnect();
            transportStrategy.Dispose();
            return exists;
        }

        /// <summary>
        /// Any exception inside the try is logged and turned into false, after the RTSP client is
        /// closed.
        /// </summary>
        public async Task<bool> Start(Uri uri, User user, TransportInfo transportInfoDummy)
        {
            ProvideRtspClientOpen(uri, user, true);

            try
            {

                await _rtsp.Connect();
                _log.Write(LogLevel.Debug,"AudioOutProvider.Start - Connected; {0}", uri);

                var result = await _rtsp.OPTIONS(timeoutMs: 60000);
                _log.Write(LogLevel.Debug,"AudioOutProvider.Start - OPTIONS: OK; {0}", uri);

                result = await _rtsp.DESCRIBE(timeoutMs: 60000);
                _log.Write(LogLevel.Debug,"AudioOutProvider.Start - DESCRIBE: OK; {0}", uri);

                if (result.Contains("Unsupported: www.onvif.org/ver20/backchannel"))
                    throw new Exception(string.Format("AudioOutProvider.Start[{0}] - BackChannel Unsupported", uri));

                if (_rtsp.controlSessionInfo.audioBackMediaInfo == null)
                    throw new Exception(string.Format("AudioOutProvider.Start[{0}] - NO Audioback channel found", uri));

                result = await _rtsp.SETUP(MediaType.AUDIO_BACK, timeoutMs: 60000);

                var portMatch = Regex.Match(result, @"client_port=\s*(?<PORT>\d+)");
                int port = portMatch.Success ? int.Parse(portMatch.Groups["PORT"].Value) : 0;

                // The server port is required. A reply such as server_port=6970-6971 gives 6970,
                // the UDP port that packets are sent to.
                portMatch = Regex.Match(result, @"server_port=\s*(?<PORT>\d+)");
                if (!portMatch.Success)
                    throw new Exception(string.Format("AudioOutProvider.Start[{0}] - NO Server Port detected", uri));

                _serverRtpPort = int.Parse(portMatch.Groups["PORT"].Value);
                _log.Write(LogLevel.Debug,"AudioOutProvider.Start - SETUP: OK(serverPort={0}); {1}", 
                    _serverRtpPort,
                    uri);

                result = await _rtsp.PLAY(timeoutMs: 60000);
                _log.Write(LogLevel.Debug,"AudioOutProvider.Start - PLAY: OK; {0}", uri);

                // .. Create SENDER
                //
                IPAddress ipAddress;
                // Creating the sender and binding its socket happen under the same lock that
                // DispatchBuffer takes.
                lock (_senderLocker)
                {
                    var portRange = new Common.Types.Range<int>(5000, 9990);

                    // .. Its time to Send...
                    _udpSender = new SendRTP_UDP(uri.ToString(), portRange);

                    var udpSocket = SocketUtils.TryCreateUdpSocket(this.portRange, out port);
                    _udpSender.SetSocket(udpSocket);
                }

                // First throws when the host has no IPv4 address, and the catch below turns that
                // into false.
                ipAddress = Dns.GetHostAddresses(uri.Host).First(ip => ip.AddressFamily == AddressFamily.InterNetwork); 

                _udpSender.Start(ipAddress, _serverRtpPort);  

                return true;
            }
            catch (Exception ex)
            {
                _log.Write(LogLevel.Debug,"AudioOutProvider.Start[{0}] - Failure: {1}",uri,ex.Message,uri);
                // Closing resets _rtsp, so the next Start opens a new client instead of reusing
                // the one that failed.
                CloseRtspClient();
                return false;
            }
        }

        /// <summary>
        /// Disposes the sender first, under the lock, so DispatchBuffer drops buffers from then on.
        /// It throws if no RTSP client is open.
        /// </summary>
        private async Task<bool> Stop()
        {
            lock (_senderLocker)
            {
                if (_udpSender != null)
                {
                    _udpSender.Dispose();
                    _udpSender = null;
                }

            }

            if (_rtsp == null)
                throw new Exception("AudioOutProvider.Stop  - NO Started RTSP");


            try
            {
                // TEARDOWN waits up to 1000 ms. The finally closes the client even when it fails
                // or times out, and the exception still propagates.
                await _rtsp.TEARDOWN(1000);
            }
            finally
            {
                CloseRtspClient();
            }

            return true;
        }
        #endregion

        #region Backward IPtlzProvider

        
        /// <summary>
        /// Awaiting Task.Delay(1) lets the caller get the task back before Start begins its RTSP
        /// work.
        /// </summary>
        public async Task<bool> StartStream(Uri uri, User user, TransportInfo transportInfoDummy)
        {
            await Task.Delay(1);
            return await Start(uri, user, transportInfoDummy);
        }

        /// <summary>
        /// Throws when no stream was started, because Stop does.
        /// </summary>
        public async Task<bool> StopStream()
        {
            return await Stop();
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Returns 0 for the first frame and seeds the random state. After that, it returns the
        /// random base plus the elapsed time on an 8000-per-second clock, and it increments the
        /// sequence number, which wraps after 65535.
        /// </summary>
        private uint UpdateAndGetTimestamp(DateTime frameTime)
        {
            if (!_startFrameTime.HasValue)
            {
                _initTimestamp = (uint) MyRandom.Next(int.MaxValue);
                _startFrameTime = frameTime;
                _sequenceNumber = (ushort) MyRandom.Next(0xFFFF);
                _ssrcId = (uint)MyRandom.Next(int.MaxValue);
                return 0;
            }

            var delta = frameTime - _startFrameTime.Value;
            // Example: a frame 20 ms after the first is 200,000 ticks, and 200,000 × 8000 /
            // 10,000,000 = 160 clock units. The sum with _initTimestamp wraps modulo 2^32.
            var deltaTime = (uint)(delta.Ticks * 8000L / TimeSpan.TicksPerSecond);

            var rtpTimestamp = _initTimestamp + deltaTime;
            _sequenceNumber++;

            return rtpTimestamp;
        }

        /// <summary>
        /// The marker is 1 on every packet, and payload type 0 is the static RTP type for G.711
        /// µ-law.
        /// </summary>
        private byte[] BuildG711RtpHeader(ushort sequenceNumber, uint timestamp, uint ssrcId)
        {
            return BuildRtpHeader(version: 2,
                padding:0,
                extension:0,
                csrcCount:0,
                marker:1,
                payloadType:0x00,
                sequenceNumber:sequenceNumber, 
                timestamp:timestamp,
                ssrcId: ssrcId);
        }

        /// <summary>
        /// Lays out the 12-byte fixed RTP header with sequence, timestamp and SSRC written most
        /// significant byte first. For example, sequence 0x1234 gives bytes 2–3 of 0x12, 0x34.
        /// Version 2 shifted left by 6 gives 0x80 in byte 0, and marker 1 gives 0x80 in byte 1.
        /// </summary>
        private byte[] BuildRtpHeader(byte version,
            byte padding,
            byte extension,
            byte csrcCount,
            byte marker,
            byte payloadType,
            ushort sequenceNumber,
            uint timestamp,
            uint ssrcId)
        {
            var header = new byte[12];
            header[0] |= (byte)((version & 0x3) << 6);
            header[0] |= (byte)((padding & 0x4) << 5);
            header[0] |= (byte)((extension & 0x8) << 4);
            header[0] |= (byte)(csrcCount & 0xF0);
            header[1] |= (byte)((marker & 0x1) << 7);
            header[1] |= (byte)(payloadType & 0xFE);
            header[2] = (byte)(sequenceNumber >> 8);
            header[3] = (byte)(sequenceNumber);
            header[4] = (byte)(timestamp >> 24);
            header[5] = (byte)(timestamp >> 16);
            header[6] = (byte)(timestamp >> 8);
            header[7] = (byte)(timestamp);
            header[8] = (byte)(ssrcId >> 24);
            header[9] = (byte)(ssrcId >> 16);
            header[10] = (byte)(ssrcId >> 8);
            header[11] = (byte)(ssrcId);
            return header;
        }

        /// <summary>
        /// Places the header first, followed by every segment in list order. For example, 12 header
        /// bytes plus two 80-byte segments give a 172-byte packet.
        /// </summary>
        private static byte[] BuildBuffer(byte[] header, List<ArraySegment<byte>> segments)
        {
            var buffer = new byte[header.Length + segments.Aggregate(0, (len, seg) => len + seg.Count)];
            var idx = 0;
            Array.Copy(header, 0, buffer, idx, header.Length);
            idx += header.Length;
            foreach (var segment in segments)
            {
                Array.Copy(segment.Array, segment.Offset, buffer, idx, segment.Count);
                idx += segment.Count;
            }
            return buffer;
        }

        private static readonly Random MyRandom = new Random();
        #endregion
    }

}
