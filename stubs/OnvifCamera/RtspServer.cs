// Stand-in for an ONVIF camera (a device these machines lack): the RTSP side. A TcpListener on
// 127.0.0.1 serves the stream URIs GetStreamUri hands out (rtsp://127.0.0.1:<RTSP port>/<profile>):
// OPTIONS, DESCRIBE (digest-checked against the camera's users), SETUP (RTP interleaved on the
// RTSP connection, or UDP to the client's port), PLAY, GET_PARAMETER and TEARDOWN. The video is
// H.264 made here from the profile's encoder settings: real SPS and PPS, then an IDR slice and P
// slices at the encoder's frame rate whose bytes mean nothing (nothing decodes them).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace OnvifCamera
{
    class RtspServer
    {
        readonly CameraState s;
        TcpListener listener;

        public RtspServer(CameraState state) { s = state; }

        /// <summary>Listens on the RTSP port; returns false (and the camera goes on without RTSP) when it is taken.</summary>
        public bool Start()
        {
            try
            {
                listener = new TcpListener(IPAddress.Loopback, s.RtspPort);
                listener.Start();
            }
            catch (SocketException e)
            {
                Log.Line($"RTSP off: cannot listen on 127.0.0.1:{s.RtspPort} ({e.Message})");
                return false;
            }
            new Thread(Loop) { IsBackground = true, Name = "rtsp" }.Start();
            return true;
        }

        void Loop()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { continue; }
                catch (ObjectDisposedException) { return; }
                new Thread(new RtspConnection(s, client).Serve) { IsBackground = true, Name = "rtsp client" }.Start();
            }
        }
    }

    /// <summary>An RTSP reply other than 200, with the reason the console line gives.</summary>
    class RtspError : Exception
    {
        public readonly int Status;
        public readonly string Reason;
        public readonly string[] Headers;

        public RtspError(int status, string reason, string why, params string[] headers) : base(why)
        {
            Status = status;
            Reason = reason;
            Headers = headers;
        }
    }

    /// <summary>One client connection and its one session (one video track).</summary>
    class RtspConnection
    {
        const string Realm = "OnvifCamera";
        const int MaxPayload = 1400;
        /// <summary>Level 4.0 holds every resolution and frame rate the encoders offer (up to 1080p at 25).</summary>
        const int Level = 40;

        readonly CameraState s;
        readonly TcpClient client;
        readonly NetworkStream stream;
        /// <summary>Replies and interleaved packets share the connection; each goes out whole.</summary>
        readonly object write = new object();
        readonly string nonce = Guid.NewGuid().ToString("N");

        string session, trackUri;
        int channel;
        IPEndPoint udpTo;
        UdpClient udp;
        uint ssrc, timestamp;
        ushort seq;
        ManualResetEvent stop;

        public RtspConnection(CameraState state, TcpClient client)
        {
            s = state;
            this.client = client;
            stream = client.GetStream();
        }

        public void Serve()
        {
            try
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    if (line.Length == 0)
                        continue;
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    // Reading stops at the blank line after the headers. RTSP allows a
                    // Content-Length body on requests such as GET_PARAMETER and SET_PARAMETER, but
                    // no body is consumed here, so its text would be read as the next request
                    // line.
                    for (var h = reader.ReadLine(); !string.IsNullOrEmpty(h); h = reader.ReadLine())
                        if (h.IndexOf(':') > 0)
                            headers[h.Substring(0, h.IndexOf(':')).Trim()] = h.Substring(h.IndexOf(':') + 1).Trim();
                    Answer(line.Split(' '), headers);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                Stop();
                client.Close();
            }
        }

        void Answer(string[] request, Dictionary<string, string> headers)
        {
            headers.TryGetValue("CSeq", out var cseq);
            if (request.Length != 3 || request[2] != "RTSP/1.0" || !Uri.TryCreate(request[1], UriKind.Absolute, out var uri) || uri.Scheme != "rtsp")
            {
                Log.Refused("RTSP " + string.Join(" ", request), "not an RTSP/1.0 request");
                Reply(400, "Bad Request", cseq, null);
                return;
            }
            var method = request[0];
            var label = $"RTSP {method} {uri.AbsolutePath}";
            try
            {
                string who, body = null;
                var reply = new List<string>();
                VideoEncoderConfig encoder = null;
                lock (s.Lock)
                {
                    who = method == "OPTIONS" ? "anonymous" : Authenticate(method, headers);
                    if (method != "OPTIONS")
                        encoder = Encoder(uri.AbsolutePath.Trim('/').Split('/')[0]);
                    if (method == "DESCRIBE")
                        body = Sdp(encoder);
                }
                if (method == "PLAY" || method == "GET_PARAMETER" || method == "TEARDOWN")
                {
                    if (session == null || !headers.TryGetValue("Session", out var id) || id.Split(';')[0].Trim() != session)
                        throw new RtspError(454, "Session Not Found", "no such session on this connection");
                    reply.Add("Session: " + session);
                }
                switch (method)
                {
                    case "OPTIONS":
                        reply.Add("Public: OPTIONS, DESCRIBE, SETUP, PLAY, GET_PARAMETER, TEARDOWN");
                        break;
                    case "DESCRIBE":
                        reply.Add($"Content-Base: {uri.GetLeftPart(UriPartial.Path).TrimEnd('/')}/");
                        reply.Add("Content-Type: application/sdp");
                        break;
                    case "SETUP":
                        reply.Add("Transport: " + Setup(headers.TryGetValue("Transport", out var transport) ? transport : ""));
                        // The timeout is announced, but no timer enforces it. The session ends
                        // only at TEARDOWN, at a new SETUP or when the connection closes, whereas
                        // RTSP lets a server drop a session that gets no keep-alive within the
                        // timeout.
                        reply.Add($"Session: {session};timeout={(int)encoder.SessionTimeout.TotalSeconds}");
                        trackUri = uri.ToString();
                        label += udpTo != null ? $" UDP to {udpTo}" : $" interleaved {channel}-{channel + 1}";
                        break;
                    case "PLAY":
                        reply.Add("Range: npt=0.000-");
                        reply.Add($"RTP-Info: url={trackUri};seq={seq};rtptime={timestamp}");
                        break;
                    case "GET_PARAMETER":
                        break;
                    case "TEARDOWN":
                        Stop();
                        session = null;
                        break;
                    default:
                        // PAUSE, RECORD, ANNOUNCE, SET_PARAMETER and REDIRECT end here with 501,
                        // although RFC 2326 lists PAUSE as recommended for servers. A client can
                        // stop the stream only with TEARDOWN or by closing the connection.
                        throw new RtspError(501, "Not Implemented", "method not served");
                }
                Reply(200, "OK", cseq, body, reply.ToArray());
                Log.Served(label, who);
                if (method == "PLAY" && stop == null)
                    Play(encoder);
            }
            catch (RtspError e)
            {
                Log.Refused(label, e.Message);
                Reply(e.Status, e.Reason, cseq, null, e.Headers);
            }
            catch (Exception e) when (!(e is IOException) && !(e is ObjectDisposedException))
            {
                Log.Refused(label, "internal error: " + e.Message);
                Reply(500, "Internal Server Error", cseq, null);
            }
        }

        void Reply(int status, string reason, string cseq, string body, params string[] headers)
        {
            var text = new StringBuilder($"RTSP/1.0 {status} {reason}\r\nCSeq: {cseq}\r\n");
            foreach (var header in headers)
                text.Append(header).Append("\r\n");
            if (body != null)
                text.Append($"Content-Length: {body.Length}\r\n");
            var bytes = Encoding.ASCII.GetBytes(text.Append("\r\n").Append(body).ToString());
            lock (write)
                stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The user whose digest (RFC 2617, without qop) answers this connection's challenge:
        /// MD5(MD5(user:realm:password):nonce:MD5(method:uri)). Anything else gets the challenge.
        /// </summary>
        string Authenticate(string method, Dictionary<string, string> headers)
        {
            if (!headers.TryGetValue("Authorization", out var authorization) || !authorization.StartsWith("Digest ", StringComparison.OrdinalIgnoreCase))
                throw Challenge("no digest credentials, challenged");
            var fields = Regex.Matches(authorization, @"(\w+)=""([^""]*)""").Cast<Match>()
                .GroupBy(m => m.Groups[1].Value.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First().Groups[2].Value);
            string Field(string name) => fields.TryGetValue(name, out var value) ? value : "";
            var user = s.Users.FirstOrDefault(u => u.Name == Field("username"));
            if (user == null)
                throw Challenge($"unknown user '{Field("username")}'");
            if (Field("realm") != Realm || Field("nonce") != nonce)
                throw Challenge($"user '{user.Name}' answered another challenge");
            var expected = Md5(Md5($"{user.Name}:{Realm}:{user.Password ?? ""}") + $":{nonce}:" + Md5($"{method}:{Field("uri")}"));
            if (Field("response") != expected)
                throw Challenge($"wrong digest for user '{user.Name}'");
            return user.Name;
        }

        RtspError Challenge(string why) => new RtspError(401, "Unauthorized", why, $"WWW-Authenticate: Digest realm=\"{Realm}\", nonce=\"{nonce}\"");

        static string Md5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        VideoEncoderConfig Encoder(string profileToken)
        {
            var profile = s.Profiles.FirstOrDefault(p => p.Token == profileToken)
                ?? throw new RtspError(404, "Not Found", $"no profile '{profileToken}'");
            var encoder = s.VideoEncoderConfigs.FirstOrDefault(c => c.Token == profile.VideoEncoderConfig);
            if (encoder?.Encoding != "H264")
                throw new RtspError(415, "Unsupported Media Type", $"profile '{profileToken}' has no H.264 encoder");
            return encoder;
        }

        #region Media

        string Sdp(VideoEncoderConfig e)
        {
            var sps = Sps(e);
            return "v=0\r\n" +
                   $"o=- {nonce.Substring(0, 8)} 1 IN IP4 127.0.0.1\r\n" +
                   $"s={e.Name}\r\n" +
                   "c=IN IP4 0.0.0.0\r\n" +
                   "t=0 0\r\n" +
                   "a=control:*\r\n" +
                   "m=video 0 RTP/AVP 96\r\n" +
                   $"b=AS:{e.Bitrate}\r\n" +
                   "a=rtpmap:96 H264/90000\r\n" +
                   $"a=fmtp:96 packetization-mode=1;profile-level-id={sps[1]:X2}{sps[2]:X2}{sps[3]:X2};" +
                   $"sprop-parameter-sets={Convert.ToBase64String(sps)},{Convert.ToBase64String(Pps(e))}\r\n" +
                   "a=control:track1\r\n";
        }

        /// <summary>
        /// Sequence parameter set of the encoder's profile and size: frame numbers of 4 bits, picture
        /// order type 2, one reference frame, the size in macroblocks cropped to the picture.
        /// </summary>
        static byte[] Sps(VideoEncoderConfig e)
        {
            int profile = e.H264Profile == "High" ? 100 : e.H264Profile == "Baseline" ? 66 : 77;
            int width = (e.Width + 15) / 16, height = (e.Height + 15) / 16;
            int cropRight = width * 16 - e.Width, cropBottom = height * 16 - e.Height;
            return Nal(0x67, U(8, profile) + U(8, 0) + U(8, Level) + Ue(0)
                + (profile == 100 ? Ue(1) + Ue(0) + Ue(0) + "00" : "")
                + Ue(0) + Ue(2) + Ue(1) + "0" + Ue(width - 1) + Ue(height - 1) + "11"
                + (cropRight + cropBottom > 0 ? "1" + Ue(0) + Ue(cropRight / 2) + Ue(0) + Ue(cropBottom / 2) : "0")
                + "0");
        }

        /// <summary>Picture parameter set: CABAC except in Baseline, one slice group, deblocking control present.</summary>
        static byte[] Pps(VideoEncoderConfig e) =>
            Nal(0x68, Ue(0) + Ue(0) + (e.H264Profile == "Baseline" ? "0" : "1") + "0" + Ue(0) + Ue(0) + Ue(0)
                + "000" + Ue(0) + Ue(0) + Ue(0) + "100");

        /// <summary>A NAL unit of the header byte and the bits given, closed by the RBSP stop bit.</summary>
        static byte[] Nal(byte header, string bits)
        {
            bits += "1";
            bits = bits.PadRight((bits.Length + 7) / 8 * 8, '0');
            return new[] { header }.Concat(Enumerable.Range(0, bits.Length / 8).Select(i => Convert.ToByte(bits.Substring(i * 8, 8), 2))).ToArray();
        }

        static string U(int bits, int value) => Convert.ToString(value, 2).PadLeft(bits, '0');

        /// <summary>Exp-Golomb code of an unsigned value.</summary>
        static string Ue(int value)
        {
            var bits = Convert.ToString(value + 1, 2);
            return new string('0', bits.Length - 1) + bits;
        }

        /// <summary>
        /// RTP/AVP/TCP with interleaved channels, or RTP/AVP to the client's port; the session gets
        /// its SSRC, first sequence number and first timestamp, at random.
        /// </summary>
        string Setup(string transport)
        {
            var interleaved = Regex.Match(transport, @"interleaved=(\d+)");
            var clientPort = Regex.Match(transport, @"client_port=(\d+)");
            if (transport.Contains("multicast") || (!interleaved.Success && !clientPort.Success))
                throw new RtspError(461, "Unsupported Transport", $"transport '{transport}' (unicast only, interleaved or client_port)");

            Stop();
            var random = Guid.NewGuid().ToByteArray();
            ssrc = BitConverter.ToUInt32(random, 0);
            seq = BitConverter.ToUInt16(random, 4);
            timestamp = BitConverter.ToUInt32(random, 8);
            session = BitConverter.ToUInt32(random, 12).ToString("X8");
            if (interleaved.Success)
            {
                channel = int.Parse(interleaved.Groups[1].Value);
                udpTo = null;
                // Channel + 1 is announced for RTCP, but no RTCP report is ever sent on it.
                return $"RTP/AVP/TCP;unicast;interleaved={channel}-{channel + 1};ssrc={ssrc:X8}";
            }
            udpTo = new IPEndPoint(((IPEndPoint)client.Client.RemoteEndPoint).Address, int.Parse(clientPort.Groups[1].Value));
            // The RTP socket sends from loopback, and nothing binds server_port + 1. As a result,
            // no RTCP is sent or received over UDP, whereas RTP sessions under RFC 3550 carry
            // periodic RTCP reports.
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            var serverPort = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            return $"RTP/AVP;unicast;client_port={udpTo.Port}-{udpTo.Port + 1};server_port={serverPort}-{serverPort + 1};ssrc={ssrc:X8}";
        }

        /// <summary>
        /// Sends one frame each 1/frame-rate second until stopped: an IDR slice first, then P slices
        /// of the bytes the encoder's bit rate gives one frame (the IDR twice that).
        /// </summary>
        void Play(VideoEncoderConfig e)
        {
            var rate = Math.Max(1, e.FrameRate);
            // Every P slice has the same size, the bit rate's share of one frame, and Quality
            // plays no part. For example, 4096 kbit/s at 25 frames gives 4096 * 1000 / 8 / 25 =
            // 20480 bytes, and the IDR gets 40960.
            var size = Math.Max(1, e.Bitrate * 1000 / 8 / rate);
            var stopped = stop = new ManualResetEvent(false);
            var to = udpTo;
            var socket = udp;
            var ch = (byte)channel;
            Action<byte[]> send = packet =>
            {
                if (to != null)
                {
                    socket.Send(packet, packet.Length, to);
                    return;
                }
                lock (write)
                {
                    stream.Write(new[] { (byte)'$', ch, (byte)(packet.Length >> 8), (byte)packet.Length }, 0, 4);
                    stream.Write(packet, 0, packet.Length);
                }
            };
            new Thread(() =>
            {
                var clock = Stopwatch.StartNew();
                try
                {
                    // Only the first frame is an IDR: every later one is a P slice, and GovLength
                    // is ignored, unlike an encoder that sends a keyframe every GovLength frames.
                    // SPS and PPS go only in the SDP and are never repeated in band.
                    for (var n = 0; !stopped.WaitOne((int)Math.Max(0, n * 1000L / rate - clock.ElapsedMilliseconds)); n++)
                    {
                        var nal = new byte[n == 0 ? 2 * size : size];
                        nal[0] = n == 0 ? (byte)0x65 : (byte)0x41;
                        for (var i = 1; i < nal.Length; i++)
                            nal[i] = (byte)(1 + (n + i) % 255);
                        SendFrame(nal, timestamp + (uint)(n * 90000L / rate), send);
                    }
                }
                catch (Exception x) when (x is IOException || x is SocketException || x is ObjectDisposedException)
                {
                    // The client went away; the connection's thread ends the session.
                }
            }) { IsBackground = true, Name = "rtp" }.Start();
        }

        /// <summary>One NAL unit in one packet, or in FU-A fragments when larger; the frame's last packet carries the marker.</summary>
        void SendFrame(byte[] nal, uint time, Action<byte[]> send)
        {
            if (nal.Length <= MaxPayload)
            {
                send(Packet(new byte[0], nal, 0, nal.Length, time, true));
                return;
            }
            for (var at = 1; at < nal.Length; at += MaxPayload - 2)
            {
                var count = Math.Min(MaxPayload - 2, nal.Length - at);
                var last = at + count == nal.Length;
                var fu = new[] { (byte)(nal[0] & 0xE0 | 28), (byte)((at == 1 ? 0x80 : 0) | (last ? 0x40 : 0) | nal[0] & 0x1F) };
                send(Packet(fu, nal, at, count, time, last));
            }
        }

        /// <summary>RTP version 2, payload type 96, the session's SSRC and next sequence number.</summary>
        byte[] Packet(byte[] prefix, byte[] data, int offset, int count, uint time, bool marker)
        {
            var packet = new byte[12 + prefix.Length + count];
            packet[0] = 0x80;
            packet[1] = (byte)((marker ? 0x80 : 0) | 96);
            packet[2] = (byte)(seq >> 8);
            packet[3] = (byte)seq++;
            for (var i = 0; i < 4; i++)
            {
                packet[4 + i] = (byte)(time >> (24 - 8 * i));
                packet[8 + i] = (byte)(ssrc >> (24 - 8 * i));
            }
            prefix.CopyTo(packet, 12);
            Buffer.BlockCopy(data, offset, packet, 12 + prefix.Length, count);
            return packet;
        }

        /// <summary>Ends the sending, if any, and the session's UDP socket.</summary>
        void Stop()
        {
            stop?.Set();
            stop = null;
            udp?.Close();
            udp = null;
        }

        #endregion
    }
}
