using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Utiliy class to manage windows services.
    /// </summary>
    public static class WindowsService
    {
        /// <summary>
        /// Both waits of a two-step transition each get this full span, so Start or Stop can block
        /// for up to twice the timeout.
        /// </summary>
        private static TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromSeconds(45);

        /// <summary>
        /// Returns one lock object per service name, so Start and Stop on the same service run one
        /// at a time while other services proceed in parallel.
        /// </summary>
        private static object GetLockObject(string serviceName)
        {
            // The outer lock guards the check-then-add on the shared dictionary, which is not
            // thread-safe on its own.
            lock (typeof(WindowsService))
            {
                // The dictionary is resolved by key through TenantLocator, so the lock objects are
                // shared by everything that resolves the same key.
                Dictionary<string, object> dic = TenantLocator.Resolve<Dictionary<string, object>>("WindowsServiceLockObjects", key => new Dictionary<string, object>());
                // Names are compared exactly, so names that differ only in case get separate
                // locks.
                if (!dic.ContainsKey(serviceName))
                {
                    dic.Add(serviceName, new object());
                }
                return dic[serviceName];
            }
        }

        /// <summary>
        /// Removes quotes and backslashes so the name cannot close the quoted sc.exe argument and
        /// add extra options.
        /// </summary>
        private static string SanitizeServiceName(string serviceName)
        {
            return serviceName.Replace("\"", string.Empty).Replace("\\", string.Empty);
        }

        /// <summary>
        /// Runs sc.exe and reports a non-zero exit code, or a wait that times out, as a failure.
        /// </summary>
        private static void RunScConfig(ProcessStartInfo startInfo)
        {
            using (Process process = Process.Start(startInfo))
            {
                if (!process.WaitForExit((int)DEFAULT_TIMEOUT.TotalMilliseconds))
                {
                    throw new System.TimeoutException($"sc.exe did not finish within '{DEFAULT_TIMEOUT}'.");
                }
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException($"sc.exe exited with code {process.ExitCode}.");
                }
            }
        }

        /// <summary>
        /// Starts the specified service.
        /// If the service is not Stopped it will not be started again.
        /// This behaviour is for safety reasons.
        /// </summary>
        /// <param name="serviceName">The name of the service to management.</param>
        public static void Start(string serviceName)
        {
            Start(serviceName, DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Starts the specified service.
        /// If the service is not Stopped it will not be started again.
        /// This behaviour is for safety reasons.
        /// </summary>
        /// <param name="serviceName">The name of the service to management.</param>
        /// <param name="timeout">The time span to wait before stop or start.</param>
        public static void Start(string serviceName, TimeSpan timeout)
        {
            // Held for the whole status check and wait, so a concurrent Stop on the same service
            // cannot interleave with this start.
            lock (GetLockObject(serviceName))
            {
                ILogger logger = TenantLocator.ResolveLog("Common.Utilities");
                try
                {
                    ServiceController service = new ServiceController(serviceName);
                    logger.Info($"Starting service '{serviceName}' in status {service.Status} with timeout of '{timeout}'...");
                    // Only the stopped and stopping states lead to a start; running, paused and
                    // start-pending return without action and still log Done.
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.StopPending:
                        case ServiceControllerStatus.Stopped:
                            // When StopPending, wait for the stop to finish first, because Start
                            // throws on a service that is not yet stopped.
                            service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            break;
                    }
                    logger.Info($"Starting service '{serviceName}' with timeout of '{timeout}'. Done.");
                }
                catch (Exception x)
                {
                    logger.Error($"Starting service '{serviceName}' with timeout of '{timeout}'. Failed. ", x);
                    // Any failure, including a wait that times out, is logged and rethrown
                    // wrapped, so callers see only ApplicationException.
                    throw new ApplicationException($"Failed to start service '{serviceName}'.", x);
                }
            }
        }

        /// <summary>
        /// Stops the specified service.
        /// If the service is not Running it will not be stopped again.
        /// This behaviour is for safety reasons.
        /// </summary>
        /// <param name="serviceName">The name of the service to management.</param>
        public static void Stop(string serviceName)
        {
            Stop(serviceName, DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Stops the specified service.
        /// If the service is not Running it will not be stopped again.
        /// This behaviour is for safety reasons.
        /// </summary>
        /// <param name="serviceName">The name of the service to management.</param>
        /// <param name="timeout">The time span to wait before stop or start.</param>
        public static void Stop(string serviceName, TimeSpan timeout)
        {
            lock (GetLockObject(serviceName))
            {
                ILogger logger = TenantLocator.ResolveLog("Common.Utilities");
                try
                {
                    logger.Info($"Stopping service '{serviceName}' with timeout of '{timeout}'...");
                    ServiceController service = new ServiceController(serviceName);
                    // Stopped needs no action; a paused service is stopped directly without being
                    // resumed first.
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            break;
                        case ServiceControllerStatus.Running:
                        case ServiceControllerStatus.Paused:
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                            break;
                        case ServiceControllerStatus.StopPending:
                            service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                            break;
                        // A service that is still starting cannot take a stop request, so wait
                        // until it is Running and then stop it.
                        case ServiceControllerStatus.StartPending:
                            // Waits up to twice the timeout in total before the service is
                            // stopped.
                            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                            break;
                    }
                    logger.Info($"Stopping service '{serviceName}' with timeout of '{timeout}'. Done.");
                }
                catch (Exception x)
                {
                    logger.Error($"Stopping service '{serviceName}' with timeout of '{timeout}'. Failed. ", x);
                    throw new ApplicationException($"Failed to stop service '{serviceName}'.", x);
                }
            }
        }

        /// <summary>
        /// Set the service as automatic
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void SetAutomatic(string serviceName)
        {
            #region Logging

            ILogger logger = TenantLocator.ResolveLog("Common.Utilities");
            try
            {
                logger.Info($"Setting the service '{serviceName}' as automatic...");
                // A null or empty name skips the sc.exe call but still logs Done and does not
                // throw.
                if (!String.IsNullOrEmpty(serviceName))
                {
                    //there is no direct api to do this...
                    var startInfo = new ProcessStartInfo("sc.exe", string.Format("config \"{0}\" start= auto", SanitizeServiceName(serviceName)))
                    {
                        CreateNoWindow = true,
                        UseShellExecute = false
                    };
                    RunScConfig(startInfo);
                    // Short pause after sc.exe exits before returning to the caller.
                    Thread.Sleep(500);
                }
                logger.Info($"Setting the service '{serviceName}' as automatic. Done.");
            }
            catch (Exception x)
            {
                logger.Error($"Setting the service '{serviceName}' as automatic. Failed. ", x);
                throw new ApplicationException($"Failed to set the service '{serviceName}' as automatic.", x);
            }

            #endregion Logging
        }

        /// <summary>
        /// Set the service as manual
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void SetManual(string serviceName)
        {
            #region Logging

            ILogger logger = TenantLocator.ResolveLog("Common.Utilities");
            try
            {
                logger.Info($"Setting the service '{serviceName}' as manual...");
                // Same rules as SetAutomatic; "demand" is the sc.exe start mode for manual.
                if (!String.IsNullOrEmpty(serviceName))
                {
                    //there is no direct api to do this...
                    var startInfo = new ProcessStartInfo("sc.exe", string.Format("config \"{0}\" start= demand", SanitizeServiceName(serviceName)))
                    {
                        CreateNoWindow = true,
                        UseShellExecute = false
                    };
                    RunScConfig(startInfo);
                    Thread.Sleep(500);
                }
                logger.Info($"Setting the service '{serviceName}' as manual. Done.");
            }
            catch (Exception x)
            {
                logger.Error($"Setting the service '{serviceName}' as manual. Failed. ", x);
                throw new ApplicationException($"Failed to set the service '{serviceName}' as manual.", x);
            }

            #endregion Logging
        }

        /// <summary>
        /// Set the service as disabled
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void Disable(string serviceName)
        {
            #region Logging

            ILogger logger = TenantLocator.ResolveLog("Common.Utilities");
            try
            {
                logger.Info($"Setting the service '{serviceName}' as disabled...");
                // Same rules as SetAutomatic, with start mode "disabled".
                if (!String.IsNullOrEmpty(serviceName))
                {
                    //there is no direct api to do this...
                    var startInfo = new ProcessStartInfo("sc.exe", string.Format("config \"{0}\" start= disabled", SanitizeServiceName(serviceName)))
                    {
                        CreateNoWindow = true,
                        UseShellExecute = false
                    };
                    RunScConfig(startInfo);
                    Thread.Sleep(500);
                }
                logger.Info($"Setting the service '{serviceName}' as disabled. Done.");
            }
            catch (Exception x)
            {
                logger.Error($"Setting the service '{serviceName}' as disabled. Failed. ", x);
                throw new ApplicationException($"Failed to set the service '{serviceName}' as disabled.", x);
            }

            #endregion Logging
        }

        /// <summary>
        /// Check if the service is running
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns>Is running.</returns>
        public static bool IsRunning(string serviceName)
        {
            #region Logging

            ILogger logger = TenantLocator.ResolveLog("Common.Utilities");
            bool isRunning = false;
            try
            {
                logger.Info($"Checking if service '{serviceName}' is running...");
                ServiceController svc = new ServiceController(serviceName);
                // StartPending counts as running, so this returns true before the service has
                // fully started.
                switch (svc.Status)
                {
                    case ServiceControllerStatus.StartPending:
                    case ServiceControllerStatus.Running:
                        isRunning = true;
                        break;

                    default:
                        break;
                }
            }
            catch (Exception x)
            {
                // Errors such as an unknown service are logged as a warning and reported as not
                // running rather than thrown.
                logger.Warn($"Checking if service '{serviceName}' is running. Failed. ", x);
            }

            logger.Info($"Checking if service '{serviceName}' is running. Done. Is running: {isRunning}.");

            #endregion Logging

            return isRunning;
        }
    }
}
