/*
 * A one-shot local HTTP server for tests: the constructor picks a free loopback port, starts
 * listening, and queues a background task that serves exactly one request. That task reads the
 * request body, answers with a SOAP 1.2 envelope wrapped around the given body, and returns the
 * text it read. Callers send to Address and then read Request, which waits for that single
 * exchange to finish.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace JALNOBEX.Tests.Wcf
{
    /// <summary>
    /// One-shot HTTP endpoint on 127.0.0.1 that answers one SOAP 1.2 request with a fixed body and status and
    /// keeps the request it got.
    /// </summary>
    public sealed class SoapStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Task<string> request;

        public SoapStub(string replyBody, HttpStatusCode status = HttpStatusCode.OK, string envelopeNamespaces = "")
        {
            // Binding a TCP listener to port 0 makes the OS assign a free port, which is then
            // reused for the HTTP listener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            this.Address = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/onvif/service";
            probe.Stop();
            this.listener.Prefixes.Add(this.Address.Substring(0, this.Address.IndexOf("/onvif", StringComparison.Ordinal) + 1));
            this.listener.Start();
            this.request = Task.Run(() =>
            {
                // GetContext blocks until a request arrives, and no further GetContext follows, so
                // a second request is never served.
                var context = this.listener.GetContext();
                string text;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
                // envelopeNamespaces is inserted raw into the root start tag, letting replyBody
                // use prefixes it does not declare itself.
                var reply = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" " + envelopeNamespaces + "><s:Body>" + replyBody + "</s:Body></s:Envelope>");
                context.Response.StatusCode = (int)status;
                context.Response.ContentType = "application/soap+xml; charset=utf-8";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
                return text;
            });
        }

        public string Address { get; }

        /// <summary>
        /// Blocks until the one request has been answered, and rethrows as an AggregateException if
        /// the handler task failed.
        /// </summary>
        public string Request => this.request.Result;

        public void Dispose()
        {
            this.listener.Close();
        }
    }
}
