// Stand-in for an ONVIF camera (a device these machines lack): the WS-Discovery side. It answers a
// unicast Probe on UDP (127.0.0.1:3702 unless told otherwise) with a ProbeMatch carrying the
// camera's current scopes, among them its name and hardware.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace OnvifCamera
{
    class Discovery
    {
        const string ProbeAction = "http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe";
        const string ProbeMatchesAction = "http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches";
        const string Anonymous = "http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous";

        readonly CameraState s;
        UdpClient udp;
        int messageNumber;

        public Discovery(CameraState state) { s = state; }

        /// <summary>Binds the UDP port; returns false (and the camera goes on without discovery) when it is taken.</summary>
        public bool Start(int port)
        {
            try
            {
                // Mono sets SO_REUSEADDR by default, which would let two cameras share the port and
                // split the probes between them; the first one keeps it instead.
                udp = new UdpClient(AddressFamily.InterNetwork);
                udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                udp.Client.Bind(new IPEndPoint(IPAddress.Loopback, port));
            }
            catch (SocketException e)
            {
                udp?.Close();
                Log.Line($"discovery off: cannot bind UDP 127.0.0.1:{port} ({e.Message})");
                return false;
            }
            new Thread(Loop) { IsBackground = true, Name = "discovery" }.Start();
            return true;
        }

        void Loop()
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try { data = udp.Receive(ref from); }
                catch (SocketException) { continue; }
                catch (ObjectDisposedException) { return; }
                try
                {
                    var reply = Answer(Encoding.UTF8.GetString(data), from);
                    if (reply != null) udp.Send(reply, reply.Length, from);
                }
                catch (Exception e)
                {
                    Log.Refused("Probe from " + from, "internal error: " + e.Message);
                }
            }
        }

        byte[] Answer(string text, IPEndPoint from)
        {
            XElement envelope;
            try { envelope = XElement.Parse(text); }
            catch (XmlException) { Log.Refused("UDP datagram from " + from, "not XML"); return null; }

            var probe = envelope.Element(Ns.S + "Body")?.Element(Ns.D + "Probe");
            var action = envelope.Element(Ns.S + "Header")?.Element(Ns.A + "Action")?.Value.Trim();
            if (probe == null || (action != null && action != ProbeAction))
            {
                Log.Refused("UDP datagram from " + from, "not a WS-Discovery Probe");
                return null;
            }

            string[] scopes;
            lock (s.Lock)
            {
                if (!s.Discoverable)
                {
                    Log.Refused("d:Probe from " + from, "camera is NonDiscoverable");
                    return null;
                }
                scopes = s.Scopes.Select(x => x.Item).ToArray();
            }
            if (!TypesMatch(probe.Element(Ns.D + "Types")) || !ScopesMatch(probe.Element(Ns.D + "Scopes"), scopes))
            {
                Log.Refused("d:Probe from " + from, "types or scopes do not match this camera");
                return null;
            }

            var relatesTo = envelope.Element(Ns.S + "Header")?.Element(Ns.A + "MessageID")?.Value.Trim();
            // InstanceId stays 1 on every run, whereas WS-Discovery has a device raise it each
            // time it restarts, so a client tracking AppSequence sees the same instance after a
            // restart. MessageNumber also starts again at 1 on each run.
            var reply = new XElement(Ns.S + "Envelope",
                new XAttribute(XNamespace.Xmlns + "s", Ns.S.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "a", Ns.A.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "d", Ns.D.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "dn", Ns.Dn.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "tds", Ns.Tds.NamespaceName),
                new XElement(Ns.S + "Header",
                    new XElement(Ns.A + "MessageID", "urn:uuid:" + Guid.NewGuid()),
                    relatesTo == null ? null : new XElement(Ns.A + "RelatesTo", relatesTo),
                    new XElement(Ns.A + "To", Anonymous),
                    new XElement(Ns.A + "Action", ProbeMatchesAction),
                    new XElement(Ns.D + "AppSequence", new XAttribute("InstanceId", 1),
                        new XAttribute("MessageNumber", Interlocked.Increment(ref messageNumber)))),
                new XElement(Ns.S + "Body",
                    new XElement(Ns.D + "ProbeMatches",
                        new XElement(Ns.D + "ProbeMatch",
                            new XElement(Ns.A + "EndpointReference", new XElement(Ns.A + "Address", "urn:uuid:" + s.DeviceUuid)),
                            new XElement(Ns.D + "Types", "dn:NetworkVideoTransmitter tds:Device"),
                            new XElement(Ns.D + "Scopes", string.Join(" ", scopes)),
                            new XElement(Ns.D + "XAddrs", s.XAddr("device_service")),
                            new XElement(Ns.D + "MetadataVersion", 1)))));
            Log.Served("d:Probe", "udp " + from);
            return Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>Every type the probe asks for must be dn:NetworkVideoTransmitter or tds:Device; none asked matches.</summary>
        static bool TypesMatch(XElement types)
        {
            if (types == null || string.IsNullOrWhiteSpace(types.Value)) return true;
            foreach (var qname in types.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = qname.Split(':');
                var ns = parts.Length == 2 ? types.GetNamespaceOfPrefix(parts[0]) : types.GetDefaultNamespace();
                var local = parts[parts.Length - 1];
                // A prefix the probe forgot to declare is forgiven: the local name alone decides then.
                if (ns == null || ns == XNamespace.None)
                {
                    if (local != "NetworkVideoTransmitter" && local != "Device") return false;
                }
                else if (ns + local != Ns.Dn + "NetworkVideoTransmitter" && ns + local != Ns.Tds + "Device")
                    return false;
            }
            return true;
        }

        /// <summary>RFC 3986 prefix matching (the default MatchBy): each probe scope must lead one of ours, segment-wise.</summary>
        static bool ScopesMatch(XElement probeScopes, string[] ours)
        {
            if (probeScopes == null || string.IsNullOrWhiteSpace(probeScopes.Value)) return true;
            var matchBy = (string)probeScopes.Attribute("MatchBy");
            if (matchBy != null && !matchBy.EndsWith("/rfc3986", StringComparison.Ordinal) && !matchBy.EndsWith("/strcmp0", StringComparison.Ordinal))
                return false;
            bool exact = matchBy != null && matchBy.EndsWith("/strcmp0", StringComparison.Ordinal);
            return probeScopes.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).All(wanted =>
                ours.Any(have => exact ? have == wanted
                    : have.StartsWith(wanted.TrimEnd('/'), StringComparison.OrdinalIgnoreCase)
                      && (have.Length == wanted.TrimEnd('/').Length || have[wanted.TrimEnd('/').Length] == '/')));
        }
    }
}
