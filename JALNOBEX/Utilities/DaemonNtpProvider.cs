/*
 * Manages an NTP daemon that runs as the Windows service "NTP": it reads the server lines of its
 * config file, rewrites them with a new list, and restarts the service so the daemon loads them.
 * SetNtpServers drives the write path. It checks the service through a cached ServiceController,
 * drops IPv6 literals from both the new and current lists, and skips the rewrite when a running
 * service already has the same set. The rewrite first copies the config to a timestamped backup,
 * then streams that backup back into the original path with new server lines and a tinker line.
 * Status checks run ntpq -p and look for a LOCAL line, restarting the service once when asked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using JALNOBEX.Configurations;
using JALNOBEX.Log;
using Shell = JALNOBEX.Common.Shell.Process;

namespace JALNOBEX.Utilities
{
    public static class DaemonNtpProvider
    {
        /// <summary>
        /// Used only by the debug-only Test method below.
        /// </summary>
        private const string ilPoolServer = "2.il.pool.ntp.org";
        
        /// <summary>
        /// Shared by every caller of IsRunning. It is created on first use and set back to null
        /// whenever a status read fails, so the next call builds a fresh controller.
        /// </summary>
        private static ServiceController ntpServiceController;

        public static bool UpdateNtpServers(List<String> ntpServers, ILogger log, bool updateEmptyOnly) =>
            DaemonNtpProvider.SetNtpServers(ntpServers.ToArray(), log, updateEmptyOnly);

        public static bool UpdateNtpServerToLocal(ILogger log, bool updateEmptyOnly) =>
            DaemonNtpProvider.SetNtpServers(new[] { "127.127.1.0" }, log, updateEmptyOnly);

        public static bool UpdateNtpServer(String serverKey, ILogger log, bool updateEmptyOnly) =>
            DaemonNtpProvider.SetNtpServers(new[] { serverKey }, log, updateEmptyOnly);

        /// <summary>
        /// Returns true when the config was rewritten and the service restarted, or when a running
        /// service already uses the same servers. Returns false when the service or config is
        /// missing, when updateEmptyOnly blocks the write, or on any failure, which is logged
        /// rather than thrown.
        /// </summary>
        public static bool SetNtpServers(IEnumerable<string> newNtpServers, ILogger log, bool updateEmptyOnly)
        {
            try
            {
                // Status read before the rewrite decides both the no-change shortcut and whether
                // RestartNtpService must stop the service before starting it.
                var running = IsRunning(out var serviceExists, log);
                if (!serviceExists)
                {
                    log.Write(LogLevel.ERROR, "DaemonNtpProvider.SetNtpServers - NO NTP Service installed");
                    return false;
                }

                // Only literal IPv6 addresses are dropped; host names and IPv4 addresses pass
                // through unchanged.
                var newServers = newNtpServers.Where(s => !IsIPv6(s)).ToList();
                if (!TryReadNtpConfig(log, out var cfg, out var ntpServers))
                {
                    return false;
                }

                // Filtering the current list the same way means IPv6 entries already in the file
                // never count as a difference.
                ntpServers = ntpServers.Where(s => !IsIPv6(s)).ToList();
                // Set comparison ignores order and duplicates: current [a, b] equals new [b, a,
                // a]. A stopped service never takes this shortcut, so an unchanged list is still
                // rewritten and the service started.
                if (running && new HashSet<string>(ntpServers).SetEquals(newServers))
                {
                    log.Write(LogLevel.WARNING, "DaemonNtpProvider.SetNtpServers - List of Servers: NO Changes; Do nothing...");
                    return true;
                }
                
                // With updateEmptyOnly, a config that already lists any server is left untouched
                // and the call reports false, not success.
                if (updateEmptyOnly && ntpServers.Any())
                { 
                    return false;
                }
                
                if (!UpdateNtpConfigFile(cfg, newServers, log))
                {
                    log.Write(LogLevel.ERROR, "DaemonNtpProvider.SetNtpServers - UpdateNtpConfigFile failed");
                    return false;
                }

                // The restart result becomes the result of the whole update; by this point the
                // config file has already been replaced even if the restart fails.
                return RestartNtpService(log, running);
            }
            catch (Exception e)
            {
                log.Write(LogLevel.ERROR, "DaemonNtpProvider.SetNtpServers failed. Details: " + e);
            }

            return false;
        }

        /// <summary>
        /// Returns the server tokens from the config, or null when no config file is found or it
        /// cannot be read; an empty list means the file has no server lines.
        /// </summary>
        public static IEnumerable<string> GetNtpServers(ILogger log)
        {
            if (!TryReadNtpConfig(log, out _, out var ntpServers))
            {
                log.Write(LogLevel.ERROR, " DaemonNtpProvider.GetNtpServers - TryReadNtpConfig failed");
                return null;
            }
            return ntpServers;
        }

        /// <summary>
        /// serviceExists becomes true only after a status read succeeds, so a false result alone
        /// can mean stopped or not installed, and callers tell them apart through this flag.
        /// </summary>
        public static bool IsRunning(out bool serviceExists, ILogger log)
        {
            serviceExists = false;

            if (ntpServiceController == null)
            {
                try
                {
                    ntpServiceController = new ServiceController("NTP");
                }
                catch (Exception e)
                {
                    log.Write(LogLevel.DEBUG, $"NTP service not installed. {e.Message}");
                    return false;
                }
            }

            try
            {
                // Refresh drops the cached status so Status reflects the service state now rather
                // than the value from an earlier call.
                ntpServiceController.Refresh();
                serviceExists = true;
                return ntpServiceController.Status == ServiceControllerStatus.Running;
            }
            catch (Exception e)
            {
                log.Write(LogLevel.DEBUG, $"Error detecting NTP service status. {e.Message}");
                ntpServiceController = null; // may have uninstalled/reinstalled service
                return false;
            }
        }

        /// <summary>
        /// Returns true at once when ntpq reports a LOCAL line. Otherwise, only if
        /// restartIfNotValid is set, it restarts the service (stopping it first if running) and
        /// checks once more, returning that second result.
        /// </summary>
        public static bool IsNtpInitSuccessfully(ILogger log, bool restartIfNotValid)
        {
            if (RunNtpStateCommand(log))
            {
                return true;
            }
            
            if (!restartIfNotValid)
            {
                return false;
            }

            log.Write(LogLevel.WARNING, "DaemonNtpProvider.ValidateNtpProcessIsSet - Restart NTP service");
            RestartNtpService(log, IsRunning(out _, log));
            return RunNtpStateCommand(log);
        }

        /// <summary>
        /// Runs ntpq -p from the fixed NTP install path and reads its standard output line by line,
        /// returning true on the first line that contains "LOCAL". Reaching the end of output
        /// without one logs an error and returns false.
        /// </summary>
        private static bool RunNtpStateCommand(ILogger log)
        {
            var myCmd = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = @"C:\Program Files (x86)\NTP\bin\ntpq.exe",
                    Arguments = "-p",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };
            
            myCmd.Start();
            while (!myCmd.StandardOutput.EndOfStream)
            {
                var line = myCmd.StandardOutput.ReadLine();
                if (line != null && line.Contains("LOCAL"))
                {
                    return true;
                }
            }

            log.Write(LogLevel.ERROR, "DaemonNtpProvider.ValidateNtpProcessIsSet - NTP is not valid");
            return false;
        }

        /// <summary>
        /// Rewrites cfgFile in place: the original is first copied to a backup, then the backup is
        /// read back and written over cfgFile with server lines replaced and one tinker line
        /// appended. Returns false only when the backup copy fails, and cfgFile is not touched in
        /// that case.
        /// </summary>
        private static bool UpdateNtpConfigFile(string cfgFile, IEnumerable<string> newServers, ILogger log)
        {
            var serverArrary = newServers as string[] ?? newServers.ToArray();
            log.Write(LogLevel.WARNING, $"DaemonNtpProvider.SetNtpServers - Servers List: {string.Join(",", serverArrary)}");

            var curTime = DateTime.Now;
            // Dashes instead of colons keep the stamp valid in a Windows file name. Backups made
            // within the same second share a name, and the later one overwrites the earlier.
            var backupStamp = curTime.ToString("yyyy-MM-ddTHH-mm-ss");
            var backup = cfgFile + "_" + backupStamp;
            try
            {
                File.Copy(cfgFile, backup, overwrite: true);
            }
            catch (Exception e)
            {
                log.Write(LogLevel.ERROR, " DaemonNtpProvider.UpdateNtpConfigFile - Backup NTP-Config failed: {0} {1}", cfgFile, e.Message);
                return false;
            }

            // Reading from the backup rather than cfgFile is what lets the StreamWriter truncate
            // and refill cfgFile in the same pass.
            var orig = new StreamReader(backup);
            var file = new StreamWriter(cfgFile);
            var line = orig.ReadLine();

            // write lines until we see one that start with 'server'
            while (line != null)
            {
                var trimText = line.TrimStart();
                // The first server line ends this loop and is itself never written, because the
                // next read below moves past it. If the file has no server line, this loop
                // consumes everything and the new servers land at the end.
                if (trimText.StartsWith("server", StringComparison.CurrentCulture))
                {
                    break;
                }

                // TINKER line is there by default, PANIC is found in daemon configuration
                if (!trimText.StartsWith("tinker"))
                {
                    file.WriteLine(line);
                }

                line = orig.ReadLine();
            }

            // New servers go where the first old server line was, each list entry written once
            // even if repeated. Example: [driftfile d, server a, restrict r, server b] with new
            // [c] becomes [driftfile d, server c iburst minpoll 4, restrict r] followed by the
            // tinker line.
            foreach (var s in serverArrary)
            {
                var serverLine = $"server {s} iburst minpoll 4";
                file.WriteLine(serverLine);
            }

            // ignore all lines that start with 'server' 
            var lineS = orig.ReadLine();
            while (lineS != null)
            {
                var trimText = lineS.TrimStart();
                // Old server and tinker lines after the first server line are dropped, so the
                // rewritten file holds exactly the new server lines and a single tinker line.
                if (!trimText.StartsWith("server", StringComparison.CurrentCulture) &&
                    !trimText.StartsWith("tinker"))
                {
                    file.WriteLine(lineS);
                }
                lineS = orig.ReadLine();
            }

            // TINKER line is there by default, PANIC is found in daemon configuration
            file.WriteLine("tinker step 2.048 stepout 30 panic 0");
            orig.Close();
            file.Close();

            return true;
        }

        /// <summary>
        /// Fails when no config path resolves or when reading the file fails; in the second case
        /// configFile is still set.
        /// </summary>
        private static bool TryReadNtpConfig(ILogger log, out string configFile, out IEnumerable<string> ntpServers)
        {
            configFile = null;
            ntpServers = null;

            configFile = GetNtpConfigFile(log);

            if (string.IsNullOrEmpty(configFile))
            {
                return false;
            }

            ntpServers = ReadNtpConfigFile(configFile, log);
            return ntpServers != null;
        }

        /// <summary>
        /// Only strings that parse as an IP address of the IPv6 family count; a host name fails
        /// TryParse and is treated as not IPv6.
        /// </summary>
        private static bool IsIPv6(String IP)
        {
            IPAddress address;

            return IPAddress.TryParse(IP, out address) && (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6);
        }

        /// <summary>
        /// isRunning must describe the service state before the restart. A stopped service is only
        /// started, and a failed stop ends the restart without trying to start.
        /// </summary>
        private static bool RestartNtpService(ILogger log, bool isRunning)
        {
            log.Write(LogLevel.WARNING, "DaemonNtpProvider.SetNtpServers: Restarting NTP service...");
            if (isRunning && !StopService(log))
            {
                log.Write(LogLevel.ERROR, "DaemonNtpProvider.SetNtpServers: Stopping NTP failed");
                return false;
            }

            if (!StartService(log))
            {
                log.Write(LogLevel.ERROR, "DaemonNtpProvider.SetNtpServers: Starting NTP failed");
                return false;
            }

            log.Write(LogLevel.WARNING, " DaemonNtpProvider.SetNtpServers: NTP service Restarted.");
            return true;
        }

        private static bool StopService(ILogger log)
        {
            try
            {
                // Blocks on the asynchronous shell call; success is whatever the shell result
                // reports for "NET STOP NTP".
                var res = Shell.StartAsync("NET", "STOP NTP").Result;
                return res.Success;
            }
            catch (Exception e)
            {
                log.Write(LogLevel.ERROR, "DaemonNtpProvider.StopService Failure: {0}", e.Message);
                return false;
            }
        }

        private static bool StartService(ILogger log)
        {
            try
            {
                var res = Shell.StartAsync("NET", "START NTP").Result;
                return res.Success;
            }
            catch (Exception e)
            {
                log.Write(LogLevel.ERROR, "DaemonNtpProvider.StartService Failure: {0}", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Prefers the path under configuration key Configuration/NVR/NTP/ConfigurationFile when
        /// that file exists, then falls back to NTP\etc\ntp.conf under the 32-bit Program Files
        /// folder. Returns null when neither exists.
        /// </summary>
        private static string GetNtpConfigFile(ILogger log)
        {
            var file = Configuration.Get("Configuration/NVR/NTP/ConfigurationFile", "");
            if (File.Exists(file))
            {
                log.Info($"NTP configuration file was found at '{file}'.");
                return file;
            }

            file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "NTP", "etc", "ntp.conf");
            log.Debug($"Looking for NTP configuration file at '{file}'.");

            if (File.Exists(file))
            {
                log.Info($"NTP configuration file was found at '{file}'.");
                return file;
            }

            log.Warn("NTP configuration file was not found.");
            return null;
        }

        private static IEnumerable<string> ReadNtpConfigFile(string cfgFile, ILogger log)
        {
                try
                {
                    var servers = new List<string>();
                    using (var orig = new StreamReader(cfgFile))
                    {
                        var line = orig.ReadLine();
                        while (line != null)
                        {
                            var trimText = line.TrimStart();
                            if (trimText.StartsWith("server", StringComparison.CurrentCulture))
                            {
                                var parts = trimText.Split(' ');
                                if (parts.Length >= 2)
                                {
                                    servers.Add(parts[1]);
                                }
                            }

                            line = orig.ReadLine();
                        }
                        orig.Close();
                    }
                    return servers;
            }
                catch (Exception e)
                {
                    log.Write(LogLevel.ERROR, "DaemonNtpProvider.ReadNtpConfigFile[{0}] - Failure: {1}", cfgFile, e.Message);
                    return null;
                }
        }

#region  debug only
        /// <summary>
        /// Debug helper that stops early if DnsUtil.IsLocalHost holds for any listed server.
        /// Otherwise, when some listed server is missing from the config, it calls SetNtpServers
        /// with updateEmptyOnly set, so the file is written only if it had no servers.
        /// </summary>
        public static void Test(ILogger log)
        {
            var servers = new[] { "1.uk.pool.ntp.org", "10.10.10.23", ilPoolServer, ilPoolServer, "10.10.20.2" };

            // if this is local check current
            if (servers.Any(JALNOBEX.Common.Net.DnsUtil.IsLocalHost))
            {
                log.Write(LogLevel.WARNING, " ~~NTP-DEBUG-ONLY: Has LOCAL Server - NO NEED for SetNtpServers...");
                return;
            }

            var olds = GetNtpServers(log).ToArray();
            if (servers.Any(s => !olds.Contains(s)))
            {
                var saved = SetNtpServers(servers, log, true);
                log.Write(LogLevel.WARNING, " ~~NTP-DEBUG-ONLY: DaemonNtpProvider.SetNtpServers done(saved={0})", saved);
            }
            else
            {
                log.Write(LogLevel.WARNING, " ~~NTP-DEBUG-ONLY: NO added servers - NO NEED for SetNtpServers...");
            }
        }
#endregion
    }
}
