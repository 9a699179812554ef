using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Log;

namespace JALNOBEX.Provider.ONVIF
{
    /// <summary>
    /// TCP connection to the host and port of a source URI (RTSP 554, HTTP 80, HTTPS 443 when the
    /// URI has none), read and written through a stream.
    /// </summary>
    public class SocketWrap : ISocketWrap
    {
        protected readonly ILogger log;
        private Socket socket;
        private System.IO.Stream stream;
        private byte[] receiveBuffer;
        private byte[] eventBuffer;
        private int eventOffset;
        private int eventSize;
        private int disposed = 0;

        public User user { get; private set; }
        public Uri sourceUri { get; private set; }
        public int ReceiveBufferSize { get; set; } = 64 * 1024;
        public bool Connected => socket != null && socket.Connected;

        public SocketWrap(ILogger log, Uri uri, User user)
        {
            this.log = log ?? new NullLog();
            this.sourceUri = uri;
            this.user = user;
        }

        /// <summary>
        /// A second connection to the same source and with the same user as another wrap, as the
        /// HTTP tunnel needs one connection for each direction.
        /// </summary>
        public SocketWrap(ILogger log, ISocketWrap other)
            : this(log, other.sourceUri, other.user)
        {
        }

        protected virtual int DefaultPort
        {
            get
            {
                switch (sourceUri.Scheme.ToLowerInvariant())
                {
                    case "http":
                        return 80;
                    case "https":
                        return 443;
                    default:
                        return 554;
                }
            }
        }

        /// <summary>
        /// The stream the connection reads and writes; SslSocketWrap puts TLS over it.
        /// </summary>
        protected virtual Task<System.IO.Stream> CreateStream(NetworkStream networkStream)
        {
            return Task.FromResult<System.IO.Stream>(networkStream);
        }

        public async Task<bool> ConnectAsync(int timeOut)
        {
            var port = sourceUri.IsDefaultPort || sourceUri.Port <= 0 ? DefaultPort : sourceUri.Port;
            var tcp = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            try
            {
                var connect = Task.Factory.FromAsync(tcp.BeginConnect, tcp.EndConnect, sourceUri.Host, port, null);
                if (await Task.WhenAny(connect, Task.Delay(timeOut > 0 ? timeOut : System.Threading.Timeout.Infinite)) != connect)
                {
                    log.Warn($"SocketWrap - Connect to {sourceUri.Host}:{port} timed out after {timeOut} ms");
                    tcp.Close();
                    return false;
                }
                await connect;
                socket = tcp;
                stream = await CreateStream(new NetworkStream(tcp, true));
                return true;
            }
            catch (Exception ex)
            {
                log.Warn($"SocketWrap - Connect to {sourceUri.Host}:{port} failed {ex.Message}");
                tcp.Close();
                return false;
            }
        }

        public object InitializeReceiveFromAsync(OnCompleat onReceiveCompleat)
        {
            return onReceiveCompleat;
        }

        /// <summary>
        /// Reads into the given buffer, or into the one set by SetBuffer when buffer is null, and
        /// reports the result through the callback from InitializeReceiveFromAsync. Always pending.
        /// </summary>
        public bool ReceiveFromAsync(object privateToken, object userToken, byte[] _buffer, int _offset, int _size)
        {
            var onCompleat = (OnCompleat)privateToken;
            if (_buffer != null)
                SetBuffer(_buffer, _offset, _size);
            ReceiveAsync(eventBuffer, eventOffset, eventSize).ContinueWith(t =>
            {
                if (t.IsFaulted)
                    onCompleat(userToken, 0, t.Exception.GetBaseException().Message);
                else
                    onCompleat(userToken, t.Result, null);
            });
            return true;
        }

        public void SetTimeouts(int receiveTimeout, int sendTimeout)
        {
            if (receiveTimeout != -1)
                socket.ReceiveTimeout = receiveTimeout;
            if (sendTimeout != -1)
                socket.SendTimeout = sendTimeout;
        }

        public void SetBuffer(byte[] buffer, int offset, int size)
        {
            eventBuffer = buffer;
            eventOffset = offset;
            eventSize = size;
        }

        public Task<int> ReceiveToBufferAsync()
        {
            if (receiveBuffer == null || receiveBuffer.Length != ReceiveBufferSize)
                receiveBuffer = new byte[ReceiveBufferSize];
            return ReceiveAsync(receiveBuffer, 0, receiveBuffer.Length);
        }

        /// <summary>
        /// Returns 0 when the peer closed the connection or when size is 0.
        /// </summary>
        public Task<int> ReceiveAsync(byte[] buffer, int offset, int size)
        {
            if (size == 0)
                return Task.FromResult(0);
            return stream.ReadAsync(buffer, offset, size);
        }

        public Task<bool> SendAsync(string page)
        {
            var bytes = Encoding.UTF8.GetBytes(page);
            return SendAsync(bytes, 0, bytes.Length);
        }

        public async Task<bool> SendAsync(byte[] buffer, int offset, int size)
        {
            try
            {
                await stream.WriteAsync(buffer, offset, size);
                await stream.FlushAsync();
                return true;
            }
            catch (Exception ex)
            {
                log.Warn($"SocketWrap - Send to {sourceUri} failed {ex.Message}");
                return false;
            }
        }

        public void Dispose()
        {
            if (System.Threading.Interlocked.Exchange(ref disposed, 1) == 1)
                return;
            stream?.Dispose();
            socket?.Close();
        }
    }

    /// <summary>
    /// SocketWrap whose connection runs TLS (https:// sources).
    /// </summary>
    public class SslSocketWrap : SocketWrap
    {
        public SslSocketWrap(ILogger log, Uri uri, User user)
            : base(log, uri, user)
        {
        }

        public SslSocketWrap(ILogger log, ISocketWrap other)
            : base(log, other)
        {
        }

        protected override async Task<System.IO.Stream> CreateStream(NetworkStream networkStream)
        {
            var ssl = new SslStream(networkStream, false, AcceptCertificate);
            await ssl.AuthenticateAsClientAsync(sourceUri.Host);
            return ssl;
        }

        /// <summary>
        /// The application's rule for HTTPS: a valid certificate, or a self-signed one whose name
        /// matches the host.
        /// </summary>
        private bool AcceptCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (errors == SslPolicyErrors.None)
                return true;
            return errors == SslPolicyErrors.RemoteCertificateChainErrors
                && certificate != null
                && certificate.Subject == certificate.Issuer;
        }
    }
}
