/*
 * Provides the shared start and stop lifecycle for a hosted application. A derived class supplies
 * the tenants, names, logger category and the real start and stop work. At construction this base
 * sets culture, logging, version info, global exception hooks and a TLS certificate callback.
 * Start creates tenants, registers a LoggerManager per tenant and a ShutdownToken with
 * TenantLocator, then runs the derived start inside handling that logs, calls Stop and rethrows
 * when not interactive. Logger is assigned only in Start, so Stop, LogBanner and the error paths
 * need Start to have run first.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.BasicThreadPool;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Exceptions;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Configurations;
using JALNOBEX.Cryptography;
using JALNOBEX.Log;
using Version = System.Version;

namespace JALNOBEX.Application
{
    public abstract class ApplicationLauncher : IDisposable
    {
        private bool disposed;
        /// <summary>
        /// Created in Start and registered with TenantLocator so other code can request shutdown or
        /// restart; it is null before Start, which is why Stop and WaitForShutdown use
        /// null-conditional calls.
        /// </summary>
        private ShutdownToken shutdownToken;

        public ApplicationLauncher()
        {
            // Makes the invariant culture the default for threads of the app domain that have not
            // set their own, so formatting and parsing do not follow the machine's locale.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

            // Read before any tenant exists; Start later passes this flag to CreateTenants, and it
            // is false when the key is absent.
            TenantLocator.IsMultiTenant = Configurations.Configuration.Get<bool>("Configuration/IsMultiTenant", false);

            // Set up logger
            LoggerManager.Start(ApplicationName);

            // Both handlers write through Logger?. because Logger stays null until Start assigns
            // it, and these events can fire before that.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

            // GetExecutingAssembly is the assembly holding this base class, so the version comes
            // from that file, not necessarily from the derived application's assembly.
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // The Version constructor throws when FileVersion is null or not dotted numbers, so
            // construction fails for a file without a numeric file version.
            FileVersion = new Version(versionInfo.FileVersion);
            ProductVersion = versionInfo.ProductVersion;

            //this will allow self-signed ssl 
            if (ServicePointManager.ServerCertificateValidationCallback == null)
            {
                // Installed only when no callback exists yet, so a callback set earlier in the
                // process is left in place.
                ServicePointManager.ServerCertificateValidationCallback += 
                    delegate (object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                    {
                        // With any other error combination, such as a name mismatch, the
                        // certificate is rejected; a chain error alone passes only when the
                        // certificate's subject string equals its issuer string.
                        if (sslPolicyErrors == SslPolicyErrors.None)
                            return true;

                        // accept a self-signed certificate only when its name matches
                        return sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors
                            && cert != null
                            && cert.Subject == cert.Issuer;
                    };
            }
        }

        /// <summary>
        /// Raised on a dedicated thread when the shutdown token signals a restart; with no
        /// subscriber, a restart request stops the application instead.
        /// </summary>
        public event Action Restart;

        public ILogger Logger { get; private set; }
        protected TenantInfo[] Tenants { get; private set; }

        /// <summary>
        /// Called once per Start; the returned array is enumerated right away, so it must not be
        /// null.
        /// </summary>
        protected abstract TenantInfo[] CreateTenants(bool isMultiTenant);

        protected abstract void StopInternal();

        public abstract string ApplicationName { get; }
        protected abstract string LoggerCategory { get; }

        protected virtual Version ExpectedDatabaseVersion => null;

        public string ProductVersion { get; private set; }
        public Version FileVersion { get; private set; }

        ~ApplicationLauncher()
        {
            // Dispose does not branch on disposing, so the finalizer path also stops the static
            // LoggerManager.
            Dispose(false);
        }

        /// <summary>
        /// Wraps the derived start so every failure ends in logging and Stop; success goes only to
        /// the OS event log here, while Start writes the log banner.
        /// </summary>
        private void StartInternal()
        {
            try
            {
                StartInternalImplementation();

                OsEventLog.Info($"{ApplicationName} started.{Environment.NewLine}Version:{ProductVersion}");
            }
            catch (DllNotFoundException dex)
            {
                string message = $"{ApplicationName} cannot be started. A dll is missing {dex.Message}.";
                string fullText = $"{message}{Environment.NewLine}Exception: {dex.ToFlatString()}";
                OsEventLog.Error(fullText);
                Logger.Write(LogLevel.Fatal, message);
                Logger.Write(LogLevel.MUTE, fullText);
                // Stop runs before the rethrow, so the pool and logging are shut down even when
                // the host then terminates.
                Stop();

                // if not have console window, we re-throw because outside of this function, it does not have try catch and the AppDomain will log an empty ServiceOnStart message.
                if (!Environment.UserInteractive)
                    throw new ApplicationException(message);
            }
            catch (AggregateException ex)
            {
                // The aggregate is first reduced by PeelOff and then handled like any other
                // failure.
                HandleException(ex.PeelOff());
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Logs the fatal reason, a verbose JSON dump and an OS event log entry, then stops; the
        /// thrown ApplicationException carries only the short message.
        /// </summary>
        private void HandleException(Exception ex)
        {
            string message = $"{ApplicationName} cannot be started.{Environment.NewLine}Reason: {ex.Message}";
            string fullText = $"{message}{Environment.NewLine}Exception: {ex.ToFlatString()}";
            Logger.Write(LogLevel.Fatal, fullText);
            Logger.Verbose(ex.ToJson());
            OsEventLog.Error(fullText);
            Stop();

            // if not have console window, we re-throw because outside of this function, it does not have try catch and the AppDomain will log an empty ServiceOnStart message.
            if (!Environment.UserInteractive)
                throw new ApplicationException(message);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeat calls do nothing, so the logger is stopped at most once per
            // instance.
            if (disposed)
                return;

            // Release all resource

            //Dispose linked services
            LoggerManager.Stop();

            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Order matters: tenant loggers must be registered before ResolveLog, and Logger must
        /// exist before LogBanner and StartInternal, which both write to it.
        /// </summary>
        public void Start()
        {
            Tenants = CreateTenants(TenantLocator.IsMultiTenant);
            Common.BasicThreadPool.LongRuningThreadPool.PreLoad();

            foreach (TenantInfo tenant in Tenants)
            {
                Guid tenantId = tenant.Id;

                // One LoggerManager per tenant, named by the string form of the tenant id.
                TenantLocator.Register<LoggerManager>(new LoggerManager(tenantId.ToString()));
            }

            Logger = TenantLocator.ResolveLog(LoggerCategory);

            Configurations.Configuration.Logger = TenantLocator.ResolveLog("ConfigurationRepository");

            //
            // this handles restart
            //
            shutdownToken = new ShutdownToken();
            shutdownToken.Shuttingdown += shutdownToken_Shuttingdown;
            TenantLocator.Register<ShutdownToken>(shutdownToken);

            LogBanner("launching...");
            StartInternal();
            // The banner is skipped when the token reports shutdown, which a failed start can
            // cause because Stop calls Shutdown.
            if (shutdownToken == null || !shutdownToken.InShutdown)
                LogBanner("is up and running.");
        }

        private void shutdownToken_Shuttingdown(ShutdownToken.ShutdownType shutdownType)
        {
            // Only restart requests are handled here; other shutdown types are ignored.
            if (shutdownType == ShutdownToken.ShutdownType.Restart)
            {
                Logger.Write(LogLevel.Info, $"{ApplicationName} is requested to restart (from within).");

                //
                // hard restart simply terminates and the service manager will start it again
                // to achieve this, the callback must be connected to the Restart event

                if (Restart == null)
                {
                    Logger.Write(LogLevel.Warn, $"Restart function is not available.");
                    Stop();
                }
                else
                {
                    //
                    // a restart must be initiated on its own thread
                    //
                    AutoResetEvent signal = new AutoResetEvent(false);
                    // The thread is foreground, so the process stays alive until the restart
                    // action returns; the caller blocks on the signal only until the thread has
                    // begun, not until the restart ends.
                    new System.Threading.Thread(() =>
                    {
                        signal.Set();

                        // The pattern match reads Restart once into a local, so a handler removed
                        // after the earlier null check cannot cause a null call.
                        if (Restart is Action restartAction)
                        {
                            Logger.Write(LogLevel.Info, $"{ApplicationName} is restarting...");
                            try
                            {
                                restartAction();
                            }
                            catch(Exception ex)
                            {
                                // A failed restart is logged and the Done line is still written.
                                Logger.Error($"Restart failed. ", ex);
                            }
                            Logger.Write(LogLevel.Info, $"{ApplicationName} is restarting. Done.");
                        }
                    })
                    { IsBackground = false, Name = "JALNOBEX: Restart Thread" }.Start();

                    //
                    // must wait for assurance that restart thread is actually started
                    //
                    signal.WaitOne();
                }
            }
        }

        /// <summary>
        /// Needs Logger, so it must not run before Start; if StopInternal throws, the token is not
        /// signalled, but the thread pool and logging are still stopped in finally.
        /// </summary>
        public void Stop()
        {
            Logger.Write(LogLevel.Info, $"{ApplicationName} is requested to stop...");
            try
            {
                //Call internal stop
                StopInternal();

                //Trigger exit flag.
                shutdownToken?.Shutdown();

                LogBanner("stopped.");

            }
            catch (Exception ex)
            {
                Logger.Error($"{ApplicationName} service failed to stop. ", ex);
            }
            finally
            {
                try
                {
                    // Any error from stopping the pool or the logger is swallowed, so cleanup
                    // never throws out of Stop.
                    Common.BasicThreadPool.LongRuningThreadPool.Stop();

                    LoggerManager.Stop();
                }
                catch
                {
                }
            }
        }

        public void WaitForShutdown()
        {
            // Blocks until the token is shut down; returns at once when Start never ran.
            shutdownToken?.Wait();
        }

        private void LogBanner(string message)
        {
            // Each banner is three Info lines: 150 asterisks, the name, version and message after
            // 16 spaces, then 150 asterisks again.
            Logger.Write(LogLevel.Info, new string('*', 150));
            Logger.Write(LogLevel.Info, $"{new string(' ', 15)} {ApplicationName} {ProductVersion} {message}");
            Logger.Write(LogLevel.Info, new string('*', 150));
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Logger?.Write(LogLevel.Fatal, $"Unhandled Execption: {e.ExceptionObject.ToString()}");
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Logger?.Write(LogLevel.Fatal, $"UnobservedTask Execption: {e.Exception.ToFlatString()}");
        }

        protected async Task PrepareHttps(NetworkSettings network)
        {
            // Does nothing unless self-signed mode is on; the configured host must be a concrete
            // name or address, as a certificate cannot be made for the wildcard.
            if (network.Https.UseSelfSignedCertificate)
            {
                string host = Configurations.Configuration.Get<string>("Configuration/WebApi/Host", "*");
                if (host == "*")
                    throw new ApplicationException("Cannot create self-signed certificate for host '*', change to specific hostname or ip in the configuration.repository file.");
                
                //
                // generate and install self-signed certificate to the root list
                //
                await Cryptography.Https.Prepare(network.Https.Port, network.Https.CertificateIssuedTo, (message) => { Logger.Info(message); });

                Logger.Info($"HTTPS Note: only requests to '{network.Https.CertificateIssuedTo}' will not result in your browser rejecting the certificate.");
            }
        }

        protected string[] GetHosts(NetworkSettings network)
        {
            string wanHost = Configurations.Configuration.Get<string>("Configuration/WebApi/Host", "*");

            //
            // need to convert UriPrefix to UriPrefixCollection because OWINHost only allow Uri start with 
            // http://localhost:80 (widl card) or other specific addresses. 
            // exception: Failed to listen on the prefix 'http://+:80/' because it does not have the NT Enterprise rights
            //
            string httpHost = new UriBuilder("http", wanHost, network.Http.Port).ToString();
            // Both prefixes share the configured host and differ in scheme and port, e.g. host
            // server1 with ports 8080 and 8443 gives an http prefix on 8080 and an https prefix on
            // 8443.
            string httpsHost = new UriBuilder("https", wanHost, network.Https.Port).ToString();
            return new[] { httpHost, httpsHost };
        }

        /// <summary>
        /// Runs the whole lifecycle on the calling thread and needs T to have a public
        /// parameterless constructor; Start returns once started, WaitForShutdown then blocks, and
        /// Dispose follows.
        /// </summary>
        public static void LaunchInConsole<T>() where T : ApplicationLauncher
        {
            var launcher = Activator.CreateInstance<T>();
            Console.Title = $"{launcher.ApplicationName} {launcher.ProductVersion}";

            string minimizeConsole = ConfigurationManager.AppSettings["minimizeConsole"];
            // A value that is set but is neither true nor false makes Boolean.Parse throw before
            // the launcher starts.
            if (!String.IsNullOrEmpty(minimizeConsole) && Boolean.Parse(minimizeConsole))
                ConsoleUtil.MinimizeConsoleWindow();

            launcher.Start();

            launcher.WaitForShutdown();

            launcher.Dispose();
        }

        public virtual Task<SystemInfo> GetSystemInfo()
        {
            // The system info file is created on first call if missing, so the SystemUniqueId read
            // below is available.
            if (!System.IO.File.Exists(TenantInstance<SystemInfoFile>.Instance.FilePath))
                TenantInstance<SystemInfoFile>.Instance.Initialize();

            // Nothing is awaited, so the returned task has already completed.
            return Task.FromResult(new SystemInfo()
            {
                SystemVersion = FileVersion,
                Name = ApplicationName,
                SystemUniqueId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId
            });
        }

        /// <summary>
        /// Called by StartInternal after Logger and the shutdown token exist; any exception thrown
        /// here is logged and leads to Stop.
        /// </summary>
        protected abstract void StartInternalImplementation();
    }
}
