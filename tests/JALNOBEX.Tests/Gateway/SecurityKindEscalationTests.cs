/*
 * Starts an HttpListener on a free loopback port that answers each request with the next scripted
 * reply. It then calls BaseWCFClient.DispatchAsync through a small subclass whose callback makes a
 * real HTTP request and notes the channel's security kind before each attempt. The recorded kinds
 * show how DispatchAsync moves between Message, Transport and MessageWithRequestTimestamp after a
 * 401 or an ONVIF NotAuthorized fault. They also show how often it calls Reset and when it gives
 * up with OperationFaultException. xUnit builds a new instance per test, so each test gets its own
 * listener and script, closed in Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Onvif.WCF;
using JALNOBEX.Provider.ONVIF;
using JALNOBEX.WCF.Common;
using Xunit;

namespace JALNOBEX.Tests.Gateway
{
    /// <summary>
    /// Drives BaseWCFClient.DispatchAsync against a local HTTP server that answers each call with
    /// the next scripted status (401, 400 with an ONVIF fault, 200), and records the security kind
    /// the channel had on every attempt.
    /// </summary>
    public class SecurityKindEscalationTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Replies in the order requests arrive. Serve dequeues one per request, and an empty queue
        /// gives 500.
        /// </summary>
        private readonly ConcurrentQueue<Action<HttpListenerResponse>> script = new ConcurrentQueue<Action<HttpListenerResponse>>();
        private readonly string url;

        public SecurityKindEscalationTests()
        {
            // Binding port 0 lets the system pick a free port, which is released again for
            // HttpListener to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            url = $"http://127.0.0.1:{port}/onvif/device_service/";
            listener.Prefixes.Add(url);
            listener.Start();
            // The serving loop runs in the background for the test's lifetime.
            Task.Run(Serve);
        }

        public void Dispose()
        {
            // Closing the listener makes the pending GetContextAsync throw, which ends Serve.
            listener.Close();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    // Reached once Dispose has closed the listener.
                    return;
                }
                Action<HttpListenerResponse> answer;
                if (!script.TryDequeue(out answer))
                    answer = Status(500);
                answer(context.Response);
                // Closing the response sends it, with no body unless the scripted reply wrote one.
                context.Response.Close();
            }
        }

        private static Action<HttpListenerResponse> Status(int status)
        {
            return response => response.StatusCode = status;
        }

        /// <summary>
        /// Builds a SOAP 1.2 fault with status 400 whose subcode is ter: plus the given name. This
        /// lets a test choose between an authorization fault and any other fault.
        /// </summary>
        private static Action<HttpListenerResponse> Fault(string subcode)
        {
            return response =>
            {
                var body = Encoding.UTF8.GetBytes(
                    "<env:Envelope xmlns:env=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ter=\"http://www.onvif.org/ver10/error\">" +
                    "<env:Body><env:Fault><env:Code><env:Value>env:Sender</env:Value><env:Subcode><env:Value>ter:" + subcode + "</env:Value></env:Subcode></env:Code>" +
                    "<env:Reason><env:Text xml:lang=\"en\">Sender not Authorized</env:Text></env:Reason></env:Fault></env:Body></env:Envelope>");
                response.StatusCode = 400;
                response.ContentType = "application/soap+xml; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            };
        }

        private class FakeChannel : BaseWCFClient.IWCFChannel<object>
        {
            public object Channel => this;
            public CommunicationState State { get; private set; } = CommunicationState.Opened;
            /// <summary>
            /// Settable so DispatchAsync can switch the kind between attempts; the tests read it
            /// back.
            /// </summary>
            public WcfSecurity Security { get; set; }
            public void Open() { State = CommunicationState.Opened; }
            public void Close() { State = CommunicationState.Closed; }
            public void Abort() { State = CommunicationState.Closed; }
        }

        private class Client : BaseWCFClient
        {
            /// <summary>
            /// Counts Reset calls, which in these tests come with each change of security kind.
            /// </summary>
            public int Resets;

            public Client()
            {
                // Fixed connection data for the base class. The requests themselves go to the
                // listener's URL inside the callbacks.
                connectionData = new ConnectionData(new JALNOBEX.Common.Types.EndPoint(false, "127.0.0.1", 80), "admin", "admin");
            }

            protected override void Reset()
            {
                Resets++;
            }

            public Task Call(IWCFChannel<object> channel, Func<object, Task> func)
            {
                // Exposes the protected DispatchAsync under a device information operation name.
                return DispatchAsync(channel, func, "GetDeviceInformation");
            }
        }

        /// <summary>
        /// Runs one call and returns the kinds seen, one per HTTP attempt.
        /// </summary>
        private async Task<List<SecurityKind>> Run(Client client, FakeChannel channel)
        {
            var kinds = new List<SecurityKind>();
            // DispatchAsync may run this callback several times. Each run records the kind it sees
            // and then makes one request; a 4xx or 5xx status makes GetResponseAsync throw a
            // WebException for DispatchAsync to handle.
            await client.Call(channel, async _ =>
            {
                kinds.Add(channel.Security.Kind);
                var request = (HttpWebRequest)WebRequest.Create(url);
                using (await request.GetResponseAsync())
                {
                }
            });
            return kinds;
        }

        [Fact]
        public async Task Unauthorized401MovesToTransportThenNotAuthorizedFaultToMessageWithTimestamp()
        {
            // Three replies, one per expected attempt.
            script.Enqueue(Status(401));
            script.Enqueue(Fault("NotAuthorized"));
            script.Enqueue(Status(200));
            var client = new Client();
            var channel = new FakeChannel { Security = new WcfSecurity() };

            var kinds = await Run(client, channel);

            // A default WcfSecurity starts at Message. The 401 moves it to Transport, the
            // NotAuthorized fault moves it to MessageWithRequestTimestamp, and the 200 ends the
            // call.
            Assert.Equal(new List<SecurityKind> { SecurityKind.Message, SecurityKind.Transport, SecurityKind.MessageWithRequestTimestamp }, kinds);
            Assert.Equal(SecurityKind.MessageWithRequestTimestamp, channel.Security.Kind);
            // One Reset per change of kind.
            Assert.Equal(2, client.Resets);
        }

        [Fact]
        public async Task NotAuthorizedFaultOnAnotherKindMovesToMessageAndStopsThere()
        {
            script.Enqueue(Fault("NotAuthorized"));
            script.Enqueue(Fault("NotAuthorized"));
            var client = new Client();
            var channel = new FakeChannel { Security = new WcfSecurity { Kind = SecurityKind.None } };
            var kinds = new List<SecurityKind>();

            var ex = await Assert.ThrowsAsync<OperationFaultException>(() => client.Call(channel, async _ =>
            {
                kinds.Add(channel.Security.Kind);
                using (await ((HttpWebRequest)WebRequest.Create(url)).GetResponseAsync())
                {
                }
            }));

            // From None, a NotAuthorized fault moves the kind to Message. The same fault on
            // Message is not retried and surfaces as OperationFaultException carrying
            // NotAuthorized.
            Assert.Equal(new List<SecurityKind> { SecurityKind.None, SecurityKind.Message }, kinds);
            Assert.Equal(SecurityKind.Message, channel.Security.Kind);
            Assert.Equal(1, client.Resets);
            Assert.Equal(ErrorCodes.NotAuthorized, ex.ErrorCode);
        }

        [Fact]
        public async Task Unauthorized401OnTransportIsFinal()
        {
            script.Enqueue(Status(401));
            var client = new Client();
            var channel = new FakeChannel { Security = new WcfSecurity { Kind = SecurityKind.Transport } };
            var kinds = new List<SecurityKind>();

            await Assert.ThrowsAsync<OperationFaultException>(() => client.Call(channel, async _ =>
            {
                kinds.Add(channel.Security.Kind);
                using (await ((HttpWebRequest)WebRequest.Create(url)).GetResponseAsync())
                {
                }
            }));

            // A 401 on Transport is not retried, and the kind is left as it was.
            Assert.Equal(new List<SecurityKind> { SecurityKind.Transport }, kinds);
            Assert.Equal(0, client.Resets);
        }

        [Fact]
        public async Task DeviceThatKeepsRefusingEndsAfterTheKindsAreTried()
        {
            // The device answers 401 to the message kinds and a NotAuthorized fault to Transport, every time.
            var client = new Client();
            var channel = new FakeChannel { Security = new WcfSecurity() };
            var kinds = new List<SecurityKind>();

            var call = client.Call(channel, async _ =>
            {
                kinds.Add(channel.Security.Kind);
                // A client still retrying after ten attempts never stops: park it so the timeout below
                // reports it, rather than letting thousands of nested retries unwind and overflow the stack.
                if (kinds.Count > 10)
                    await Task.Delay(-1);
                // The reply is queued here, inside the callback, so every attempt gets a reply
                // chosen by the kind it is made with.
                script.Enqueue(channel.Security.Kind == SecurityKind.Transport ? Fault("NotAuthorized") : Status(401));
                using (await ((HttpWebRequest)WebRequest.Create(url)).GetResponseAsync())
                {
                }
            });

            // Fails if the call is still running after ten seconds, which would mean the kinds
            // kept cycling.
            Assert.Same(call, await Task.WhenAny(call, Task.Delay(TimeSpan.FromSeconds(10))));
            await Assert.ThrowsAsync<OperationFaultException>(() => call);
            // Each kind is tried once, in the same order as in the first test, before the refusal
            // is final.
            Assert.Equal(new List<SecurityKind> { SecurityKind.Message, SecurityKind.Transport, SecurityKind.MessageWithRequestTimestamp }, kinds);
            Assert.Equal(2, client.Resets);
        }

        [Fact]
        public async Task OtherFaultDoesNotChangeTheKind()
        {
            script.Enqueue(Fault("InvalidArgVal"));
            var client = new Client();
            var channel = new FakeChannel { Security = new WcfSecurity { Kind = SecurityKind.Transport } };

            await Assert.ThrowsAsync<OperationFaultException>(() => Run(client, channel));

            // InvalidArgVal is not an authorization fault, so the kind stays at Transport and no
            // Reset happens.
            Assert.Equal(SecurityKind.Transport, channel.Security.Kind);
            Assert.Equal(0, client.Resets);
        }
    }
}
