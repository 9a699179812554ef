/*
 * Passes calls on the application's ILogger interface to a log4net logger: each public method
 * names a LogLevel, ToLevel turns it into a log4net level, and one of three private Log overloads
 * checks that the level is enabled before building and writing the text. Formatted calls go
 * through Format, deferred calls run their delegate only when the level is enabled, and calls with
 * an exception hand it to log4net to render.
 */
using System;
using JALNOBEX.Log;
using Level = log4net.Core.Level;

namespace JALNOBEX.Common.Logger
{
    /// <summary>
    /// ILogger written through a log4net logger; each LogLevel maps to the log4net level of the
    /// same name, and MUTE, the highest, to Emergency so it is always written.
    /// </summary>
    public class Log4NetLogger : ILogger
    {
        /// <summary>
        /// Passed to log4net on every write as the boundary type, so the caller location in the log
        /// is the frame that called into this class, not a method here.
        /// </summary>
        private static readonly Type declaringType = typeof(Log4NetLogger);

        private readonly log4net.Core.ILogger logger;

        public Log4NetLogger(log4net.ILog log)
        {
            logger = log.Logger;
        }

        public static Level ToLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.VERBOSE: return Level.Verbose;
                case LogLevel.DEBUG: return Level.Debug;
                case LogLevel.INFO: return Level.Info;
                case LogLevel.NOTICE: return Level.Notice;
                case LogLevel.WARN: return Level.Warn;
                case LogLevel.ERROR: return Level.Error;
                case LogLevel.ALERT: return Level.Alert;
                case LogLevel.FATAL: return Level.Fatal;
                // MUTE and any value not named above land here, so they are written at Emergency,
                // above every other level this switch returns.
                default: return Level.Emergency;
            }
        }

        public bool IsEnabledFor(LogLevel level)
        {
            return logger.IsEnabledFor(ToLevel(level));
        }

        private void Log(LogLevel level, string message, Exception ex)
        {
            var l = ToLevel(level);
            if (logger.IsEnabledFor(l))
                logger.Log(declaringType, l, message, ex);
        }

        /// <summary>
        /// The delegate runs only after the enabled check, so costly text is never built for a
        /// level that is off.
        /// </summary>
        private void Log(LogLevel level, Func<string> message)
        {
            var l = ToLevel(level);
            if (logger.IsEnabledFor(l))
                logger.Log(declaringType, l, message(), null);
        }

        private void Log(LogLevel level, string format, object[] args)
        {
            var l = ToLevel(level);
            if (logger.IsEnabledFor(l))
                logger.Log(declaringType, l, Format(format, args), null);
        }

        /// <summary>
        /// Without arguments the text is written as is, so braces in it do no harm; a format that
        /// does not match its arguments is written with the arguments appended.
        /// </summary>
        private static string Format(string format, object[] args)
        {
            // A null format passes through unchanged, and with no arguments the text is not
            // parsed, so a message such as "{x}" is written as it is.
            if (args == null || args.Length == 0 || format == null)
                return format;
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                // For example "{0} of {1}" with the single argument 5 throws, and is written as
                // "{0} of {1} 5".
                return format + " " + string.Join(", ", args);
            }
        }

        /// <summary>
        /// Takes the level as a value, for callers that choose it at run time.
        /// </summary>
        public void Write(LogLevel logLevel, string format, params object[] args) { Log(logLevel, format, args); }

        public void Verbose(string message, Exception ex) { Log(LogLevel.VERBOSE, message, ex); }
        public void Verbose(Func<string> message) { Log(LogLevel.VERBOSE, message); }
        public void Verbose(string format, params object[] args) { Log(LogLevel.VERBOSE, format, args); }

        public void Debug(Func<string> message) { Log(LogLevel.DEBUG, message); }
        public void Debug(string format, params object[] args) { Log(LogLevel.DEBUG, format, args); }

        public void Info(string message, Exception ex) { Log(LogLevel.INFO, message, ex); }
        public void Info(Func<string> message) { Log(LogLevel.INFO, message); }
        public void Info(string format, params object[] args) { Log(LogLevel.INFO, format, args); }

        public void Warn(string message, Exception ex) { Log(LogLevel.WARN, message, ex); }
        public void Warn(Func<string> message) { Log(LogLevel.WARN, message); }
        public void Warn(string format, params object[] args) { Log(LogLevel.WARN, format, args); }

        public void Notice(string message, Exception ex) { Log(LogLevel.NOTICE, message, ex); }
        public void Notice(Func<string> message) { Log(LogLevel.NOTICE, message); }
        public void Notice(string format, params object[] args) { Log(LogLevel.NOTICE, format, args); }

        public void Error(string message, Exception ex) { Log(LogLevel.ERROR, message, ex); }
        public void Error(Func<string> message) { Log(LogLevel.ERROR, message); }
        public void Error(string format, params object[] args) { Log(LogLevel.ERROR, format, args); }

        public void Alert(string message, Exception ex) { Log(LogLevel.ALERT, message, ex); }
        public void Alert(Func<string> message) { Log(LogLevel.ALERT, message); }
        public void Alert(string format, params object[] args) { Log(LogLevel.ALERT, format, args); }

        /// <summary>
        /// Exceptions without a level are written as errors.
        /// </summary>
        public void Write(Exception exception) { Log(LogLevel.ERROR, exception?.Message, exception); }
        /// <summary>
        /// The text given here replaces the exception's message, while the exception itself is
        /// still passed on for log4net to render.
        /// </summary>
        public void Write(Exception exception, string message) { Log(LogLevel.ERROR, message, exception); }
    }
}
