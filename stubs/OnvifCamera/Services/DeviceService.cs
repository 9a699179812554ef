// Stand-in for an ONVIF camera (a device these machines lack): the device service (tds) - clock,
// device information, services and capabilities, users, network, scopes, relays, aux commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using static OnvifCamera.Schema;

namespace OnvifCamera
{
    class DeviceService : IService
    {
        static readonly string[] UserLevels = { "Administrator", "Operator", "User", "Anonymous", "Extended" };
        const int MaxUsers = 16;

        readonly CameraState s;
        readonly Func<IEnumerable<IService>> services;

        public DeviceService(CameraState state, Func<IEnumerable<IService>> services)
        {
            s = state;
            this.services = services;
        }

        public XNamespace Namespace => Ns.Tds;
        public string Path => "device_service";

        public void Register(SoapServer d)
        {
            d.Add(Ns.Tds + "GetSystemDateAndTime", GetSystemDateAndTime);
            d.Add(Ns.Tds + "SetSystemDateAndTime", SetSystemDateAndTime);
            d.Add(Ns.Tds + "GetDeviceInformation", GetDeviceInformation);
            d.Add(Ns.Tds + "GetServices", GetServices);
            d.Add(Ns.Tds + "GetServiceCapabilities", GetServiceCapabilities);
            d.Add(Ns.Tds + "GetCapabilities", GetCapabilities);
            d.Add(Ns.Tds + "GetWsdlUrl", GetWsdlUrl);
            d.Add(Ns.Tds + "GetUsers", GetUsers);
            d.Add(Ns.Tds + "CreateUsers", CreateUsers);
            d.Add(Ns.Tds + "SetUser", SetUser);
            d.Add(Ns.Tds + "DeleteUsers", DeleteUsers);
            d.Add(Ns.Tds + "GetNetworkInterfaces", GetNetworkInterfaces);
            d.Add(Ns.Tds + "SetNetworkInterfaces", SetNetworkInterfaces);
            d.Add(Ns.Tds + "GetDNS", GetDNS);
            d.Add(Ns.Tds + "SetDNS", SetDNS);
            d.Add(Ns.Tds + "GetHostname", GetHostname);
            d.Add(Ns.Tds + "SetHostname", SetHostname);
            d.Add(Ns.Tds + "GetNetworkDefaultGateway", GetNetworkDefaultGateway);
            d.Add(Ns.Tds + "SetNetworkDefaultGateway", SetNetworkDefaultGateway);
            d.Add(Ns.Tds + "GetNTP", GetNTP);
            d.Add(Ns.Tds + "SetNTP", SetNTP);
            d.Add(Ns.Tds + "GetScopes", GetScopes);
            d.Add(Ns.Tds + "SetScopes", SetScopes);
            d.Add(Ns.Tds + "AddScopes", AddScopes);
            d.Add(Ns.Tds + "RemoveScopes", RemoveScopes);
            d.Add(Ns.Tds + "GetDiscoveryMode", GetDiscoveryMode);
            d.Add(Ns.Tds + "SetDiscoveryMode", SetDiscoveryMode);
            d.Add(Ns.Tds + "GetRelayOutputs", GetRelayOutputs);
            d.Add(Ns.Tds + "SetRelayOutputSettings", SetRelayOutputSettings);
            d.Add(Ns.Tds + "SetRelayOutputState", SetRelayOutputState);
            d.Add(Ns.Tds + "SendAuxiliaryCommand", SendAuxiliaryCommand);
            d.Add(Ns.Tds + "SystemReboot", SystemReboot);
        }

        static XElement R(string operation, params object[] content) => new XElement(Ns.Tds + (operation + "Response"), content);

        static XElement E(string local, params object[] content) => new XElement(Ns.Tds + local, content);

