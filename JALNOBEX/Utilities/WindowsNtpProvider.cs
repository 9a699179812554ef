using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Microsoft.Win32;
using JALNOBEX.Log;
using JALNOBEX.Common.Shell;

namespace JALNOBEX.Utilities
{
    public static class WindowsNtpProvider
    {
        private const string ConfigKeyName = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\W32Time\Config";
        private const string ParamsKeyName = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\W32Time\Parameters";

        

        /// <summary>
        /// False both when W32Time is absent and when it is not running.
        /// </summary>
        public static bool IsRunning()
        {
            // if service not found, we got Win9X which is *not* NTP...
            var service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == "W32Time");
            return service != null && (service.Status == ServiceControllerStatus.Running);
        }

        public static IEnumerable<string> GetNtpServers(ILogger log)
        {
            var mode = GetTimeProvidingType(log);
            // NT5DS means domain hierarchy sync, with no manual peer list to read.
            if (string.IsNullOrEmpty(mode) || mode == "NT5DS")
            {
                log.Write(LogLevel.ERROR, "WindowsNtpProvider.GetNtpServers - W32Time in Non-NTP mode");
                return null;
            }

            var peerList = (string) Registry.GetValue(ParamsKeyName, "NtpServer", null);
            if (peerList == null)
            {
                log.Write(LogLevel.ERROR, "WindowsNtpProvider.GetNtpServers - NO W32Time/Parameters[NtpServer] found");
                return null;
            }

            // assume config is "ip1:port1,sig1 ip2:port2 sig2 ..." 
            return peerList.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(serverPair => new { hostName = serverPair, ip = serverPair.Split(',').FirstOrDefault() })
                .Where(e => !string.IsNullOrEmpty(e.ip))
                .Select(e => e.ip);

        }

        // see http://technet.microsoft.com/en-us/library/cc773061(WS.10).aspx
        public static bool SetNtpServers(IEnumerable<string> servers, ILogger log)
        {
            // Writes the peer list via w32tm, two Config registry values, then asks the service to
            // reload; the registry and update results do not affect the return.
            if (!SetTimeProvidingPeers(servers, log))
            {
                log.Write(LogLevel.ERROR, "SetNtpServers - SetTimeProvidingPeers failed");
                return false;
            }

            SetAllowedPhaseOffset(5*60); // allow faults to 5min
            SetSpikeWatchInterval(30); // seconds to watch system clock after it adjusts

            UpdateTimeProvidingService(log);
            return true;
        }

        private static bool DoProcess(string fileName, string args, ILogger log)
        {
            var res =  Process.StartAsync(fileName, args).Result;
            if (!res.Success)
            {
                log.Write(LogLevel.ERROR, "DoProcess - {0} failed(exit={1}): [{2}]", fileName, res.ExitCode, args);
            }

            return res.Success;
        }

        /// <summary>
        /// Always runs w32tm regardless of fileName, and only a negative exit code counts as
        /// failure.
        /// </summary>
        private static bool DoProcess0(string fileName, string args, ILogger log)
        {
            var exitCode = 0;
            try
            {
                var process = System.Diagnostics.Process.Start(@"w32tm", args);
                if (process != null)
                {
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                }
            }
            catch (Exception e)
            {
                log.Write(LogLevel.ERROR, "SetTimeProvidingPeers - [{0} {1}] Excepted: {2}", fileName, args, e.Message);
                return false;
            }

            if (exitCode < 0)
            {
                log.Write(LogLevel.ERROR, "SetTimeProvidingPeers - {0} failed(exit={1}): [{2}]", fileName, exitCode, args);
                return false;
            }

            return true;
        }

        #region Registry read/write

        /// <summary>
        /// Returns null when Type is absent; callers treat null like non-NTP mode.
        /// </summary>
        private static string GetTimeProvidingType(ILogger log)
        {
            var mode = (string) Registry.GetValue(ParamsKeyName, "Type", null);
            if (mode == null)
            {
                log.Write(LogLevel.ERROR, "GetTimeProvidingType - NO W32Time/Parameters[Type] found");
            }

            return mode;
        }

        // Every peer is suffixed with ",0x1" to indicate "SpecialInterval"
        // See http://technet.microsoft.com/en-us/library/cc773061(v=WS.10).aspx Step 4: Configure an NTP time server
        private static bool SetTimeProvidingPeers(IEnumerable<string> ntpPeers,ILogger log)
        {
            // use peers (if any), and use AD (if any). but NEVER crapy advised windowsupdate.com sites
            var peerList = string.Join(" ", ntpPeers.Select(p => p?.Replace("\"", string.Empty) + ",0x01"));
            // An empty list falls back to domain hierarchy only; otherwise manual peers plus
            // domain hierarchy.
            var type = string.IsNullOrEmpty(peerList) ? "DOMHIER" : "MANUAL,DOMHIER";

            // hebrew args translation...
            // ARG_CONFIG_SYNCFROM - בצע התאמה מהשירותים כאן המצויינים
            // ARG_CONFIG_MANUALPEERLIST - רשימה מופרדת ברווחים של כתובות אינטרנט לדגימה, בצע התאמה מהמקורות המדוגמים
            var args = $@"/config /syncfromflags:{type} /manualpeerlist:""{peerList}""";

            return DoProcess("w32tm", args, log);
        }

        private static bool UpdateTimeProvidingService(ILogger log)
        {
            // Makes the running service reload the configuration just written.
            return DoProcess("w32tm", @"/config /update", log);
        }

        // SpikeWatchPeriod[Default:900(15mins)] indicates how long the local system checks a newly acquired time stamp to make sure that the time 
        // correction is valid.Valid values are from 0 to a requirement for ever 
        // Enables use of w32tm /resync /adjust to make instantaneous local clock adjustments 
        //
        // 
        // MaxAllowedPhaseOffset[Default:3600(1hour)] indicates the maximum allowable phase correction in seconds. If the phase correction to the system clock 
        // exceeds this value, time synchronization does not occur and an event is logged with event ID 129 indicating that the phase has been exceeded
        private static void SetSpikeWatchInterval(uint spikeWatchPeriodSecs)
        {
            Registry.SetValue(ConfigKeyName, "SpikeWatchPeriod", spikeWatchPeriodSecs, RegistryValueKind.DWord);
        }

        private static void SetAllowedPhaseOffset(uint maxAllowedPhaseOffsetSecs)
        {
            Registry.SetValue(ConfigKeyName, "MaxAllowedPhaseOffset", maxAllowedPhaseOffsetSecs, RegistryValueKind.DWord);
        }
        #endregion
    }
}
