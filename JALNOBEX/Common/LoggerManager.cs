using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using JALNOBEX.Common.Logger;
using JALNOBEX.Log;
using log4net;
using log4net.Appender;
using log4net.Config;
using Level = log4net.Core.Level;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Sets up log4net for the process (Start/Stop) and hands out the loggers of one tenant.
    /// Start takes the log4net section of the application's config file when there is one;
    /// otherwise, and when a logger is asked for before Start, it writes to
    /// Logs\&lt;application name&gt;.log beside the program.
    /// </summary>
    public class LoggerManager
    {
        private static readonly object sync = new object();
        private static bool started;

        /// <summary>
        /// Empty for the single tenant.
        /// </summary>
        public string TenantId { get; private set; }

        public LoggerManager()
            : this(string.Empty)
        {
        }

        public LoggerManager(string tenantId)
        {
            TenantId = tenantId ?? string.Empty;
        }

        private static ILoggerRepository Repository
        {
            get { return LogManager.GetRepository(typeof(LoggerManager).Assembly); }
        }

        public static void Start(string applicationName)
        {
            lock (sync)
            {
                if (started)
                    return;

                if (HasLog4NetSection())
                    XmlConfigurator.Configure(Repository);
                else
                    ConfigureFile(applicationName);

                started = true;
            }
        }

        public static void Stop()
        {
            lock (sync)
            {
                if (!started)
                    return;

                Repository.Shutdown();
                Repository.ResetConfiguration();
                started = false;
            }
        }

        private static bool HasLog4NetSection()
        {
            try
            {
                return ConfigurationManager.GetSection("log4net") != null;
            }
            catch (ConfigurationErrorsException)
            {
                // A log4net element the config file does not declare as a section.
                return false;
            }
        }

        private static void ConfigureFile(string applicationName)
        {
            if (string.IsNullOrEmpty(applicationName))
                applicationName = Path.GetFileNameWithoutExtension((Assembly.GetEntryAssembly() ?? typeof(LoggerManager).Assembly).Location);

            var layout = new PatternLayout("%date [%thread] %-7level [%property{flow}] %logger - %message%newline%exception");
            layout.ActivateOptions();

            var appender = new RollingFileAppender
            {
                Name = "File",
                File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", applicationName + ".log"),
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaxSizeRollBackups = 10,
                MaximumFileSize = "10MB",
                StaticLogFileName = true,
                LockingModel = new FileAppender.MinimalLock(),
                Layout = layout
            };
            appender.ActivateOptions();

            var hierarchy = (Hierarchy)Repository;
            hierarchy.Root.AddAppender(appender);
            hierarchy.Root.Level = Level.Info;
            hierarchy.Configured = true;
        }

        /// <summary>
        /// The logger of a category; with several tenants its name starts with the tenant id.
        /// </summary>
        public ILogger GetLogger(string category)
        {
            if (!started)
                Start(null);

            var name = TenantLocator.IsMultiTenant && !string.IsNullOrEmpty(TenantId) ? TenantId + "." + category : category;
            return new Log4NetLogger(LogManager.GetLogger(typeof(LoggerManager).Assembly, name));
        }
    }
}
