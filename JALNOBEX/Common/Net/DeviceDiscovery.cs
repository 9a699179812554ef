/*
 * Finds devices by sending one WS-Discovery Probe per host over unicast UDP and collecting the
 * ProbeMatch entries of the replies. ProbeDevice runs ProbeHost for every host at once and
 * flattens the lists it gets back. ProbeHost builds the Probe with CreateProbe under a fresh
 * message id, sends it, and keeps receiving until its time-out elapses or the socket reports an
 * error. Each datagram goes to ReadProbeMatches, which drops unparsable XML and replies that
 * relate to another id. It turns each match into a DeviceDiscoveryInfo with the help of Split and
 * ScopeValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EndPoint = JALNOBEX.Common.Types.EndPoint;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Discovery;

namespace JALNOBEX.Common.Net
{
    /// <summary>
    /// WS-Discovery by unicast: sends a Probe to UDP port 3702 of each host and reads the
    /// ProbeMatches that come back into DeviceDiscoveryInfo. A host that does not answer within the
    /// time-out gives nothing.
    /// </summary>
    public static class DeviceDiscovery
    {
        public const int DiscoveryPort = 3702;

        private static readonly XNamespace soap = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace wsa = "http://schemas.xmlsoap.org/ws/2004/08/addressing";
        private static readonly XNamespace wsd = "http://schemas.xmlsoap.org/ws/2005/04/discovery";
        private static readonly XNamespace dn = "http://www.onvif.org/ver10/network/wsdl";

        private const string NameScope = "onvif://www.onvif.org/name/";
        private const string HardwareScope = "onvif://www.onvif.org/hardware/";

        public static async Task<DeviceDiscoveryInfo[]> ProbeDevice(string[] hosts, int timeoutMilliseconds = 3000)
        {
            // The probes run concurrently, so the whole call takes about one time-out rather than
            // one per host; the lazy Select starts the tasks when WhenAll enumerates it.
            var probes = hosts.Select(host => ProbeHost(host, timeoutMilliseconds));
            return (await Task.WhenAll(probes)).SelectMany(found => found).ToArray();
        }

        private static async Task<List<DeviceDiscoveryInfo>> ProbeHost(string host, int timeoutMilliseconds)
        {
            var found = new List<DeviceDiscoveryInfo>();
            // A new id for each probe lets ReadProbeMatches tell replies to this probe from others
            // through RelatesTo.
            string messageId = "uuid:" + Guid.NewGuid();
            byte[] probe = Encoding.UTF8.GetBytes(CreateProbe(messageId).ToString(SaveOptions.DisableFormatting));

            // The socket's address family follows the host's IP version, so an IPv6 host is sent
            // to from an IPv6 socket.
            using (var client = new UdpClient(host.GetIpVersion() == IPVersion.IPv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork))
            {
                await client.SendAsync(probe, probe.Length, host, DiscoveryPort);
                // The delay is created once, so every reply shares one window instead of
                // restarting it; with 3000 ms, a reply at 2900 ms still counts and the loop ends
                // at 3000.
                Task timeout = Task.Delay(timeoutMilliseconds);
                while (true)
                {
                    Task<UdpReceiveResult> receive = client.ReceiveAsync();
                    if (await Task.WhenAny(receive, timeout) == timeout)
                        break;
                    UdpReceiveResult result;
                    try
                    {
                        result = await receive;
                    }
                    catch (SocketException)
                    {
                        // The host refused the port: no device listens there.
                        break;
                    }
                    // One host may answer with several datagrams, so the loop goes on waiting
                    // after each; a datagram with nothing usable adds nothing.
                    found.AddRange(ReadProbeMatches(result.Buffer, messageId));
                }
            }
            return found;
        }

        private static XDocument CreateProbe(string messageId)
        {
            return new XDocument(
                new XElement(soap + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "s", soap),
                    new XAttribute(XNamespace.Xmlns + "a", wsa),
                    new XAttribute(XNamespace.Xmlns + "d", wsd),
                    new XAttribute(XNamespace.Xmlns + "dn", dn),
                    new XElement(soap + "Header",
                        new XElement(wsa + "Action", wsd.NamespaceName + "/Probe"),
                        new XElement(wsa + "MessageID", messageId),
                        new XElement(wsa + "To", "urn:schemas-xmlsoap-org:ws:2005:04:discovery")),
                    new XElement(soap + "Body",
                        new XElement(wsd + "Probe",
                            new XElement(wsd + "Types", "dn:NetworkVideoTransmitter")))));
        }

        private static IEnumerable<DeviceDiscoveryInfo> ReadProbeMatches(byte[] buffer, string messageId)
        {
            XDocument reply;
            try
            {
                reply = XDocument.Parse(Encoding.UTF8.GetString(buffer));
            }
            catch (System.Xml.XmlException)
            {
                yield break;
            }

            // Answers to another probe are not ours.
            string relatesTo = reply.Descendants(wsa + "RelatesTo").FirstOrDefault()?.Value;
            // A reply without RelatesTo is accepted; only a present id that differs after trimming
            // is skipped.
            if (relatesTo != null && relatesTo.Trim() != messageId)
                yield break;

            foreach (XElement match in reply.Descendants(wsd + "ProbeMatch"))
            {
                // Scopes and XAddrs are whitespace-separated lists; a missing element gives an
                // empty array.
                string[] scopes = Split(match.Element(wsd + "Scopes")?.Value);
                var info = new DeviceDiscoveryInfo
                {
                    Uuid = match.Element(wsa + "EndpointReference")?.Element(wsa + "Address")?.Value?.Trim() ?? string.Empty,
                    Scopes = scopes,
                    Name = ScopeValue(scopes, NameScope),
                    Hardware = ScopeValue(scopes, HardwareScope),
                    DeviceType = DiscoveryDeviceType.Device,
                    EndPoints = Split(match.Element(wsd + "XAddrs")?.Value)
                        .Select(address => Uri.TryCreate(address, UriKind.Absolute, out Uri uri) ? uri : null)
                        .Where(uri => uri != null)
                        .Select(uri => new EndPoint(uri.Scheme == Uri.UriSchemeHttps, uri.Host, uri.Port))
                        .ToArray()
                };
                yield return info;
            }
        }

        private static string[] Split(string value)
        {
            // Empty entries are removed, so runs of whitespace or a null value give no empty
            // strings.
            return (value ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string ScopeValue(string[] scopes, string prefix)
        {
            string scope = scopes.FirstOrDefault(s => s.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            // The prefix matches without regard to case and the rest is URL-unescaped:
            // "Front%20Door" after NameScope gives "Front Door". With no matching scope the result
            // is an empty string.
            return scope == null ? string.Empty : Uri.UnescapeDataString(scope.Substring(prefix.Length));
        }
    }
}
