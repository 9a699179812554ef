/*
 * Converts network interface settings in both directions between the ONVIF contract types and the
 * program's common DeviceNetworkInterface model. The public ToCommon reads a device's
 * NetworkInterface and hands its IPv4 and IPv6 parts to private helpers, which flatten the
 * contract's address lists into IP arrays. The public ToOnvif builds a
 * NetworkInterfaceSetConfiguration through the matching ConfigV4ToOnvif and ConfigV6ToOnvif
 * helpers. Every converter returns null for null input, and the two IPv6 DHCP mode mappings are
 * exact inverses that throw for undefined values. The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Net;
using JALNOBEX.Onvif.Contract.Types;
using IPAddress = System.Net.IPAddress;
namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class DeviceNetworkInterfaceExtension
    {
        /// <summary>
        ///     Converts to common.
        /// </summary>
        /// <param name="networkInterface">The network interface.</param>
        public static DeviceNetworkInterface ToCommon(this NetworkInterface networkInterface)
        {
            // A null interface yields null rather than an empty object. MacAddress and Name become
            // null when Info is null, while Enabled and the token are copied unconditionally.
            if (networkInterface == null)
                return null;

            return new DeviceNetworkInterface
            {
                Enabled = networkInterface.Enabled,
                MacAddress = networkInterface.Info?.HwAddress,
                NetworkInterfaceId = networkInterface.token,
                IPv4 = ToCommon(networkInterface.IPv4),
                IPv6 = ToCommon(networkInterface.IPv6),
                Name = networkInterface.Info?.Name
            };
        }

        /// <summary>
        ///     Converts to common.
        /// </summary>
        /// <param name="devInterface">The dev interface.</param>
        private static IpConfigV6 ToCommon(IPv6NetworkInterface devInterface)
        {
            // Null input gives null. Otherwise a result is always returned, and when Config is
            // null both Addresses and LinkLocal end up as empty arrays, not null.
            if (devInterface == null)
                return null;
            
            var result = new IpConfigV6
            {
                Enabled = devInterface.Enabled
            };

            var listIps =
                new List<IP>();
            // Link-local addresses are collected apart so they land in LinkLocal, while every
            // other address goes to Addresses.
            var listLocalIps = new List<IP>();
            if (devInterface.Config != null)
            {
                result.IPv6DhcpMode = ToCommon(devInterface.Config.DHCP);
             
                // Router advertisement reads as accepted only when the device both marks the value
                // as specified and sets it true, so an unspecified value reads as false.
                result.AcceptRouterAdvertisement = devInterface.Config.AcceptRouterAdvertSpecified && devInterface.Config.AcceptRouterAdvert;

                // The three address sources are exclusive in this order. When FromDHCP is present,
                // Manual and LinkLocal are ignored even if populated, and LinkLocal is read only
                // when both FromDHCP and Manual are null.
                if (devInterface.Config.FromDHCP != null)
                {
                    foreach (var address in devInterface.Config.FromDHCP)
                    {
                        // Only DHCP-derived addresses pass through RemoveIpv6ScopeId; manual and
                        // link-local entries keep their text exactly as received.
                        listIps.Add
                        (
                            new IP
                            {
                                IPAddress = address.Address.RemoveIpv6ScopeId(),
                                SubnetBits = address.PrefixLength
                            }
                        );
                    }
                } 
                else if (devInterface.Config.Manual != null)
                {
                    foreach (var address in devInterface.Config.Manual)
                    {
                        // IPAddress.Parse throws FormatException for text that is not a valid
                        // address, so one malformed manual entry aborts the whole conversion. For
                        // example, fe80::1 is link-local and goes to listLocalIps, whereas
                        // 2001:db8::5 goes to listIps.
                        if(IPAddress.Parse(address.Address).IsIPv6LinkLocal)
                        {
                            listLocalIps.Add
                            (
                                new IP
                                {
                                    IPAddress = address.Address,
                                    SubnetBits = address.PrefixLength
                                }
                            );
                        }
                        else
                        { 
                            listIps.Add
                                (
                                    new IP
                                    {
                                        IPAddress = address.Address,
                                        SubnetBits = address.PrefixLength
                                    }
                                );
                        }
                    }
                }
                else if (devInterface.Config.LinkLocal != null)
                {
                    // Every entry here is treated as link-local without being parsed.
                    foreach (var address in devInterface.Config.LinkLocal)
                    {
                        listLocalIps.Add
                        (
                            new IP
                            {
                                IPAddress = address.Address,
                                SubnetBits = address.PrefixLength
                            }
                        );
                    }
                }
            }
            result.Addresses = listIps.ToArray();
            result.LinkLocal = listLocalIps.ToArray();
            
            return result;
        }

        
        private static IPv6DHCPMode ToCommon(IPv6DHCPConfiguration dhcpMode)
        {
            // One-to-one mapping from the contract's DHCP configuration to the common mode. A
            // value outside the four named members, such as a cast integer, throws instead of
            // falling back to a default.
            switch (dhcpMode)
            {
                case IPv6DHCPConfiguration.Off:
                    return IPv6DHCPMode.Off;

                    case IPv6DHCPConfiguration.Stateful:
                    return IPv6DHCPMode.Stateful;

                    case IPv6DHCPConfiguration.Stateless:
                    return IPv6DHCPMode.Stateless;

                    case IPv6DHCPConfiguration.Auto:
                    return IPv6DHCPMode.Auto;

                default:
                    throw new ArgumentOutOfRangeException(nameof(dhcpMode), dhcpMode, null);
            }
        }

        /// <summary>
        ///     Converts to common.
        /// </summary>
        /// <param name="devInterface">The dev interface.</param>
        private static IpConfigV4 ToCommon(IPv4NetworkInterface devInterface)
        {
            // Null input returns null. A non-null interface always yields a result whose Addresses
            // is at least an empty array.
            if (devInterface == null)
                return null;

            var result = new IpConfigV4
            {
                Enabled = devInterface.Enabled
            };

            var addresses =
                   new List<IP>();
            if (devInterface?.Config != null)
            {
                result.DHCP = devInterface.Config.DHCP;
               
                // The single DHCP-assigned address is used only when DHCP is on and FromDHCP is
                // present. If DHCP is on but FromDHCP is null, the Manual list is read instead,
                // and when DHCP is off FromDHCP is ignored.
                if (devInterface.Config.DHCP && devInterface.Config.FromDHCP != null)
                {
                    addresses.Add
                    (
                        new IP
                        {
                            IPAddress = devInterface.Config.FromDHCP.Address,
                            SubnetBits = devInterface.Config.FromDHCP.PrefixLength
                        }
                    );
                }
                else if (devInterface.Config.Manual != null)
                {
                    foreach (var address in devInterface.Config.Manual)
                    {
                        addresses.Add
                        (
                            new IP
                            {
                                IPAddress = address.Address,
                                SubnetBits = address.PrefixLength
                            }
                        );
                    }
                }
            }
            result.Addresses = addresses.ToArray();
            return result;
        }

        /// <summary>
        ///     Converts to onvif.
        /// </summary>
        /// <param name="networkInterface">The network interface.</param>
        public static NetworkInterfaceSetConfiguration ToOnvif(this DeviceNetworkInterface networkInterface)
        {
            // EnabledSpecified is forced true, so Enabled is always marked as present, even when
            // it is false.
            if (networkInterface == null)
                return null;
            return new NetworkInterfaceSetConfiguration
            {
                Enabled = networkInterface.Enabled,
                EnabledSpecified = true,
                IPv4 = ConfigV4ToOnvif(networkInterface.IPv4),
                IPv6 = ConfigV6ToOnvif(networkInterface.IPv6)
            };
        }

       

        /// <summary>
        ///     Configurations the v6 to onvif.
        /// </summary>
        /// <param name="config">The configuration.</param>
        private static IPv6NetworkInterfaceSetConfiguration ConfigV6ToOnvif(IpConfigV6 config)
        {
            // All three Specified flags are set true, so DHCP, Enabled and AcceptRouterAdvert are
            // always marked as present. Only Addresses is written, as Manual; the LinkLocal list
            // filled by ToCommon is not sent back, and a null Addresses gives a null Manual.
            if (config == null)
                return null;
            return new IPv6NetworkInterfaceSetConfiguration
            {
                DHCP = ToOnvif(config.IPv6DhcpMode),
                DHCPSpecified = true,
                EnabledSpecified = true,
                AcceptRouterAdvertSpecified = true,
                Enabled = config.Enabled,
                Manual = IPv6ToOnvif(config.Addresses),
                AcceptRouterAdvert = config.AcceptRouterAdvertisement
            };
        }


        /// <summary>
        /// Public inverse of the private contract-to-common DHCP mapping, so converting a mode
        /// through both returns the original. Undefined values throw ArgumentOutOfRangeException.
        /// </summary>
        public static IPv6DHCPConfiguration ToOnvif(IPv6DHCPMode dhcpMode)
        {
            switch (dhcpMode)
            {
                case IPv6DHCPMode.Off:
                    return IPv6DHCPConfiguration.Off;

                case IPv6DHCPMode.Stateful:
                    return IPv6DHCPConfiguration.Stateful;

                case IPv6DHCPMode.Stateless:
                    return IPv6DHCPConfiguration.Stateless;

                case IPv6DHCPMode.Auto:
                    return IPv6DHCPConfiguration.Auto;

                default:
                    throw new ArgumentOutOfRangeException(nameof(dhcpMode), dhcpMode, null);
            }
        }

        /// <summary>
        ///     IPv6s to onvif.
        /// </summary>
        /// <param name="ips">The ips.</param>
        private static PrefixedIPv6Address[] IPv6ToOnvif(IP[] ips)
        {
            // Null stays null and an empty array stays empty. Each IP is copied in order, with its
            // address text and with SubnetBits as PrefixLength, and no parsing or scope handling
            // takes place.
            if (ips == null)
                return null;

            var addresses =
                   new List<PrefixedIPv6Address>();
            foreach (var ip in ips)
            {
                addresses.Add
                (
                    new PrefixedIPv6Address
                    {
                        Address = ip.IPAddress,
                        PrefixLength = ip.SubnetBits
                    }
                );
            }
            return addresses.ToArray();
        }

        /// <summary>
        ///     Configurations the v4 to onvif.
        /// </summary>
        /// <param name="config">The configuration.</param>
        private static IPv4NetworkInterfaceSetConfiguration ConfigV4ToOnvif(IpConfigV4 config)
        {
            // DHCP is passed as a plain bool with DHCPSpecified set true. Addresses is sent as
            // Manual whatever the DHCP flag, so an interface read by ToCommon with DHCP on carries
            // its DHCP-assigned address back in Manual.
            if (config == null)
                return null;
            return new IPv4NetworkInterfaceSetConfiguration
            {
                DHCP = config.DHCP,
                EnabledSpecified = true,
                DHCPSpecified = true,
                Enabled = config.Enabled,
                Manual = IPv4ToOnvif(config.Addresses)
            };
        }

        /// <summary>
        ///     IPv4s to onvif.
        /// </summary>
        /// <param name="ips">The ips.</param>
        private static PrefixedIPv4Address[] IPv4ToOnvif(IP[] ips)
        {
            // Same as IPv6ToOnvif, for IPv4: null gives null, and each IP maps in order to one
            // PrefixedIPv4Address without checking the address text.
            if (ips == null)
                return null;

            var addresses =
                   new List<PrefixedIPv4Address>();
            foreach (var ip in ips)
            {
                addresses.Add
                (
                    new PrefixedIPv4Address
                    {
                        Address = ip.IPAddress,
                        PrefixLength = ip.SubnetBits
                    }
                );
            }
            return addresses.ToArray();
        }


    }
}
