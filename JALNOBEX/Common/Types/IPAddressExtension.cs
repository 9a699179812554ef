/*
 * Extension and static helpers for IPv4 address arithmetic, mask conversion, ARP lookup and
 * describing this machine's network adapters. Compare and GetNext treat an address as four bytes,
 * most significant first, and GetRange builds an inclusive range by stepping GetNext until Compare
 * reports equality. GetNetworkInterfaces reads each operational, non-loopback adapter, sorts its
 * unicast addresses into IPv4, IPv6 and IPv6 link-local lists, and adds gateway and DNS lists from
 * the private helpers. GetAllEnabledIpAddresses and GetIpByHost then work on the resulting
 * DeviceNetworkInterface objects, while the string helpers classify a host and strip IPv6 scope
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// https://stackoverflow.com/questions/35027006/how-to-sort-ip-addresses
    /// </summary>
    public static class IPAddressExtension
    {
        /// <summary>
        /// Windows IP Helper ARP call: a zero return means success, and it fills macAddr and
        /// updates physicalAddrLen with the number of bytes written.
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(int destIp, int srcIP, byte[] macAddr, ref uint physicalAddrLen);
        public static IPAddress[] GetRange(this IPAddress ipAddress, IPAddress to)
        {
            if (Compare(ipAddress, to) > 0)
                throw new ArgumentOutOfRangeException("ipAddress", string.Format("The current ip address must be less than '{0}'.", "to"));

            var result = new List<IPAddress>();
            result.Add(ipAddress);

            var loopAddress = ipAddress;
            // The loop ends only on exact equality, which the ordering check above makes reachable
            // by stepping upward.
            while (Compare(loopAddress, to) != 0)
            {
                loopAddress = GetNext(loopAddress);
                result.Add(loopAddress);
            }
            return result.ToArray();
        }
    
        public static Int32 Compare(this IPAddress ipAddress, IPAddress other)
        {
            var address = ipAddress.GetAddressBytes();
            var otherAddress = other.GetAddressBytes();
            var result = address[0] - otherAddress[0];
            if (result == 0)
            {
                result = address[1] - otherAddress[1];
                if (result == 0)
                {
                    result = address[2] - otherAddress[2];
                    if (result == 0)
                        result = address[3] - otherAddress[3];
                }
            }

            return result;
        }

        public static IPAddress GetNext(this IPAddress ipAddress)
        {
            var address = ipAddress.GetAddressBytes();
            address[3]++;
            if (address[3] == 0)
            {
                address[2]++;
                if (address[2] == 0)
                {
                    address[1]++;
                    if (address[1] == 0)
                        address[0]++;
                }
            }
            return new IPAddress(address);
        }

        // Returns the colon delimitted MAC of the remote IP address
        public static string GetMacAddress(this IPAddress ipAddress, string ip)
        {
            // The address sent to ARP is parsed from the ip argument, and its four bytes are
            // packed into an int in their array order.
            IPAddress IpTest = IPAddress.Parse(ip);
            byte[] mac = new byte[6];
            uint macLen = (uint)mac.Length;
            if (SendARP(BitConverter.ToInt32(IpTest.GetAddressBytes(), 0), 0, mac, ref macLen) != 0)
                throw new InvalidOperationException("SendARP failed.");
            // SendARP may lower macLen, so only the returned length is formatted, as lowercase
            // two-digit hex joined by colons.
            string[] str = new string[(int)macLen];
            for (var i = 0; i < macLen; i++)
                str[i] = mac[i].ToString("x2");
            return string.Join(":", str);
        }

        public static int MaskToPrefix(this IPAddress ipAddress)
        {
            int totalBits = 0;
            var mask = ipAddress.ToString().Split('.');
            foreach (var octet in mask)
            {
                var bits = byte.Parse(octet);
                while (bits != 0)
                {
                    totalBits += (bits & 1);
                    bits >>= 1;
                } 
            }
                

            return totalBits;
        }

        /// <summary>
        /// Builds a dotted mask with the given number of leading one bits; values over 32 return
        /// all ones, and zero or negative give 0.0.0.0.
        /// </summary>
        public static string PrefixToMask(int totalBits)
        {
            if (totalBits > 32)
                return "255.255.255.255";
            
            byte[] octet = new byte[4];
            // Each bit shifts its octet right and sets the top bit, so octets fill from the left:
            // for 20, octets 0 and 1 take eight bits each to reach 255 and octet 2 takes four,
            // 0x80, 0xC0, 0xE0, 0xF0, giving 255.255.240.0.
            for (int i = 0; i < totalBits; i++)
            {
                int byteIndex = i / 8;
                octet[byteIndex] >>= 1;
                octet[byteIndex] |= 0x80;
            }

            return $"{octet[0]}.{octet[1]}.{octet[2]}.{octet[3]}";
        }

        /// <summary>
        /// Describes each operational, non-loopback adapter as a DeviceNetworkInterface marked
        /// enabled, with the machine name as its host name.
        /// </summary>
        public static DeviceNetworkInterface[] GetNetworkInterfaces()
        {
            var result = new List<DeviceNetworkInterface>();

            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;

                if (networkInterface.OperationalStatus != OperationalStatus.Up)
                    continue;

                // The MAC, uppercase hex pairs joined by colons, also serves as the interface id.
                var mac = string.Join(":", networkInterface.GetPhysicalAddress().GetAddressBytes().Select(z => z.ToString("X2")).ToArray());

                var properties = networkInterface.GetIPProperties();
                var currentInterface = new DeviceNetworkInterface()
                {
                    MacAddress = mac,
                    NetworkInterfaceId = mac,
                    Enabled = true,
                    HostName = Environment.MachineName,
                    Name = networkInterface.Name,
                };

                //
                // Get the unicast ip addresses of the interface.
                //
                var unicastAddresses = properties.UnicastAddresses;
                var ipV4Addresses = new List<IP>();
                var ipV6Addresses = new List<IP>();
                var ipV6LinkLocalAddresses = new List<IP>();
                // Each unicast address goes to exactly one list: IPv4 with its mask converted to a
                // prefix length, IPv6 link-local, or other IPv6; other address families are
                // dropped.
                foreach (var ip in unicastAddresses)
                {
                    if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ipV4Addresses.Add(new IP()
                        {
                            SubnetBits = MaskToPrefix(ip.IPv4Mask),
                            IPAddress = ip.Address.ToString()
                        });
                        continue;
                    }

                    if (ip.Address.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        if (ip.Address.IsIPv6LinkLocal)
                        {
                            ipV6LinkLocalAddresses.Add(new IP()
                            {
                                SubnetBits = ip.PrefixLength,
                                IPAddress = ip.Address.ToString()
                            });
                            continue;
                        }
                        ipV6Addresses.Add(new IP()
                        {
                            SubnetBits = ip.PrefixLength,
                            IPAddress = ip.Address.ToString()
                        });
                        continue;
                    }
                }

                // The IPv4 block is assigned only when the adapter has an IPv4 address; its DHCP
                // flag comes from the adapter's IPv4 properties.
                if (ipV4Addresses.Any())
                {
                    var ipProperties = properties.GetIPv4Properties();
                    var defaultGateways = GetIPv4DefaultGateway(properties);
                    var dns = GetIPv4Dns(properties);
                    currentInterface.IPv4 = new Common.Types.Net.IpConfigV4()
                    {
                        Addresses = ipV4Addresses.ToArray(),
                        DHCP = ipProperties.IsDhcpEnabled,
                        Enabled = true,
                        DefaultGateways = defaultGateways,
                        DNSAddresses = dns
                    };
                }

                // An IPv6 block is built even when only link-local addresses exist, leaving
                // Addresses empty; the DHCP mode is always set to Auto.
                if (ipV6Addresses.Any() || ipV6LinkLocalAddresses.Any())
                {
                    var dns = GetIPv6Dns(properties);
                    var defaultGateways = GetIPv6DefaultGateway(properties);
                    currentInterface.IPv6 = new Common.Types.Net.IpConfigV6()
                    {
                        Addresses = ipV6Addresses.ToArray(),
                        IPv6DhcpMode = Common.Types.Net.IPv6DHCPMode.Auto,
                        Enabled = true,
                        DefaultGateways = defaultGateways,
                        DNSAddresses = dns,
                        LinkLocal = ipV6LinkLocalAddresses.ToArray()
                    };
                }

                result.Add(currentInterface);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Flattens the enabled interfaces into address strings, per interface IPv4 first, then
        /// global IPv6, then IPv6 link-local.
        /// </summary>
        public static string[] GetAllEnabledIpAddresses()
        {
            var networkInterfaces = GetNetworkInterfaces();
            if (networkInterfaces == null)
            {
                return null;
            }

            var result = new List<string>();
            foreach (var networkInterface in networkInterfaces)
            {
                if (!networkInterface.Enabled)
                {
                    continue;
                }

                if (networkInterface.IPv4?.Addresses != null && networkInterface.IPv4.Addresses.Any())
                {
                    result.AddRange(networkInterface.IPv4?.Addresses.Select(x => x.IPAddress));
                }

                if (networkInterface.IPv6?.Addresses != null && networkInterface.IPv6.Addresses.Any())
                {
                    result.AddRange(networkInterface.IPv6?.Addresses.Select(x => x.IPAddress));
                }

                if (networkInterface.IPv6?.LinkLocal != null && networkInterface.IPv6.LinkLocal.Any())
                {
                    result.AddRange(networkInterface.IPv6?.LinkLocal.Select(x => x.IPAddress));
                }
            }

            return result.ToArray();
        }

        //
        // Get all the IPv4 ip address that is set to be router or gateway
        //
        static string[] GetIPv4DefaultGateway(System.Net.NetworkInformation.IPInterfaceProperties properties)
        {
            // Distinct removes repeated gateways by IPAddress value before they become strings.
            return properties
                .GatewayAddresses
                .Where(addressInformation => addressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(addressInformation => addressInformation.Address)
                .Distinct()
                .ToArray()
                .Select(x => x.ToString())
                .ToArray();
        }
        //
        // Get all the IPv6 ip address that is set to be router or gateway
        //
        static string[] GetIPv6DefaultGateway(System.Net.NetworkInformation.IPInterfaceProperties properties)
        {
            return properties
                .GatewayAddresses
                .Where(addressInformation => addressInformation.Address.AddressFamily == AddressFamily.InterNetworkV6)
                .Select(addressInformation => addressInformation.Address)
                .Distinct()
                .ToArray()
                .Select(x => x.ToString())
                .ToArray();
        }
        //
        // Get all the IPv4 DNS ips
        //
        static string[] GetIPv4Dns(System.Net.NetworkInformation.IPInterfaceProperties properties)
        {
            // Repeated DNS servers are removed by IPAddress value before they become strings.
            return properties
                .DnsAddresses
                .Where(address => address.AddressFamily == AddressFamily.InterNetwork)
                .Distinct()
                .ToArray()
                .Select(x => x.ToString())
                .ToArray();
        }
        //
        // get all the IPv6 DNS ips
        //
        static string[] GetIPv6Dns(System.Net.NetworkInformation.IPInterfaceProperties properties)
        {
            return properties
                .DnsAddresses
                .Where(address => address.AddressFamily == AddressFamily.InterNetworkV6)
                .Distinct()
                .ToArray()
                .Select(x => x.ToString())
                .ToArray();
        }

        /// <summary>
        /// Only literal addresses are classified; host names and unparsable text return Unknown, as
        /// do parsed addresses of any other family.
        /// </summary>
        public static IPVersion GetIpVersion(this string host)
        {
            if (IPAddress.TryParse(host, out var ip))
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    return IPVersion.IPv4;
                }
                
                if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    return IPVersion.IPv6;
                }
            }

            return IPVersion.Unknown;
        }

        public static string RemoveUrlIpv6ScopeId(this string urlOrHost)
        {
            return Regex.Replace(urlOrHost, "(?<=\\[.*)%.*(?=])", String.Empty, RegexOptions.IgnoreCase);
        }

        public static string RemoveIpv6ScopeId(this string host)
        {
            // Removes everything from the first % to the end, e.g. fe80::1%12 becomes fe80::1.
            return Regex.Replace(host, "(?<=.*)%.*", String.Empty, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Picks the first address of one family: when both enabled families have addresses, IPv6
        /// is chosen only if host is an IPv6 literal, so fe80::1 gets IPv6 and a host name gets
        /// IPv4; with one family that one is used, with none the result is null; link-local
        /// addresses are never chosen.
        /// </summary>
        public static IP GetIpByHost(DeviceNetworkInterface networkInterface, string host)
        {
            IP ip = null;
            if (networkInterface.IPv4?.Addresses != null && networkInterface.IPv4.Enabled && networkInterface.IPv4.Addresses.Any())
            {
                if (networkInterface.IPv6?.Addresses != null && networkInterface.IPv6.Enabled && networkInterface.IPv6.Addresses.Any())
                {
                    ip = GetIpVersion(host) == IPVersion.IPv6 ? networkInterface.IPv6.Addresses[0] : networkInterface.IPv4.Addresses[0];
                }
                else
                {
                    ip = networkInterface.IPv4.Addresses[0];
                }
            }
            else if (networkInterface.IPv6?.Addresses != null && networkInterface.IPv6.Enabled && networkInterface.IPv6.Addresses.Any())
            {
                ip = networkInterface.IPv6.Addresses[0];
            }

            return ip;
        }

        public static IPAddress[] GatLocalIPs()
        {

            // An empty host name makes Dns.GetHostAddresses return the local machine's addresses.
            return Dns.GetHostAddresses("");
        }
    }
}
