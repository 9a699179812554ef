/*
 * Reads and changes Windows adapter settings through the WMI Win32_NetworkAdapterConfiguration
 * class, and reads adapter addresses through NetworkInterface. Each WMI operation hands a lambda
 * to SetHelper, which calls it for every IP-enabled adapter configuration. Lambdas that take a MAC
 * return early for other adapters, and where the MAC is optional a null value lets the change
 * reach all adapters. SetDHCP and SetDnsFromDHCP share the SetDNSFromDHCP step, and IsDnsFromDHCP
 * returns its answer through a variable the lambda captures.
 */
using System;
using System.Management;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Linq;

namespace JALNOBEX.Common.Types
{
    public static class NetworkManagement
    {
        //
        // Set static IP address
        //
        public static void SetIPByMac(string macAddress, string[] ip_address, string[] subnet_mask)
        {
            // A null or empty MAC and null arrays throw before any adapter is touched.
            if (String.IsNullOrEmpty(macAddress))
            {
                throw new ArgumentNullException("macAddress");
            }
            if (ip_address == null)
            {
                throw new ArgumentNullException("ip_address");
            }
            if (subnet_mask == null)
            {
                throw new ArgumentNullException("subnet_mask");
            }

            SetHelper((mo) =>
            {
                // The MAC match uses Equals on the WMI value, so the text must match exactly, case
                // and separators included; only the matching adapter gets the addresses.
                if (!mo["MACAddress"].Equals(macAddress))
                    return;

                // ip's and masks
                ManagementBaseObject setIP = mo.GetMethodParameters("EnableStatic");
                // ip_address and subnet_mask are parallel arrays, each address paired with the
                // mask at the same index.
                setIP["IPAddress"] = ip_address;
                setIP["SubnetMask"] = subnet_mask;
                mo.InvokeMethod("EnableStatic", setIP, null);
            });
        }

        /// <summary>
        /// With a null MAC every IP-enabled adapter is switched to DHCP; otherwise only the
        /// matching one.
        /// </summary>
        public static void SetDHCP(string macAddress = null)
        {
            SetHelper((mo) =>
            {
                if (macAddress != null)
                {
                    if (!mo["MACAddress"].Equals(macAddress))
                    {
                        return;
                    }
                }
                // The sequence is EnableDHCP, load a second instance by MAC and read its gateways,
                // an EnableStatic call with empty parameters, restore one gateway, clear static
                // DNS, then EnableDHCP again on the second instance; the gateways are read before
                // EnableStatic so they can be put back.
                mo.InvokeMethod("EnableDHCP", null, null);
                var mo2 = GetInterfaceByMac(mo["MACAddress"] as string);
                if (mo2 != null)
                {
                    string[] gateways = (string[])mo2["DefaultIPGateway"];
                    // flush ip
                    ManagementBaseObject flush = mo2.GetMethodParameters("EnableStatic");
                    mo2.InvokeMethod("EnableStatic", flush, null);
                    // set gateway back
                    if (gateways != null && gateways.Length > 0)
                    {
                        ManagementBaseObject setGateway = mo2.GetMethodParameters("SetGateways");
                        // Only the last gateway in the list is restored, with metric 1.
                        setGateway["DefaultIPGateway"] = new[] { gateways[gateways.Length - 1] };
                        setGateway["GatewayCostMetric"] = new[] { 1 };
                        mo2.InvokeMethod("SetGateways", setGateway, null);
                    }
                }
                SetDNSFromDHCP(mo);
                // When no instance is found for the MAC, only the first EnableDHCP and the DNS
                // clear run.
                if (mo2 != null)
                {
                    mo2.InvokeMethod("EnableDHCP", null, null);
                }
            });
        }

        /// <summary>
        /// Loads a separate configuration instance for the MAC, returning the first IP-enabled
        /// match or null.
        /// </summary>
        private static ManagementObject GetInterfaceByMac(string mac)
        {
            var mgmtClass = new ManagementClass("Win32_NetworkAdapterConfiguration");

            foreach (var mo2 in mgmtClass.GetInstances())
            {
                if ((bool)mo2["IPEnabled"])
                {
                    if (mo2["MACAddress"].Equals(mac))
                        return (ManagementObject)mo2;
                }
            }

            return null;

        }

        private static void SetDNSFromDHCP(ManagementObject mo)
        {
            // flush DNS
            ManagementBaseObject flushDNS = mo.GetMethodParameters("SetDNSServerSearchOrder");
            // A null search order removes the static DNS list, which is also the state
            // IsDnsFromDHCP reports as DHCP-provided.
            flushDNS["DNSServerSearchOrder"] = null;
            mo.InvokeMethod("SetDNSServerSearchOrder", flushDNS, null);
        }