        public XElement Capabilities() =>
            E("Capabilities",
                E("Network", new XAttribute("IPFilter", false), new XAttribute("ZeroConfiguration", false),
                    new XAttribute("IPVersion6", false), new XAttribute("DynDNS", false),
                    new XAttribute("HostnameFromDHCP", false), new XAttribute("NTP", 1)),
                E("Security", new XAttribute("UsernameToken", true), new XAttribute("HttpDigest", false),
                    new XAttribute("MaxUsers", MaxUsers)),
                E("System", new XAttribute("DiscoveryResolve", false), new XAttribute("DiscoveryBye", false),
                    new XAttribute("RemoteDiscovery", false), new XAttribute("SystemBackup", false),
                    new XAttribute("SystemLogging", false), new XAttribute("FirmwareUpgrade", false)),
                E("Misc", new XAttribute("AuxiliaryCommands", string.Join(" ", s.AuxiliaryCommands))));

        #region Clock and device information

        XElement GetSystemDateAndTime(XElement req)
        {
            var utc = s.UtcNow;
            return R("GetSystemDateAndTime",
                E("SystemDateAndTime",
                    T("DateTimeType", s.DateTimeType),
                    T("DaylightSavings", s.DaylightSavings),
                    T("TimeZone", T("TZ", s.TimeZone)),
                    DateTimeXml(Ns.Tt + "UTCDateTime", utc),
                    DateTimeXml(Ns.Tt + "LocalDateTime", utc + PosixOffset(s.TimeZone))));
        }

        /// <summary>The UTC offset of a simple POSIX TZ such as "CET-1" or "EST5" (the sign is inverted there).</summary>
        static TimeSpan PosixOffset(string tz)
        {
            var m = Regex.Match(tz ?? "", @"^[A-Za-z]{3,}([+-]?\d{1,2})(?::(\d{2}))?");
            if (!m.Success) return TimeSpan.Zero;
            var hours = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            var minutes = m.Groups[2].Success ? int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : 0;
            return -TimeSpan.FromMinutes(hours * 60 + Math.Sign(hours) * minutes);
        }

        XElement SetSystemDateAndTime(XElement req)
        {
            var type = req.Required("DateTimeType");
            if (type != "Manual" && type != "NTP")
                throw SoapFault.InvalidArg("InvalidArgs", $"DateTimeType '{type}'");
            var tz = req.Child("TimeZone").Text("TZ");
            if (tz != null && !Regex.IsMatch(tz, @"^[A-Za-z]{3,}"))
                throw SoapFault.InvalidArg("InvalidTimeZone", $"time zone '{tz}'");
            var utc = req.Child("UTCDateTime");
            if (type == "Manual" && utc == null)
                throw SoapFault.InvalidArg("InvalidDateTime", "manual time without UTCDateTime");
            if (utc != null)
            {
                DateTime when;
                try
                {
                    var t = utc.Child("Time");
                    var d = utc.Child("Date");
                    when = new DateTime(d.Int("Year") ?? 0, d.Int("Month") ?? 0, d.Int("Day") ?? 0,
                        t.Int("Hour") ?? 0, t.Int("Minute") ?? 0, t.Int("Second") ?? 0, DateTimeKind.Utc);
                }
                catch (ArgumentOutOfRangeException)
                {
                    throw SoapFault.InvalidArg("InvalidDateTime", "date or time out of range");
                }
                // The set time is kept only as an offset from the host clock. Choosing NTP changes
                // just the reported DateTimeType, since nothing here contacts an NTP server, and a
                // UTCDateTime sent along with NTP still moves the clock.
                s.ClockOffset = when - DateTime.UtcNow;
            }
            s.DateTimeType = type;
            s.DaylightSavings = req.Bool("DaylightSavings") ?? s.DaylightSavings;
            if (tz != null) s.TimeZone = tz;
            return R("SetSystemDateAndTime");
        }

        XElement GetDeviceInformation(XElement req) =>
            R("GetDeviceInformation",
                E("Manufacturer", s.Manufacturer),
                E("Model", s.Model),
                E("FirmwareVersion", s.FirmwareVersion),
                E("SerialNumber", s.SerialNumber),
                E("HardwareId", s.HardwareId));

        XElement SystemReboot(XElement req)
        {
            // Nothing to restart; the clock keeps running and the state stays as it is.
            return R("SystemReboot", E("Message", "Rebooting in 0 seconds"));
        }

        #endregion

        #region Services and capabilities

