/*
 * Finds free addresses in a range by pinging each one, and offers helpers that probe TCP
 * reachability, pick the first reachable host, sort a string into IPv4, IPv6, APIPA or host name,
 * and resolve names to addresses. GetFreeAddressAsync and GetFreeAddressesAsync hand off to the
 * private GetFreeAddressesAsync. That method builds the address range, starts one ping task per
 * address through CreatePingTasks, and waits on those tasks. The tasks share one ConcurrentBag,
 * and each adds its address when the ping does not succeed. Failures in lookups, connects and
 * pings become false, null, an empty string or a free address rather than exceptions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Net;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Net
{
    public static class DnsUtil
    {
        /// <summary>
        /// Returns one of the addresses found free, or null. It waits for all pings in the range
        /// to finish, so null is returned only when no address was found free.
        /// </summary>
        public static async Task<IPAddress> GetFreeAddressAsync(IPAddress from, IPAddress to)
        {
            // Takes element zero of an array built from a ConcurrentBag, so the result follows the
            // bag's order, not the order of the range; with three free addresses any one of them
            // may come back.
            IPAddress[] agentAddresses = await DnsUtil.GetFreeAddressesAsync(from, to, true);

            return agentAddresses.Length > 0 ? agentAddresses[0] : null;
        }

        public static Task<IPAddress[]> GetFreeAddressesAsync(IPAddress from, IPAddress to)
        {
            return DnsUtil.GetFreeAddressesAsync(from, to, true);
        }

        /// <summary>
        /// True when any address the host resolves to is a loopback address or equals one of the
        /// addresses this machine's own name resolves to; for example "localhost" matches through
        /// the loopback check.
        /// </summary>
        public static bool IsLocalHost(string host)
        {
            try
            {
                IPAddress[] addresses = Dns.GetHostAddresses(host);
                IPAddress[] localAddresses = Dns.GetHostAddresses(Dns.GetHostName());

                foreach (var address in addresses)
                {
                    // check ip4 loopback
                    if (IPAddress.IsLoopback(address))
                    {
                        return true;
                    }

                    foreach (var localIpAddress in localAddresses)
                    {
                        if (address.Equals(localIpAddress))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }

            // Reached when nothing matched, and also when either lookup throws, because the empty
            // catch above swallows every exception.
            return false;
        }

        #region IP Utilities
        /// <summary>
        /// Runs on the thread pool because the waits below block. With getAll false, WaitAny
        /// returns as soon as any ping task ends, so the bag may hold zero, one or several
        /// addresses at that moment.
        /// </summary>
        static Task<IPAddress[]> GetFreeAddressesAsync(IPAddress from, IPAddress to, bool getAll)
        {
            return Task.Run<IPAddress[]>(() =>
            {
                ILogger log = TenantLocator.ResolveLog("DnsUtil");
                // The addresses to probe are exactly those that the GetRange extension yields for
                // the two bounds; this method adds no filtering of its own.
                IPAddress[] addresses = from.GetRange(to);
                var freeAddresses = new ConcurrentBag<IPAddress>();

                var pingTasks = CreatePingTasks(log, addresses, freeAddresses);
                if (getAll)
                {
                    // wait for ALL
                    Task.WaitAll(pingTasks.ToArray());
                }
                else
                {
                    // wait for first to finish and take it, not waiting for the others to complete
                    Task.WaitAny(pingTasks.ToArray());
                }

                log.Write(LogLevel.Trace, "Addresses count: {0}.", freeAddresses.Count);
                // The array is a snapshot of the bag; a ping task still running after WaitAny can
                // add to the bag later without affecting the returned array.
                return freeAddresses.ToArray();
            });
        }

        public static Task<bool> CheckConnection(JALNOBEX.Common.Types.EndPoint endPoint, System.TimeSpan timeout)
        {
            return DnsUtil.CheckConnection(endPoint.Host, endPoint.Port, timeout);
        }

        /// <summary>
        /// Uses an IPv6 socket in dual mode so one client can reach both IPv4 and IPv6 hosts.
        /// Returns true once the awaited TimeoutAfter completes, and false if anything along the
        /// way throws. The client is disposed on both paths, so a successful connection is closed
        /// straight away.
        /// </summary>
        public static async Task<bool> CheckConnection(string host, int port, System.TimeSpan timeout)
        {
            using (var client = new TcpClient(AddressFamily.InterNetworkV6))
            {
                try
                {
                    //  Dual mode allows us to connect both to IPV4 and IPV6 address families
                    client.Client.DualMode = true;

                    var conectTask = client.ConnectAsync(host, port);
                    // The timeout is truncated to whole milliseconds, so 2.5 seconds becomes 2500.
                    await conectTask.TimeoutAfter((int)timeout.TotalMilliseconds, string.Empty);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Creates one task per address and starts them all at once. An address counts as free both
        /// when the reply status is anything other than Success and when the ping throws, so an
        /// unreachable or invalid target is reported as free.
        /// </summary>
        static Task[] CreatePingTasks(ILogger logger, IPAddress[] addresses, ConcurrentBag<IPAddress> freeAddresses)
        {
            var retVal = new List<Task>();
            foreach (IPAddress nextIP in addresses)
            {
                IPAddress currAdd = nextIP; // come'on c#...
                Task currTask = Task.Run(async () =>
                {
                    logger.Write(LogLevel.Trace, "Pinging {0}...", 
                        currAdd);

                    try
                    {
                        PingReply reply = await new Ping().SendPingAsync(currAdd);
                        if (reply.Status == IPStatus.Success)
                        {
                            logger.Write(LogLevel.Trace, string.Format("Pinging {0}. The IP is used", currAdd));
                        }
                        else
                        {
                            logger.Write(LogLevel.Trace, string.Format("Pinging {0}. {1}, The IP is probably free.", currAdd,
                                reply.Status));

                            freeAddresses.Add(currAdd);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        logger.Write(LogLevel.Trace, string.Format("Error Pinging {0} The IP will be mark as free, (ex:{1}).", currAdd,
                             ex.Message));

                        freeAddresses.Add(currAdd);
                    }
                });

                retVal.Add(currTask);
            }

            return retVal.ToArray();
        }

        /// <summary>
        /// Starts all pings together with a 5000 ms timeout each. It then awaits them in array
        /// order, so the result is the first address in the array that replied, not the fastest.
        /// With ["a","b"], where b answers first and a answers later, the result is "a".
        /// </summary>
        public static async Task<string> GetFirstPingAsync(string[] addresses)
        {
            List<Task<PingReply>> tasks = new List<Task<PingReply>>();
            for (int i = 0; i < addresses.Length; i++)
            {
                tasks.Add(new Ping().SendPingAsync(addresses[i], 5000));
            }

            for (int i = 0; i < tasks.Count; i++)
            {
                try
                {
                    PingReply pingReply = await tasks[i];
                    if (pingReply.Status == IPStatus.Success)
                    {
                        return addresses[i];
                    }
                }
                catch 
                {
                }
            }

            // An empty input array, or one where every ping failed or threw, ends here with an
            // empty string rather than null.
            return string.Empty;
        }
        #endregion

        #region public methods
        public static bool IsAPIPA(string address)
        {
            IPAddress ipAddress;
            return IPAddress.TryParse(address, out ipAddress) &&
                IsAPIPA(ipAddress);
        }

        public static bool IsAPIPA(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();

            // ipv4 range of 169.254.0.1 - 169.254.255.254
            return bytes[0] == 169 &&
                bytes[1] == 254;
        }

        public enum AddressType
        {
            IPV4,
            IPV6,
            APIPA,
            HostName
        }

        public static AddressType GetAddressType(string input)
        {
            IPAddress ipAddress;
            if (IPAddress.TryParse(input, out ipAddress))
            {
                switch (ipAddress.AddressFamily)
                {
                    case AddressFamily.InterNetwork:
                        {
                            // check if it is APIPA
                            if (DnsUtil.IsAPIPA(ipAddress))
                            {
                                return AddressType.APIPA;
                            }

                            return AddressType.IPV4;
                        }
                    case AddressFamily.InterNetworkV6:
                        {
                            return AddressType.IPV6;
                        }
                }
            }

            return AddressType.HostName;
        }

        /// <summary>
        /// Returns a literal address as parsed, without any DNS call. Otherwise it returns the
        /// first address the resolver gives, or null when the list is empty or the lookup throws; a
        /// failure is logged as an error.
        /// </summary>
        public static async Task<IPAddress> TranslateToIp(string host)
        {
            IPAddress ip;
            if (IPAddress.TryParse(host, out ip))
            {
                return ip;
            }

            try
            {
                var addresses = await Dns.GetHostAddressesAsync(host);
                if (addresses == null)
                {
                    return null;
                }

                return addresses.FirstOrDefault();
            }
            catch //catch ArgumentException, ArgumentOutOfRangeException, SocketException - so many exceptions
            {
                var logger = TenantLocator.ResolveLog("DnsUtil");
                logger.Write(LogLevel.Error, "DnsUtil - TranslateToIp, Error to get ip from DNS host:{0}", host);
                return null;
            }
        }
        #endregion
    }
}