        /// <summary>
        /// Throws on a null list; with a null MAC the same gateways go to every IP-enabled adapter,
        /// each call passing the single metric 1.
        /// </summary>
        public static void SetGateway(string[] gateway, string macAddress = null)
        {
            if (gateway == null)
            {
                throw new ArgumentNullException("gateway");
            }

            SetHelper((mo) =>
            {
                if (macAddress != null)
                {
                    if (!mo["MACAddress"].Equals(macAddress))
                    {
                        return;
                    }
                }
                // gateways and metric
                ManagementBaseObject setGateway = mo.GetMethodParameters("SetGateways");
                setGateway["DefaultIPGateway"] = gateway;
                setGateway["GatewayCostMetric"] = new[] { 1 };
                mo.InvokeMethod("SetGateways", setGateway, null);
            });
        }

        /// <summary>
        /// Replaces the DNS search order on the matching adapter, or on all IP-enabled adapters
        /// when macAddress is null.
        /// </summary>
        public static void SetDNS(string[] DNS, string macAddress = null)
        {
            if (DNS == null)
            {
                throw new ArgumentNullException("DNS");
            }
            SetHelper((mo) =>
            {
                if (macAddress != null)
                {
                    if (!mo["MACAddress"].Equals(macAddress))
                    {
                        return;
                    }
                }
                // DNS
                ManagementBaseObject SetDNS = mo.GetMethodParameters("SetDNSServerSearchOrder");
                SetDNS["DNSServerSearchOrder"] = DNS;
                mo.InvokeMethod("SetDNSServerSearchOrder", SetDNS, null);
            });
        }

        /// <summary>
        /// Clears static DNS on every IP-enabled adapter, with no MAC filter.
        /// </summary>
        public static void SetDnsFromDHCP()
        {
            SetHelper((mo) =>
            {
                SetDNSFromDHCP(mo);
            });
        }

        /// <summary>
        /// Sets the primary and secondary WINS servers on every IP-enabled adapter.
        /// </summary>
        public static void setWINS(string NIC, string priWINS, string secWINS)
        {
            SetHelper((mo) =>
            {
                // set WINS
                ManagementBaseObject setWINS = mo.GetMethodParameters("SetWINSServer");
                setWINS.SetPropertyValue("WINSPrimaryServer", priWINS);
                setWINS.SetPropertyValue("WINSSecondaryServer", secWINS);
                mo.InvokeMethod("SetWINSServer", setWINS, null);
            });
        }

        /// <summary>
        /// Runs action once per IP-enabled Win32_NetworkAdapterConfiguration instance, leaving any
        /// MAC filtering to the action; the class and the instance collection are disposed when the
        /// loop ends.
        /// </summary>
        private static void SetHelper(Action<ManagementObject> action)
        {
            using (var mcWmi = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            {
                using (var moc = mcWmi.GetInstances())
                {
                    foreach (ManagementObject mo in moc)
                    {
                        if ((bool)mo["IPEnabled"])
                        {
                            action(mo);
                        }
                    }
                }
            }
        }

        public static bool SetHostname(string name)
        {
            return false;
        }

        // Returns the colon delimitted MAC of the local adapter that holds the IP address
        public static string GetMacAddress(string ipAddress)
        {
            // Null or empty input throws; otherwise only operational Ethernet adapters are
            // searched for an IPv4 address whose text equals ipAddress exactly, returning its MAC
            // as uppercase colon-joined bytes, or null.
            if (string.IsNullOrEmpty(ipAddress))
                throw new ArgumentException(ipAddress);
            
            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet && adapter.OperationalStatus == OperationalStatus.Up)
                {
                    var properties = adapter.GetIPProperties();
                    properties.GetIPv4Properties();
                    foreach (var uniCast in properties.UnicastAddresses)
                    {
                        if (uniCast.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            // Is the address in the range we are looking for
                            if (!string.Equals(ipAddress, uniCast.Address.ToString())) continue;
                            
                            return string.Join(":", adapter.GetPhysicalAddress().GetAddressBytes()
                                .Select(z => z.ToString("X2")).ToArray());
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first IPv4 address of the first operational Ethernet adapter in enumeration
        /// order, or null when there is none.
        /// </summary>
        public static string GetCurrentAsIP()
        {
            foreach (var adapter in
                NetworkInterface.GetAllNetworkInterfaces()
                    .Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet &&
                                x.OperationalStatus == OperationalStatus.Up))
            {
                foreach (var uniCast in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (uniCast.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return uniCast.Address.ToString();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// retVal is captured by the lambda and overwritten by each adapter that passes the filter,
        /// so with a null MAC the last IP-enabled adapter decides; with no match it stays false.
        /// </summary>
        public static bool IsDnsFromDHCP(string macAddress)
        {
            bool retVal = false;
            SetHelper((mo) =>
            {
                if (macAddress != null)
                {
                    if (!mo["MACAddress"].Equals(macAddress))
                    {
                        return;
                    }
                }

                retVal = mo["DNSServerSearchOrder"] == null;
            });

            return retVal;
        }
    }
}