        XElement GetServices(XElement req)
        {
            var withCapabilities = req.Bool("IncludeCapability") ?? false;
            return R("GetServices", services().Select(service =>
                E("Service",
                    E("Namespace", service.Namespace.NamespaceName),
                    E("XAddr", s.XAddr(service.Path)),
                    withCapabilities ? E("Capabilities", service.Capabilities()) : null,
                    E("Version", T("Major", 2), T("Minor", 60)))));
        }

        XElement GetServiceCapabilities(XElement req) => R("GetServiceCapabilities", Capabilities());

        XElement GetCapabilities(XElement req)
        {
            var categories = req.Children("Category").Select(c => c.Value.Trim()).ToList();
            bool all = categories.Count == 0 || categories.Contains("All");
            bool Want(string c) => all || categories.Contains(c);
            if (!all && !categories.Any(c => c == "Device" || c == "Events" || c == "Imaging" || c == "Media" || c == "PTZ"))
                throw new SoapFault(false, "No such service", "categories " + string.Join(",", categories),
                    Ns.Ter + "ActionNotSupported", Ns.Ter + "NoSuchService");

            return R("GetCapabilities", E("Capabilities",
                Want("Device") ? T("Device",
                    T("XAddr", s.XAddr("device_service")),
                    T("Network", T("IPFilter", false), T("ZeroConfiguration", false), T("IPVersion6", false), T("DynDNS", false)),
                    T("System", T("DiscoveryResolve", false), T("DiscoveryBye", false), T("RemoteDiscovery", false),
                        T("SystemBackup", false), T("SystemLogging", false), T("FirmwareUpgrade", false),
                        T("SupportedVersions", T("Major", 2), T("Minor", 60))),
                    T("IO", T("InputConnectors", s.DigitalInputs.Count), T("RelayOutputs", s.Relays.Count)),
                    T("Security", new XElement(Ns.Tt + "TLS1.1", false), new XElement(Ns.Tt + "TLS1.2", false),
                        T("OnboardKeyGeneration", false), T("AccessPolicyConfig", false),
                        new XElement(Ns.Tt + "X.509Token", false), T("SAMLToken", false),
                        T("KerberosToken", false), T("RELToken", false))) : null,
                Want("Events") ? T("Events",
                    T("XAddr", s.XAddr("event_service")),
                    T("WSSubscriptionPolicySupport", false),
                    T("WSPullPointSupport", true),
                    T("WSPausableSubscriptionManagerInterfaceSupport", false)) : null,
                Want("Imaging") ? T("Imaging", T("XAddr", s.XAddr("imaging_service"))) : null,
                Want("Media") ? T("Media",
                    T("XAddr", s.XAddr("media_service")),
                    T("StreamingCapabilities", T("RTPMulticast", false), T("RTP_TCP", true), T("RTP_RTSP_TCP", true)),
                    T("Extension", T("ProfileCapabilities", T("MaximumNumberOfProfiles", CameraState.MaxProfiles)))) : null,
                Want("PTZ") ? T("PTZ", T("XAddr", s.XAddr("ptz_service"))) : null,
                all || Want("Device") ? T("Extension",
                    T("DeviceIO",
                        T("XAddr", s.XAddr("deviceio_service")),
                        T("VideoSources", s.VideoSources.Count), T("VideoOutputs", 0),
                        T("AudioSources", 0), T("AudioOutputs", 0), T("RelayOutputs", s.Relays.Count))) : null));
        }

        XElement GetWsdlUrl(XElement req) => R("GetWsdlUrl", E("WsdlUrl", "http://www.onvif.org/"));

        #endregion

        #region Users

        XElement GetUsers(XElement req) =>
            // ONVIF: the password is never sent back.
            R("GetUsers", s.Users.Select(u => E("User", T("Username", u.Name), T("UserLevel", u.Level))));

        static string CheckLevel(string level)
        {
            if (!UserLevels.Contains(level))
                throw SoapFault.InvalidArg("InvalidArgs", $"user level '{level}'");
            return level;
        }

