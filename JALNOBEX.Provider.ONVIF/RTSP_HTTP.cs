/*
 * Runs RTSP over an HTTP tunnel made of two connections that share one x-sessioncookie value. The
 * inherited socket sends an HTTP GET and then receives the RTSP responses. sendSocketWrap carries
 * an HTTP POST, and SendRequest writes every RTSP request onto it base64-encoded. Connect opens
 * the POST connection, then the base connection, sends the GET and waits for its reply, and only
 * then sends the POST header, all within CommandTimeout.
 */
using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Log;
using JALNOBEX.Provider.ONVIF.Stream.ControlStrategy;
using JALNOBEX.Utilities;

namespace JALNOBEX.Provider.ONVIF
{
    public class RTSP_HTTP : RTSP
    {
        /// <summary>
        /// Second connection of the tunnel, built from the given socket wrapper and of the same
        /// kind, SSL or plain.
        /// </summary>
        public readonly ISocketWrap sendSocketWrap;
        private String targetHost;
        private String requestUri;
        private string sessioncookie;

        public RTSP_HTTP(
            ILogger log,
            RTSPDeinterlivedReceiver rtspReceiver,
            ISocketWrap socketWrap,
            int clientpPort,
            TransportInfo transportInfo,
            bool isBackChannel = false)
            :base(log, rtspReceiver, socketWrap, clientpPort, transportInfo, isBackChannel)
        {
            // A new cookie for each instance ties the GET and POST connections together.
            sessioncookie = Guid.NewGuid().ToString();
            // Both are null when the socket wrapper has no source URI.
            targetHost = socketWrap.sourceUri?.Host.ToString();
            requestUri = socketWrap.sourceUri?.PathAndQuery;
            if (socketWrap is SslSocketWrap)
            {
                sendSocketWrap = new SslSocketWrap(log, socketWrap);
            }
            else
            {
                sendSocketWrap = new SocketWrap(log, socketWrap);
            }
        }

        protected override Uri GetSourceUri()
        {
            return new Uri(socketWrap.sourceUri.ToString().Replace("https://", "rtsp://").Replace("http://","rtsp://"));
        }

        public static String ToBase64Encode(String page)
        {
            return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(page));
        }

        /// <summary>
        /// Overrides the base send, so every RTSP request goes base64-encoded over the POST
        /// connection instead of the inherited socket.
        /// </summary>
        protected override async Task<bool> SendRequest(string page)
        {
            var content = RTSP_HTTP.ToBase64Encode(page);
            return await sendSocketWrap.SendAsync(content);
        }

        public async override Task<bool> Connect()
        {

            return await HttpConnect().TimeoutAfter(CommandTimeout, "RTSP HttpConnect");

        }
        private async Task<bool> HttpConnect()
        {
            //  Stream 1
            if (!await _Connect(sendSocketWrap))
            {
                return false;
            }

            if (!await base.Connect())
            {
                return false;
            }

            // Http Tunnel
            await DispachHttpGetHeader();
            await DispachHttpPostHeader();

            return true;
        }

        /// <summary>
        /// Errors from disposing the send connection are ignored, so the base connection is still
        /// closed.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                sendSocketWrap?.Dispose();
            }
            catch(Exception) { }
            base.Disconnect();
        }

        /// <summary>
        /// Calls base.SendRequest to send this header unencoded on the inherited socket, then waits
        /// up to 60 seconds for the HTTP reply. CSeq uses the same counter as RTSP requests.
        /// </summary>
        private async Task<String> DispachHttpGetHeader()
        {

            StringBuilder sb = new StringBuilder(128);
            sb.AppendFormat($"GET {requestUri} HTTP/1.1\r\n");       
            sb.AppendFormat("CSeq: {0}\r\n", CmdSeq++);
            sb.AppendFormat($"Host: {targetHost}\r\n");
            sb.AppendFormat($"x-sessioncookie: {sessioncookie}\r\n");
            sb.AppendFormat("Accept: application/x-rtsp-tunnelled\r\n");
            sb.AppendFormat("Pragma: no-cache\r\n");
            sb.AppendFormat("Cache-Control: no-cache\r\n");
            sb.AppendLine();

            await base.SendRequest(sb.ToString());
            return await ReceiveResponce(TimeSpan.FromSeconds(60));
        }

        /// <summary>
        /// Sends only the header and reads no reply. Later SendRequest calls write onto this same
        /// connection.
        /// </summary>
        private async Task DispachHttpPostHeader()
        {
            StringBuilder sb = new StringBuilder(128);

            sb.AppendFormat($"POST {requestUri} HTTP/1.1\r\n");
            sb.AppendFormat("CSeq: {0}\r\n", CmdSeq++);
            sb.AppendFormat($"Host: {targetHost}\r\n");
            sb.AppendFormat($"x-sessioncookie: {sessioncookie}\r\n");
            sb.AppendFormat($"Content-Type: application/x-rtsp-tunnelled\r\n");
            sb.AppendFormat("Pragma: no-cache\r\n");
            sb.AppendFormat("Cache-Control: no-cache\r\n");
            sb.AppendFormat("Content-Length: 32767\r\n");
            sb.AppendFormat("Expires: Sun, 9 Jan 1972 00:00:00 GMT\r\n");
            sb.AppendLine();

            await sendSocketWrap.SendAsync(sb.ToString());
        }
    }
}
