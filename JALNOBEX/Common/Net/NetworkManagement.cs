/*
 * Changes the addresses on local network adapters by running netsh.exe, and answers questions
 * about the local adapters. The public AddIP and RemoveIP first find the adapter by name or ID and
 * pass it to Validate. Validate rejects a missing or down adapter, an unparsable address and an
 * out-of-range prefix, and then the private overloads build the netsh command lines. Adding runs
 * through RunProcess, which retries and calls RemoveIP after every failed attempt. Nonzero exit
 * codes are logged and not thrown, so callers cannot tell a failed add from a successful one by
 * the returned task. AddressProperties holds the results of DetectDuplicateAddresses, and
 * NetworkManagementException maps numeric return values to messages.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections.Generic;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using System.Net;
using JALNOBEX.Configurations;
using JALNOBEX.Common.Types.Net;

namespace JALNOBEX.Common.Net
{
    public static class NetworkManagement
    {
        #region public methods
        /// <summary>
        /// Assigns IP to device adapter.
        /// </summary>
        /// <param name="networkAdapterNameOrId">Network adapter name or ID</param>
        /// <param name="ipAddress"></param>
        /// <param name="subnetBits"></param>
        /// <returns></returns>
        public static Task AddIP(string networkAdapterNameOrId, string ipAddress, int subnetBits)
        {
            return NetworkManagement.AddIP(networkAdapterNameOrId, ipAddress, subnetBits, null);
        }

        /// <summary>
        /// Assigns IP to device adapter.
        /// </summary>
        /// <param name="networkAdapterNameOrId">Network adapter name or ID</param>
        /// <param name="ipAddress"></param>
        /// <param name="subnetBits"></param>
        /// <param name="gateway"></param>
        /// <returns></returns>
        public static Task AddIP(string networkAdapterNameOrId, string ipAddress, int subnetBits, string gateway)
        {
            // An unknown name or ID yields null here, which Validate turns into an
            // ArgumentNullException.
            var networkInterface = NetworkManagement.GetNetworkInterface(networkAdapterNameOrId);

            var ip = Validate(networkInterface, ipAddress, subnetBits);

            // A null or empty gateway means no gateway. Otherwise it must parse as an address, and
            // that parsed form replaces the caller's text.
            if (!string.IsNullOrEmpty(gateway))
            {
                IPAddress gatewayIp;
                if (!IPAddress.TryParse(gateway, out gatewayIp))
                {
                    throw ErrorException.IpNotV4NorV6(gateway);
                }

                // The command is built from the normalized text, so for example an IPv6 gateway
                // written "FE80::0001" is passed as "fe80::1".
                gateway = gatewayIp.ToString();
            }

            return AddIP(networkInterface, ip, subnetBits, gateway);
        }

        /// <summary>
        /// Removed IP from device adapter.
        /// </summary>
        /// <param name="networkAdapterNameOrId"></param>
        /// <param name="ipAddress"></param>
        public static void RemoveIP(string networkAdapterNameOrId, string ipAddress)
        {
            // Any failure, including an unknown adapter, an adapter that is not Up or a bad
            // address, is logged as a warning and swallowed. Callers therefore never see an
            // exception from this method.
            var logger = TenantLocator.ResolveLog("NetworkManagement");
            try
            {
                var networkInterface = NetworkManagement.GetNetworkInterface(networkAdapterNameOrId);

                // No prefix is passed, so only the adapter and the address are validated.
                var ip = Validate(networkInterface, ipAddress);

                RemoveIP(logger, networkInterface, ip);
            }
            catch (Exception ex)
            {
                // Ignore Exceptions 
                logger.Warn($"Removing IP '{ipAddress}' failed. ", ex);
            }
        }

        /// <summary>
        /// Returns instance of <see cref="NetworkInterface"/> which<br/>
        /// corresponds to given <paramref name="networkInterfaceNameOrId">Network interface.</paramref>
        /// </summary>
        /// <param name="networkInterfaceNameOrId"> Network interface name or ID.</param>
        /// <returns>Instance of <see cref="NetworkInterface"/>.</returns>
        public static NetworkInterface GetNetworkInterface(string networkInterfaceNameOrId)
        {
            // Matches the ID or the display name, ignoring case, and returns the first match or
            // null.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(adapter => string.Compare(adapter.Id, networkInterfaceNameOrId, true) == 0 || 
                    string.Compare(adapter.Name, networkInterfaceNameOrId, true) == 0)
                .FirstOrDefault();
        }

        public static NetworkInterface GetNetworkInterfaceByMacAddress(string macAddress)
        {
            // Formats each adapter's MAC as uppercase hex pairs joined by colons, such as
            // "00:1A:2B:3C:4D:5E", and compares ignoring case. "00:1a:2b:3c:4d:5e" therefore
            // matches, but "00-1A-2B-3C-4D-5E" does not. Adapters with no physical address produce
            // an empty string.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(adapter => string.Compare(
                    String.Join(":", adapter.GetPhysicalAddress().GetAddressBytes().Select(a => a.ToString("X2")).ToArray()),
                    macAddress, true) == 0)
                .FirstOrDefault();
        }

        /// <summary>
        /// Compares the host text exactly with the address strings reported for every adapter. It
        /// does not resolve names, so an address written in a different form than the stored string
        /// does not match.
        /// </summary>
        public static bool HostExists(string host)
        { 
            foreach (DeviceNetworkInterface adapter in  IPAddressExtension.GetNetworkInterfaces())
            { 
                if (adapter.IPv4 != null)
                {
                    if (adapter.IPv4.Addresses.Any(ip => ip.IPAddress == host))
                    {
                        return true;
                    }
                }

                if (adapter.IPv6 != null)
                {
                    if (adapter.IPv6.Addresses.Any(ip => ip.IPAddress == host))
                    {
                        return true;
                    }
                }
            }

            // String == is an ordinal, case-sensitive comparison, so a host name differing from
            // the machine name only in case returns false.
            if(Environment.MachineName == host)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only adapters that are Up are examined. Every unicast address whose detection state is
        /// anything but Preferred is returned, not just those marked Duplicate.
        /// </summary>
        public static AddressProperties[] DetectDuplicateAddresses()
        {
            var addresses = new List<AddressProperties>();
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in adapters)
            {
                if(adapter.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }

                var ipProperties = adapter.GetIPProperties();
                var unicastAddresses = ipProperties.UnicastAddresses;

                foreach (var unicastAddress in unicastAddresses)
                {
                    if (unicastAddress.DuplicateAddressDetectionState != DuplicateAddressDetectionState.Preferred)
                    {
                        addresses.Add(new AddressProperties(unicastAddress));
                    }
                }
            }

            return addresses.ToArray();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Assigns IP to device adapter.
        /// </summary>
        /// <param name="networkInterface"></param>
        /// <param name="ip"></param>
        /// <param name="subnetBits"></param>
        /// <returns></returns>
        static async Task AddIP(NetworkInterface networkInterface, IPAddress ip, int subnetBits, string gateway)
        {
            // Builds one netsh command for the address family. For IPv4 the gateway goes into the
            // same command with metric 0. For IPv6 the address and prefix go in one command, and
            // the gateway is added later as a default route, only if adding the address succeeded.
            var logger = TenantLocator.ResolveLog("NetworkManagement");
            logger.Info($"Adding IP for adapter='{networkInterface.Name}', ipAddress='{ip}', " +
                $"subnet='{subnetBits}'...");

            bool addIPv6Gateway = false;
            string arguments = null;

            // Ipv4 & Ipv6
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                // netsh expects a dotted mask for IPv4, so the prefix length is converted with
                // PrefixToMask; IPv6 instead takes the prefix length after a slash.
                arguments = $"interface ip add address name=\"{networkInterface.Name}\" " +
                    $"addr={ip} " +
                    $"mask={IPAddressExtension.PrefixToMask(subnetBits)}";

                if (!string.IsNullOrEmpty(gateway))
                {
                    arguments += $" gateway={gateway} gwmetric=0";
                }
            }
            else
            {
                // Ipv6 the subnetPrefix should lastly be appended after the IP address.
                arguments = $"interface ipv6 add address interface=\"{networkInterface.Name}\" " +
                    $"address={ip}/{subnetBits}";

                if (!string.IsNullOrEmpty(gateway))
                { 
                    // The gateway is to be configured after the ip is add to the adapter.
                    addIPv6Gateway = true;
                }
            }

            logger.Debug($"Executing netsh.exe {arguments}");
            var startInfo = new ProcessStartInfo("netsh.exe", arguments);
            startInfo.CreateNoWindow = true; 
            startInfo.UseShellExecute = false;
  
            // Runs after each failed attempt, so a partly applied address is deleted before the
            // next try.
            Action onFail = () =>
            {
                // If we fail to add remove the ip
                RemoveIP(logger, networkInterface, ip);
            };

            // Up to three attempts, with a 5 second pause after each failure, including the last
            // one.
            int returnValue = await RunProcess(startInfo, 3, onFail);
            // A failure is only logged at Info level; the method returns normally, so the caller's
            // task completes without an exception.
            if (returnValue != 0)
            {
                logger.Info($"Adding IP for adapter='{networkInterface.Name}', ipAddress='{ip}', " +
                    $"subnet='{subnetBits}'. Failed. Exit code = {returnValue}.");
                return;
            }

            // IF the ip is ipv6 and there is a gateway
            if (addIPv6Gateway)
            { 
                // set the gateway for IPv6 separately
                arguments = $"interface ipv6 add route prefix=::/0 interface=\"{networkInterface.Name}\" nexthop={gateway} store=persistent";

                // The route covers ::/0, the IPv6 default route, through the given gateway, and
                // store=persistent asks netsh to keep the route across restarts.
                logger.Debug($"Executing netsh.exe {arguments}");
                // The route gets a single attempt and no cleanup, so the address stays on the
                // adapter even if adding the route fails.
                returnValue = await RunProcess(new ProcessStartInfo("netsh.exe", arguments)
                {
                    CreateNoWindow = true,
                    UseShellExecute = false

                }, 1, null);

                if (returnValue != 0)
                {
                    logger.Info($"Adding IPv6 gateway for adapter='{networkInterface.Name}', gateway='{gateway}'. Failed. Exit code = {returnValue}.");
                    return;
                }
            }

            logger.Info($"Adding IP for adapter='{networkInterface.Name}', ipAddress='{ip}', " +
                $"subnet='{subnetBits}'. Done.");
        }

        /// <summary>
        /// The count is the number of attempts, not extra retries: 3 means at most three runs. A
        /// count of zero or less runs nothing and returns 0, which callers read as success. Each
        /// run blocks until netsh exits; the last nonzero exit code is returned.
        /// </summary>
        static async Task<int> RunProcess(ProcessStartInfo startInfo, int numberOfRetries, Action onFail)
        {
            int returnValue = 0;
            while (numberOfRetries > 0)
            {
                Process process = Process.Start(startInfo);
                process.WaitForExit();

                returnValue = process.ExitCode;
                if (returnValue == 0) // success
                    break;

                // there was a failure, run the action delegate if any
                onFail?.Invoke();

                // This pause also follows the final failed attempt, adding 5 seconds before the
                // failure is reported.
                await Task.Delay(5000);

                --numberOfRetries;
            }

            return returnValue;
        }

        /// <summary>
        /// Removed IP from device adapter.
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="networkInterface"></param>
        /// <param name="ip"></param>
        static void RemoveIP(ILogger logger, NetworkInterface networkInterface, IPAddress ip)
        {
            // Called both by the public RemoveIP and as the cleanup after a failed add. It picks
            // the "ip" or "ipv6" netsh context from the address family and only logs a nonzero
            // exit code, so it never throws on a netsh failure.
            logger.Info($"Removing IP for adapter='{networkInterface.Name}', ipAddress='{ip}'...");

            var protocolNetsh = ip.AddressFamily == AddressFamily.InterNetwork ? "ip" : "ipv6";
            string command = $"interface {protocolNetsh} delete address \"{networkInterface.Name}\" {ip}";
            
            var process = Process.Start(new ProcessStartInfo("netsh.exe", command)
            {
                CreateNoWindow = true,
                UseShellExecute = false
            });

            process.WaitForExit();

            if (process.ExitCode != 0)
            {
                logger.Warn($"Remove IP exit code: {process.ExitCode}");
            }

            logger.Info($"Removing IP for adapter='{networkInterface.Name}', ipAddress='{ip}'. Done.");
        }

        /// <summary>
        /// With subnetBits omitted only the adapter and the address are checked. IPv4 prefixes must
        /// be 1 to 32 and IPv6 prefixes 0 to 128, so 0 is rejected for IPv4 but accepted for IPv6.
        /// </summary>
        static IPAddress Validate(NetworkInterface networkInterface, string ipAddress, int? subnetBits = null)
        {
            if (networkInterface == null)
            {
                throw new ArgumentNullException(nameof(networkInterface));
            }
            if (networkInterface.OperationalStatus != OperationalStatus.Up)
            {
                throw new InvalidOperationException("The network interface's operational status must be 'Up'.");
            }

            IPAddress ip;
            // Null, empty and unparsable text all produce the same error.
            if (string.IsNullOrEmpty(ipAddress) || !IPAddress.TryParse(ipAddress, out ip))
            {
                throw ErrorException.IpNotV4NorV6(ipAddress);
            }
            if (ip.AddressFamily != AddressFamily.InterNetwork && ip.AddressFamily != AddressFamily.InterNetworkV6)
            {
                throw ErrorException.IpNotV4NorV6(ipAddress);
            }

            if (subnetBits.HasValue)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    if (subnetBits.Value < 1 || subnetBits.Value > 32)
                    {
                        // The IPv4 error reports the prefix converted to a mask rather than the
                        // raw prefix number.
                        throw ErrorException.InvalidSubnetForIPv4(IPAddressExtension.PrefixToMask(subnetBits.Value));
                    }
                }
                else 
                {
                    // Ipv6, prefix length valid values are 0-128.
                    // https://msdn.microsoft.com/en-us/library/windows/desktop/aa814416(v=vs.85).aspx#add_ipv6_address_subnet
                    if (subnetBits.Value < 0 || subnetBits.Value > 128)
                    {
                        throw ErrorException.InvalidSubnetForIPv6(subnetBits.Value.ToString());
                    }
                }
            }

            return ip;
        }
        #endregion
    }


    /// <summary>
    /// Holds the address and its detection state captured when it was read; the values are not
    /// refreshed afterwards.
    /// </summary>
    public class AddressProperties
    {
        public IPAddress IPAddress { get; private set; }
        public DuplicateAddressDetectionState DuplicateAddressDetectionState { get; private set; }

        public AddressProperties(UnicastIPAddressInformation address)
        {
            IPAddress = address.Address;
            DuplicateAddressDetectionState = address.DuplicateAddressDetectionState;
        }
    }

    /// <summary>
    /// Its Message comes from the static table when the return value is listed, and otherwise reads
    /// "Unknown error (n)".
    /// </summary>
    public class NetworkManagementException : Exception
    {
        public int ReturnValue { get; private set; }
        public bool SuccessRebootRequired { get; private set; }

        private static Dictionary<int, string> returnValues;

        /// <summary>
        /// The table is filled once, in the static constructor, before the first use of this type.
        /// </summary>
        static NetworkManagementException()
        {
            returnValues = new Dictionary<int, string>();
            returnValues.Add(0, "Successful completion, no reboot required.");
            returnValues.Add(1, "Successful completion, reboot required.");
            returnValues.Add(64, "Method not supported on this platform.");
            returnValues.Add(65, "Unknown failure.");
            returnValues.Add(66, "Invalid subnet mask.");
            returnValues.Add(68, "Invalid input parameter.");
            returnValues.Add(69, "More than 5 gateways specified");
            returnValues.Add(70, "Invalid IP address.");
            returnValues.Add(71, "Invalid gateway IP address.");
            returnValues.Add(72, "An error occurred while accessing the registry for the requested information.");
            returnValues.Add(73, "Invalid domain name.");
            returnValues.Add(74, "Invalid host name.");
            returnValues.Add(75, "No primary or secondary WINS server defined.");
            returnValues.Add(80, "Unable to configure TCP/IP service.");
            returnValues.Add(84, "IP not enabled on adapter.");
            returnValues.Add(88, "Invalid network number.");
            returnValues.Add(89, "Duplicate network number.");
            returnValues.Add(90, "Parameter out of bounds.");
            returnValues.Add(91, "Access denied");
            returnValues.Add(92, "Out of memory.");
            returnValues.Add(93, "Already exists.");
        }
        public NetworkManagementException( int returnValue)
        {
            this.ReturnValue = returnValue;
            // Only return value 1 sets this flag; 0 is success without a reboot.
            this.SuccessRebootRequired = (returnValue == 1);
        }

        public override string Message
        {
            get
            {
                if (returnValues.ContainsKey(ReturnValue))
                {
                    return returnValues[ReturnValue];
                }
                return string.Format("Unknown error ({0})", ReturnValue);
            }
        }
    }
}