        XElement CreateUsers(XElement req)
        {
            var added = new List<User>();
            foreach (var u in req.Children("User"))
            {
                var name = u.Text("Username");
                if (string.IsNullOrEmpty(name))
                    throw SoapFault.InvalidArg("UsernameTooShort", "empty user name");
                if (s.Users.Concat(added).Any(x => x.Name == name))
                    throw SoapFault.Prohibited("UsernameClash", $"user '{name}' exists");
                added.Add(new User { Name = name, Password = u.Text("Password") ?? "", Level = CheckLevel(u.Text("UserLevel")) });
            }
            if (s.Users.Count + added.Count > MaxUsers)
                throw SoapFault.ActionFailed("TooManyUsers", $"at most {MaxUsers} users");
            s.Users.AddRange(added);
            return R("CreateUsers");
        }

        XElement SetUser(XElement req)
        {
            // Check every entry before changing any, so a bad one changes nothing.
            var changes = req.Children("User").Select(u =>
            {
                var name = u.Text("Username");
                var user = s.Users.FirstOrDefault(x => x.Name == name)
                    ?? throw SoapFault.InvalidArg("UsernameMissing", $"no user '{name}'");
                var level = u.Text("UserLevel");
                return (user, password: u.Text("Password"), level: level == null ? user.Level : CheckLevel(level));
            }).ToList();
            foreach (var (user, password, level) in changes)
            {
                if (password != null) user.Password = password;
                user.Level = level;
            }
            return R("SetUser");
        }

        XElement DeleteUsers(XElement req)
        {
            var names = req.Children("Username").Select(e => e.Value.Trim()).ToList();
            foreach (var name in names)
            {
                var user = s.Users.FirstOrDefault(x => x.Name == name)
                    ?? throw SoapFault.InvalidArg("UsernameMissing", $"no user '{name}'");
                if (user.Fixed)
                    throw SoapFault.InvalidArg("FixedUser", $"user '{name}' cannot be deleted");
            }
            s.Users.RemoveAll(u => names.Contains(u.Name));
            return R("DeleteUsers");
        }

        #endregion

        #region Network

        XElement GetNetworkInterfaces(XElement req) =>
            R("GetNetworkInterfaces", s.Interfaces.Select(n =>
                E("NetworkInterfaces", new XAttribute("token", n.Token),
                    T("Enabled", n.Enabled),
                    T("Info", T("Name", n.Name), T("HwAddress", n.HwAddress), T("MTU", n.Mtu)),
                    T("IPv4",
                        T("Enabled", n.IPv4Enabled),
                        T("Config",
                            n.Manual.Select(a => T("Manual", T("Address", a.Address), T("PrefixLength", a.Prefix))),
                            T("DHCP", n.Dhcp))))));

