// Stand-in for an ONVIF camera (a device these machines lack): the HTTP side. An HttpListener on
// 127.0.0.1 takes SOAP 1.2 posts to the service addresses, checks the UsernameToken, and hands the
// body element to the handler registered for its name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace OnvifCamera
{
    /// <summary>One ONVIF service: its namespace, its address path and its capabilities element.</summary>
    interface IService
    {
        XNamespace Namespace { get; }
        string Path { get; }
        /// <summary>The service's Capabilities element, as GetServiceCapabilities and GetServices answer it.</summary>
        XElement Capabilities();
        void Register(SoapServer server);
    }

    class SoapServer
    {
        readonly CameraState state;
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<XName, Func<XElement, XElement>> handlers = new Dictionary<XName, Func<XElement, XElement>>();

        /// <summary>Operations answered without a UsernameToken. The provider asks only for the clock before it authenticates.</summary>
        readonly HashSet<XName> open = new HashSet<XName> { Ns.Tds + "GetSystemDateAndTime" };

        /// <summary>The address path of the request being handled (the event subscriptions live at their own paths).</summary>
        [ThreadStatic] public static string CurrentPath;

        public SoapServer(CameraState state)
        {
            this.state = state;
        }

        public void Add(XName operation, Func<XElement, XElement> handler) => handlers.Add(operation, handler);

        public IEnumerable<XName> Operations => handlers.Keys;

        public void Start()
        {
            listener.Prefixes.Add($"http://127.0.0.1:{state.Port}/");
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "http" }.Start();
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { if (!listener.IsListening) return; continue; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            var label = ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath;
            try
            {
                if (ctx.Request.HttpMethod != "POST" || !ctx.Request.Url.AbsolutePath.StartsWith("/onvif/", StringComparison.Ordinal))
                {
                    Log.Refused(label, "no SOAP service at this address");
                    Reply(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                    return;
                }

                XDocument doc;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    var text = reader.ReadToEnd();
                    try { doc = XDocument.Parse(text); }
                    catch (XmlException e) { throw new SoapFault(true, "Well-formed Error", "body is not XML: " + e.Message, Ns.Ter + "WellFormed"); }
                }

                var envelope = doc.Root;
                // A root that is not a SOAP 1.2 Envelope gets a fault with Code s:Sender and HTTP
                // 400 here, while SOAP 1.2 itself specifies the env:VersionMismatch code for a
                // wrong envelope namespace.
                if (envelope.Name != Ns.S + "Envelope")
                    throw new SoapFault(true, "Wrong SOAP version", "not a SOAP 1.2 envelope: " + envelope.Name);
                var header = envelope.Element(Ns.S + "Header");
                var request = envelope.Element(Ns.S + "Body")?.Elements().FirstOrDefault();
                if (request == null)
                    throw SoapFault.InvalidArg("InvalidArgs", "empty SOAP body");
                label = Ns.Label(request.Name);

                if (!handlers.TryGetValue(request.Name, out var handler))
                    throw SoapFault.NotSupported("no handler for " + request.Name);

                XElement response;
                string who;
                lock (state.Lock)
                {
                    CurrentPath = ctx.Request.Url.AbsolutePath;
                    who = open.Contains(request.Name) ? "anonymous" : UsernameToken.Authenticate(header, state.Users).Name;
                    response = handler(request);
                }
                Reply(ctx, 200, "application/soap+xml; charset=utf-8", Envelope(ReplyHeader(header, request), response));
                Log.Served(label, who);
            }
            catch (SoapFault f)
            {
                Log.Refused(label, string.Join(" / ", f.Subcodes.Select(Ns.Label)) + " - " + f.Why);
                TryReply(ctx, f.Sender ? 400 : 500, Envelope(null, Fault(f)));
            }
            catch (Exception e)
            {
                Log.Refused(label, "internal error: " + e.Message);
                TryReply(ctx, 500, Envelope(null, Fault(new SoapFault(false, "Internal error", e.Message))));
            }
        }

        /// <summary>WS-Addressing requests (the event client uses them) get Action and RelatesTo back.</summary>
        static XElement ReplyHeader(XElement header, XElement request)
        {
            var messageId = header?.Element(Ns.Wsa + "MessageID")?.Value;
            if (messageId == null) return null;
            var action = header.Element(Ns.Wsa + "Action")?.Value ?? request.Name.NamespaceName + "/" + request.Name.LocalName;
            action = action.EndsWith("Request", StringComparison.Ordinal) ? action.Substring(0, action.Length - 7) + "Response" : action + "Response";
            return new XElement(Ns.S + "Header",
                new XElement(Ns.Wsa + "Action", action),
                new XElement(Ns.Wsa + "RelatesTo", messageId));
        }

        static XElement Fault(SoapFault f)
        {
            // Subcodes nest: Code/Value, Code/Subcode/Value, Code/Subcode/Subcode/Value...
            XElement subcode = null;
            foreach (var sub in f.Subcodes.Reverse())
                subcode = new XElement(Ns.S + "Subcode", new XElement(Ns.S + "Value", Ns.Label(sub)), subcode);
            return new XElement(Ns.S + "Fault",
                new XElement(Ns.S + "Code", new XElement(Ns.S + "Value", f.Sender ? "s:Sender" : "s:Receiver"), subcode),
                new XElement(Ns.S + "Reason",
                    new XElement(Ns.S + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), f.Message)));
        }

        static byte[] Envelope(XElement header, XElement body)
        {
            var envelope = new XElement(Ns.S + "Envelope", Ns.Declarations(), header, new XElement(Ns.S + "Body", body));
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                    new XDocument(envelope).Save(writer);
                return stream.ToArray();
            }
        }

        static void TryReply(HttpListenerContext ctx, int status, byte[] body)
        {
            try { Reply(ctx, status, "application/soap+xml; charset=utf-8", body); }
            catch (Exception) { }
        }

        static void Reply(HttpListenerContext ctx, int status, string contentType, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.OutputStream.Close();
        }
    }

    /// <summary>The console lines: one per request served, one per request refused.</summary>
    static class Log
    {
        static readonly object sync = new object();

        public static void Served(string operation, string who) => Line($"served  {operation} ({who})");

        public static void Refused(string operation, string why) => Line($"refused {operation}: {why}");

        public static void Line(string text)
        {
            lock (sync)
            {
                // A closed stdout must not take the camera down.
                try
                {
                    Console.Out.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {text}");
                    Console.Out.Flush();
                }
                catch (IOException) { }
            }
        }
    }
}
