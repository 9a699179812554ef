/*
 * Builds a contract multicast configuration from an address string, an optional port and TTL, and
 * an auto-start flag. It returns null when no port is given. The address text is parsed only to
 * pick its family and is then stored unchanged.
 */
using System;
using System.Net;
using System.Net.Sockets;
using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class MulticastExtension
    {
        public static MulticastConfiguration ToOnvif(this string multicastAddress, int? port, int? ttl, bool autoStart)
        {
            // A missing port drops the whole configuration, even when an address string is
            // supplied.
            if (port != null)
            {
                // The address object is created before any parsing. An empty or unparsable address
                // therefore still yields a non-null Address whose type and text fields keep their
                // defaults. A missing TTL becomes 0.
                MulticastConfiguration multicastConfiguration = new MulticastConfiguration
                {
                    Address = new JALNOBEX.Onvif.Contract.Types.IPAddress(),
                    Port = port.Value,
                    TTL = ttl ?? 0,
                    AutoStart = autoStart
                };

                if (!string.IsNullOrEmpty(multicastAddress))
                {
                    System.Net.IPAddress address;
                    // A failed parse is silent and leaves the address fields untouched rather than
                    // throwing.
                    if (System.Net.IPAddress.TryParse(multicastAddress, out address))
                    {
                        // Any parsed address that is not InterNetwork is tagged IPv6, and the text
                        // goes into the address field matching its type.
                        if (address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            multicastConfiguration.Address.Type = IPType.IPv4;
                            multicastConfiguration.Address.IPv4Address = multicastAddress;
                        }
                        else
                        {
                            multicastConfiguration.Address.Type = IPType.IPv6;
                            multicastConfiguration.Address.IPv6Address = multicastAddress;
                        }
                    }
                }

                return multicastConfiguration;
            }

            return null;
        }
    }
}