        XElement SetNetworkInterfaces(XElement req)
        {
            var token = req.Required("InterfaceToken");
            var n = s.Interfaces.FirstOrDefault(i => i.Token == token)
                ?? throw SoapFault.InvalidArg("InvalidNetworkInterface", $"no interface '{token}'");
            var config = req.Child("NetworkInterface")
                ?? throw SoapFault.InvalidArg("InvalidArgs", "NetworkInterface missing");
            var mtu = config.Int("MTU");
            if (mtu != null && (mtu < 68 || mtu > 9000))
                throw SoapFault.InvalidArg("InvalidMtuValue", $"MTU {mtu}");
            var v4 = config.Child("IPv4");
            var manual = v4.Children("Manual").Select(m =>
            {
                var address = m.Text("Address");
                var prefix = m.Int("PrefixLength") ?? -1;
                if (!System.Net.IPAddress.TryParse(address ?? "", out var ip) || ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    throw SoapFault.InvalidArg("InvalidIPv4Address", $"address '{address}'");
                if (prefix < 1 || prefix > 32)
                    throw SoapFault.InvalidArg("InvalidIPv4Address", $"prefix length {prefix}");
                return (address, prefix);
            }).ToList();

            n.Enabled = config.Bool("Enabled") ?? n.Enabled;
            if (mtu != null) n.Mtu = mtu.Value;
            if (v4 != null)
            {
                n.IPv4Enabled = v4.Bool("Enabled") ?? n.IPv4Enabled;
                n.Dhcp = v4.Bool("DHCP") ?? n.Dhcp;
                if (manual.Count > 0) n.Manual = manual;
            }
            // The stand-in keeps listening on 127.0.0.1 whatever address is set here.
            return R("SetNetworkInterfaces", E("RebootNeeded", false));
        }

        XElement GetDNS(XElement req) =>
            R("GetDNS", E("DNSInformation",
                T("FromDHCP", s.DnsFromDhcp),
                s.SearchDomains.Select(d => T("SearchDomain", d)),
                s.DnsManual.Select(a => T("DNSManual", T("Type", "IPv4"), T("IPv4Address", a)))));

        XElement SetDNS(XElement req)
        {
            var manual = req.Children("DNSManual").Select(a =>
            {
                var address = a.Text("IPv4Address");
                // Only IPv4 manual DNS entries are accepted. An IPv6 entry, which ONVIF allows in
                // DNSManual, faults here instead of being stored.
                if (a.Text("Type") != "IPv4" || !System.Net.IPAddress.TryParse(address ?? "", out _))
                    throw SoapFault.InvalidArg("InvalidIPv4Address", $"DNS address '{address}' (only IPv4 is kept)");
                return address;
            }).ToList();
            s.DnsFromDhcp = req.Bool("FromDHCP") ?? s.DnsFromDhcp;
            s.SearchDomains = req.Children("SearchDomain").Select(e => e.Value.Trim()).ToList();
            s.DnsManual = manual;
            return R("SetDNS");
        }

        XElement GetHostname(XElement req) =>
            R("GetHostname", E("HostnameInformation", T("FromDHCP", false), T("Name", s.Hostname)));

        XElement SetHostname(XElement req)
        {
            var name = req.Text("Name") ?? "";
            if (!Regex.IsMatch(name, @"^[A-Za-z0-9]([A-Za-z0-9\-\.]{0,62})$"))
                throw SoapFault.InvalidArg("InvalidHostname", $"host name '{name}'");
            s.Hostname = name;
            return R("SetHostname");
        }

        XElement GetNetworkDefaultGateway(XElement req) =>
            R("GetNetworkDefaultGateway", E("NetworkGateway",
                s.GatewaysV4.Select(a => T("IPv4Address", a)),
                s.GatewaysV6.Select(a => T("IPv6Address", a))));

        XElement SetNetworkDefaultGateway(XElement req)
        {
            List<string> Addresses(string local, System.Net.Sockets.AddressFamily family) =>
                req.Children(local).Select(e => e.Value.Trim()).Select(a =>
                    System.Net.IPAddress.TryParse(a, out var ip) && ip.AddressFamily == family ? a
                    : throw SoapFault.InvalidArg("InvalidGatewayAddress", $"gateway '{a}'")).ToList();
            var v4 = Addresses("IPv4Address", System.Net.Sockets.AddressFamily.InterNetwork);
            var v6 = Addresses("IPv6Address", System.Net.Sockets.AddressFamily.InterNetworkV6);
            s.GatewaysV4 = v4;
            s.GatewaysV6 = v6;
            return R("SetNetworkDefaultGateway");
        }

        XElement GetNTP(XElement req) =>
            R("GetNTP", E("NTPInformation",
                T("FromDHCP", s.NtpFromDhcp),
                s.NtpManual.Select(h => T("NTPManual", T("Type", h.Type),
                    T(h.Type == "DNS" ? "DNSname" : h.Type + "Address", h.Value)))));

        XElement SetNTP(XElement req)
        {
            var manual = req.Children("NTPManual").Select(h =>
            {
                var type = h.Text("Type");
                var value = type == "DNS" ? h.Text("DNSname") : type == "IPv4" ? h.Text("IPv4Address") : type == "IPv6" ? h.Text("IPv6Address") : null;
                if (string.IsNullOrEmpty(value))
                    throw SoapFault.InvalidArg(type == "DNS" ? "InvalidDnsName" : "InvalidIPv4Address", $"NTP server of type '{type}'");
                return (type, value);
            }).ToList();
            s.NtpFromDhcp = req.Bool("FromDHCP") ?? s.NtpFromDhcp;
            s.NtpManual = manual;
            return R("SetNTP");
        }

        #endregion

        #region Scopes and discovery mode

        XElement GetScopes(XElement req) =>
            R("GetScopes", s.Scopes.Select(sc =>
                E("Scopes", T("ScopeDef", sc.Fixed ? "Fixed" : "Configurable"), T("ScopeItem", sc.Item))));

        XElement SetScopes(XElement req)
        {
            // Replaces every configurable scope; the fixed ones stay.
            var items = req.Children("Scopes").Select(e => e.Value.Trim()).ToList();
            if (items.Any(i => s.Scopes.Any(sc => sc.Fixed && sc.Item == i)))
                throw SoapFault.Prohibited("ScopeOverwrite", "a fixed scope was given");
            s.Scopes.RemoveAll(sc => !sc.Fixed);
            s.Scopes.AddRange(items.Select(i => new Scope { Item = i }));
            return R("SetScopes");
        }

        XElement AddScopes(XElement req)
        {
            var items = req.Children("ScopeItem").Select(e => e.Value.Trim()).ToList();
            if (s.Scopes.Count + items.Count > 32)
                throw SoapFault.ActionFailed("TooManyScopes", "at most 32 scopes");
            s.Scopes.AddRange(items.Where(i => s.Scopes.All(sc => sc.Item != i)).Select(i => new Scope { Item = i }));
            return R("AddScopes");
        }

        XElement RemoveScopes(XElement req)
        {
            var items = req.Children("ScopeItem").Select(e => e.Value.Trim()).ToList();
            foreach (var i in items)
            {
                var scope = s.Scopes.FirstOrDefault(sc => sc.Item == i)
                    ?? throw SoapFault.InvalidArg("NoScope", $"no scope '{i}'");
                if (scope.Fixed)
                    throw SoapFault.Prohibited("FixedScope", $"scope '{i}' is fixed");
            }
            s.Scopes.RemoveAll(sc => items.Contains(sc.Item));
            return R("RemoveScopes", items.Select(i => E("ScopeItem", i)));
        }

        XElement GetDiscoveryMode(XElement req) =>
            R("GetDiscoveryMode", E("DiscoveryMode", s.Discoverable ? "Discoverable" : "NonDiscoverable"));

        XElement SetDiscoveryMode(XElement req)
        {
            var mode = req.Required("DiscoveryMode");
            if (mode != "Discoverable" && mode != "NonDiscoverable")
                throw SoapFault.InvalidArg("InvalidArgs", $"discovery mode '{mode}'");
            s.Discoverable = mode == "Discoverable";
            return R("SetDiscoveryMode");
        }

        #endregion

        #region Relays and auxiliary commands

        XElement GetRelayOutputs(XElement req) =>
            R("GetRelayOutputs", s.Relays.Select(r => RelayOutput(r, Ns.Tds + "RelayOutputs")));

        XElement SetRelayOutputSettings(XElement req)
        {
            ApplyRelaySettings(s.GetRelay(req.Text("RelayOutputToken")), req.Child("Properties"));
            return R("SetRelayOutputSettings");
        }

        XElement SetRelayOutputState(XElement req)
        {
            SetRelayState(s, s.GetRelay(req.Text("RelayOutputToken")), req.Text("LogicalState"));
            return R("SetRelayOutputState");
        }

        XElement SendAuxiliaryCommand(XElement req)
        {
            var command = req.Required("AuxiliaryCommand");
            if (!s.AuxiliaryCommands.Contains(command))
                throw SoapFault.InvalidArg("AuxiliaryDataNotSupported", $"auxiliary command '{command}'");
            var parts = command.Split('|');
            // The command is only recorded and has no other effect. The part before the first '|'
            // becomes the key in AuxiliaryState and the next part becomes the value. For example,
            // "tt:Wiper|On" stores On under tt:Wiper, and a listed command with no '|' stores an
            // empty value.
            s.AuxiliaryState[parts[0]] = parts.Length > 1 ? parts[1] : "";
            return R("SendAuxiliaryCommand", E("AuxiliaryCommandResponse", command));
        }

        #endregion
    }
}
