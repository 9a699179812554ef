/*
 * Runs one RTSP session for a single media type. Start chooses a plain or SSL socket wrapper from
 * the URI scheme, sends OPTIONS, DESCRIBE, SETUP and PLAY in that order, and initializes the
 * shared RtpFrameBuilder from the DESCRIBE result. With RTSP_TCP or RTSP_HTTP, RTP arrives on the
 * RTSP connection and the receiver feeds the builder directly. With UDP or MULTICAST, a separate
 * transport and an RTCP session carry it instead. Stop runs only once and releases everything,
 * while GetControlInfo is a separate DESCRIBE-only probe.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Provider.ONVIF.Stream.ControlStrategy;
using Bytes = System.ArraySegment<byte>;

namespace JALNOBEX.Provider.ONVIF
{
    public class RTSPControlStrategy : IStreamControlStrategy
    {
        private readonly ILogger log;
        private readonly Uri uri;

        private RtpFrameBuilder frameBuilder;
        private readonly MediaType mediaType;
        private readonly User user;
        private readonly TransportInfo transportInfo;
        private RTSP rtsp;

        private IStreamTransportStrategy transportStrategy;
        private RTCP rtcp;
        private RTSPKeepAlive rtspKeepAlive;

        /// <summary>
        /// Becomes 1 on the first Stop through Interlocked.Exchange, so any later or concurrent
        /// Stop returns at once.
        /// </summary>
        private int disposed = 0;

        public event OnDescribe onDescribe;


        private object lockerObj = new object();

        public RTSPControlStrategy(Uri uri, MediaType mediaType, User user, TransportInfo transportInfo, IStreamTransportStrategy transportStrategy, RtpFrameBuilder frameBuilder, ILogger log)
        {
            this.uri = uri;
            this.mediaType = mediaType;
            this.user = user;
            this.log = log;
            this.transportInfo = transportInfo;
            this.frameBuilder = frameBuilder;
            this.transportStrategy = transportStrategy;
        }

        public async Task Start()
        {
            try
            {
                log.Debug("RTSPControlStrategy : Start - RTSP to {0} {1}", uri, mediaType);

                // Stays 80 only when transportStrategy is null, because the null-conditional call
                // then skips TryCreateUdpSocket and its out assignment.
                int clientPort = 80;

                // The UDP socket is bound from PortRange whenever a transport strategy exists,
                // even for TCP or HTTP modes, and its port is what RTSP advertises as the client
                // port.
                transportStrategy?.SetSocket(SocketUtils.TryCreateUdpSocket(transportInfo.PortRange, out clientPort));
                

                ISocketWrap wrap;

                // if https:// is given - use ssl stream 
                if(uri.Scheme == "https")
                {
                    // Only the exact scheme "https" selects the SSL wrapper; every other scheme
                    // uses the plain socket wrapper.
                    wrap = new SslSocketWrap(log, uri, user);
                }
                else
                {
                    wrap = new SocketWrap(log, uri, user);
                }

                RtpFrameBuilder builder = null;

                // In interleaved modes RTP shares the RTSP connection, so the receiver gets the
                // builder and a 1024 * 1024 = 1,048,576 byte buffer; otherwise it gets null and
                // handles only RTSP replies.
                if (transportInfo.ProtocolType == CommunicationProtocol.RTSP_HTTP || transportInfo.ProtocolType == CommunicationProtocol.RTSP_TCP)
                {
                    wrap.ReceiveBufferSize = 1024 * 1024;
                    builder = frameBuilder;
                }

                var receiver = new RTSPDeinterlivedReceiver(wrap, builder, log);

                if (transportInfo.ProtocolType == CommunicationProtocol.RTSP_HTTP)
                {
                    //RTSP_HTTP 
                    rtsp = new RTSP_HTTP(log, receiver, wrap, clientPort, transportInfo, mediaType == MediaType.AUDIO_BACK);
                }
                else
                {
                    // The last argument is true only for AUDIO_BACK, the only media type that
                    // later skips RTCP, transport start and keep-alive.
                    rtsp = new RTSP(log, receiver, wrap, clientPort, transportInfo, mediaType == MediaType.AUDIO_BACK);
                }

                await rtsp.Connect();

                // The OPTIONS reply is not inspected and is overwritten by the DESCRIBE reply on
                // the next line.
                var Response = await rtsp.OPTIONS(60 * 1000);

                //describe is encoding media data - extract the sps/pps and packets data uri.
                Response = await rtsp.DESCRIBE(60 * 1000);

                // A null DESCRIBE reply ends Start without throwing, so the caller sees no error
                // and no onDescribe event.
                if (Response == null)
                {
                    log.Write(LogLevel.DEBG, "RTSPControlStrategy : Start - fail {0} {1}", uri, mediaType);
                    return;
                }

                // Because && binds tighter than ||, each clause pairs one media type with its own
                // SDP section; asking for VIDEO from a source whose SDP has only audio throws
                // here.
                if (mediaType == MediaType.VIDEO && rtsp.controlSessionInfo?.videoMediaInfo == null ||
                    (mediaType == MediaType.AUDIO && rtsp.controlSessionInfo?.audioMediaInfo == null) ||
                    (mediaType == MediaType.AUDIO_BACK && rtsp.controlSessionInfo?.audioBackMediaInfo == null))
                {
                    throw new InvalidOperationException(
                        $"{Response} : controlSessionInfo is null, media type:{mediaType}");
                }

                // Subscribers receive the raw DESCRIBE reply before the builder is initialized and
                // before SETUP is sent.
                onDescribe?.Invoke(new StreamDescribeData(StreamDescribeData.DescribeType.RTSP_SDP, Response));

                // use sdp to initialize structures
                frameBuilder.Initialize(rtsp.controlSessionInfo);

                // send setup and get transport URI for the stream
                // use transport info to present receiver port 
                Response = await rtsp.SETUP(mediaType, 60 * 1000);

                if (mediaType != MediaType.AUDIO_BACK)
                {
                    // This can throw for MULTICAST when the SETUP reply carried no multicast
                    // address, which aborts Start before PLAY.
                    LogStreamInfo(transportInfo.ProtocolType, clientPort);

                    if (transportInfo.ProtocolType == CommunicationProtocol.UDP ||
                        transportInfo.ProtocolType == CommunicationProtocol.MULTICAST)
                    {
                        // RTCP uses the port after the RTP port, for example stream port 5000
                        // gives RTCP port 5001.
                        rtcp = new RTCP(uri.ToString(), rtsp.streamPort + 1) { log = log };
                        rtcp.Start();

                        transportStrategy?.Start(rtsp.multicastAddress, rtsp.streamPort);
                    }
                }

                Response = await rtsp.PLAY(60 * 1000);

                if (mediaType != MediaType.AUDIO_BACK)
                {
                    // The keep-alive interval is sessionTimeout * 1000, for example a 60 second
                    // session timeout gives 60000.
                    rtspKeepAlive = new RTSPKeepAlive(rtsp, uri.ToString(), rtsp.sessionTimeout * 1000, log);
                }

                log.Debug("RTSPControlStrategy : Play - RTSP connect to {0} {1}", uri, mediaType);
            }
            catch (Exception ex)
            {
                // The exception is rethrown after logging, and anything created before the failure
                // stays assigned until Stop releases it.
                log.Warn("RTSPControlStrategy :RTSP Start Stream failed {1} RTSP {0}", ex.Message, uri);
                throw;
            }
        }

        private void LogStreamInfo(CommunicationProtocol protocol, int clientPort)
        {
            string ProtoName = "Unknown";

            switch (protocol)
            {
                case CommunicationProtocol.RTSP_HTTP:
                    ProtoName = "HTTP/RTSP";
                    break;

                case CommunicationProtocol.RTSP_TCP:
                    ProtoName = "TCP/RTSP";
                    break;

                case CommunicationProtocol.UDP:
                    ProtoName = $"UNICAST/UDP [{clientPort}] ";
                    break;

                case CommunicationProtocol.MULTICAST:
                    ProtoName = $"MULTICAST [{rtsp.multicastAddress}:{rtsp.streamPort}]";

                    // we can throw this exception to notify the calling party
                    // so that they will ask a policy decission and not retry this.
                    if (rtsp.multicastAddress == null)
                    {
                        // The multicast label is already built, but this throw leaves the method
                        // before any media line is logged.
                        throw new Exception("No multicastAddress specified");
                    }

                    break;

                default:
                    // An unlisted protocol is only warned about and Start carries on with the
                    // "Unknown" label.
                    log.Warn($"RTSP Protocol {protocol} Not Supported");
                    break;
            }

            switch (mediaType)
            {
                case MediaType.VIDEO:
                    // The media info is not null here because Start has already thrown when the
                    // requested type's SDP section was missing.
                    log.Info("RTSPControlStrategy RTSP Start {0} Video {1} {2}/{3} {4}", ProtoName, rtsp.controlSessionInfo.videoMediaInfo.payload, (VideoEncodingType)rtsp.controlSessionInfo.videoMediaInfo.encoding, rtsp.controlSessionInfo.videoMediaInfo.sampleRate, rtsp.controlSessionInfo.videoMediaInfo.presentation);
                    break;

                case MediaType.AUDIO:
                    log.Info("RTSPControlStrategy RTSP Start {0} Audio {1} {2}/{3} {4}", ProtoName, rtsp.controlSessionInfo.audioMediaInfo.payload, (AudioEncodingType)rtsp.controlSessionInfo.audioMediaInfo.encoding, rtsp.controlSessionInfo.audioMediaInfo.sampleRate, rtsp.controlSessionInfo.audioMediaInfo.presentation);

                    break;

                case MediaType.AUDIO_BACK:
                    log.Info("RTSPControlStrategy RTSP Start {0} Audio {1} {2}/{3} {4}", ProtoName, rtsp.controlSessionInfo.audioBackMediaInfo.payload, (AudioEncodingType)rtsp.controlSessionInfo.audioBackMediaInfo.encoding, rtsp.controlSessionInfo.audioBackMediaInfo.sampleRate, rtsp.controlSessionInfo.audioBackMediaInfo.presentation);

                    break;
            }
        }

        /// <summary>
        /// Blocks on Connect and DESCRIBE through WaitForFinish. An ErrorException is logged and
        /// rethrown, any other exception is logged and null is returned, and the connection is
        /// closed in every case.
        /// </summary>
        public static ControlSessionInfo GetControlInfo(Uri uri, User user, ILogger log)
        {
            RTSP rtsp = null;
            try
            {
                var socketWrap = new SocketWrap(log, uri, user);
                var receiver = new RTSPDeinterlivedReceiver(socketWrap, null, log);
                // The client port 3000 and the UDP transport info are only used to build the RTSP
                // object, because this probe never sends SETUP.
                rtsp = new RTSP(log, receiver, socketWrap, 3000, new TransportInfo { ProtocolType = CommunicationProtocol.UDP }, false);
                log.Write(LogLevel.DEBG, "RTSPControlStrategy :GetControlInfo - RTSP connect to {0}", uri);
                rtsp.Connect().WaitForFinish();
                log.Write(LogLevel.DEBG, "RTSPControlStrategy :GetControlInfo - RTSP DESCRIBE {0}", uri);
                rtsp.DESCRIBE(60 *  1000).WaitForFinish();
                log.Debug("RTSPControlStrategy :GetControlInfo - DONE {0}", uri);
                return rtsp.controlSessionInfo;
            }
            catch (ErrorException err)
            {
                log.Warn("RTSPControlStrategy :RTSP Fail to get Media Headers {1} RTSP {0}", err.Message, uri);
                throw;
            }
            catch (Exception ex)
            {
                log.Warn("RTSPControlStrategy :RTSP Fail to get Media Headers {1} RTSP {0}", ex.Message, uri);
            }
            finally
            {
                // The finally block also runs after a successful return, so the socket is closed
                // while the returned session info is kept.
                rtsp?.Disconnect();
            }
            return null;
        }

        public async Task Stop()
        {
            if (Interlocked.Exchange(ref disposed, 1) == 1)
                return;

            log.Info($"RTSPControlStrategy :Dispose - {uri}");

            // one should not throw exception from place like this 
            // since it break the cleanup.
            try
            {
                // Each resource is released in its own try block so a failure in one still lets
                // the following ones be released.
                transportStrategy?.Dispose();
                transportStrategy = null;
            }
            catch (Exception ex)
            {
                log.Warn("RTSPControlStrategy :Stop fail to stop transportStrategy {1} RTSP {0}", ex.Message, uri);
            }

            try
            {
                rtcp?.Dispose();
                rtcp = null;
            }
            catch (Exception ex)
            {
                log.Warn("RTSPControlStrategy :Stop fail to stop rtcp  {1} RTSP {0}", ex.Message, uri);
            }

            try
            {
                // The keep-alive uses the rtsp object, so it is stopped before TEARDOWN and
                // Disconnect act on that connection.
                rtspKeepAlive?.Stop();
                rtspKeepAlive?.Dispose();
            }
            catch (Exception ex)
            {
                log.Warn("RTSPControlStrategy :Stop fail to stop rtspKeepAlive  {1} RTSP {0}", ex.Message, uri);
            }

            if (rtsp != null)
            {
                try
                {
                    // if it is not "connected" it wont response to TEARDOWN from client
                    // and will cause executing "return" due to "404 Session Not Found"
                    if (rtsp.IsConnected)
                    {
                        // The TEARDOWN timeout argument is 1000, much shorter than the 60 * 1000
                        // used for the requests in Start.
                        await rtsp.TEARDOWN(1000);
                    }
                }
                catch (Exception ex)
                {
                    log.Warn("RTSPControlStrategy :Stop fail to stop rtsp  {1} RTSP {0}", ex.Message, uri);
                }
                finally
                {
                    // Disconnect runs whether TEARDOWN succeeded, failed or was skipped, and
                    // clearing rtsp afterwards ends the session for good.
                    rtsp.Disconnect();
                    rtsp = null;
                }
            }
        }
    }
}
