/*
 * Wraps another ILogger and hands each write, as a deferred lambda, to one SuppressRepeatAction
 * built with the given timeout, or 5 seconds by default. The inner logger is called only if that
 * action runs the lambda. Lazy Func<string> overloads first ask the inner logger whether the level
 * is enabled and evaluate the text only then. Exception overloads log the message plus ex.Message
 * at their own level, then the message plus the full exception at Verbose.
 */
using System;

namespace JALNOBEX.Log
{
    public class SuppressRepeatLogger : ILogger
    {
        ILogger logger;
        /// <summary>
        /// A single instance is shared by every write method of this logger.
        /// </summary>
        SuppressRepeatAction suppressRepeatAction;

        public SuppressRepeatLogger(ILogger logger)
            : this(logger, TimeSpan.FromSeconds(5))
        {
        }

        public SuppressRepeatLogger(ILogger logger, TimeSpan timeOut)
        {
            this.logger = logger;
            suppressRepeatAction = new SuppressRepeatAction(timeOut);
        }

        public void Write(LogLevel logLevel, string format, params object[] args)
        {
            // The lambda captures logLevel, format and args at call time; Suppress decides whether
            // it runs.
            suppressRepeatAction.Suppress(() => logger.Write(logLevel, format, args));
        }

        public void Write(Exception exception)
        {
            suppressRepeatAction.Suppress(() => logger.Write(exception));
        }

        public void Write(Exception exception, string message)
        {
            suppressRepeatAction.Suppress(() => logger.Write(exception, message));
        }

        public void Verbose(string message, Exception ex)
        {
            // Interpolating ex uses its ToString, so the stack trace follows the message on a new
            // line. The composed text is passed as the format with no args.
            Verbose($"{message}{Environment.NewLine}{ex}");
        }

        public void Verbose(Func<string> message)
        {
            // When VERBOSE is off, message() is never called, so its formatting cost is skipped.
            if (logger.IsEnabledFor(LogLevel.VERBOSE))
                Verbose(message());
        }

        public void Verbose(string format, params object[] args)
        {
            // Unlike the other levels, Verbose forwards to logger.Verbose rather than to
            // logger.Write with a level.
            suppressRepeatAction.Suppress(() => logger.Verbose(format, args));
        }

        public void Debug(Func<string> message)
        {
            if (logger.IsEnabledFor(LogLevel.DEBUG))
                Debug(message());
        }

        public void Debug(string format, params object[] args)
        {
            suppressRepeatAction.Suppress(() => logger.Write(LogLevel.DEBUG, format, args));
        }

        public void Info(string message, Exception ex)
        {
            // This goes through the lazy overload, so ex.Message is read only when INFO is
            // enabled. For example, with INFO off and VERBOSE on, only the full Verbose entry
            // below is written.
            Info(() => $"{message} {ex.Message}");
            Verbose(message, ex);
        }

        public void Info(Func<string> message)
        {
            if (logger.IsEnabledFor(LogLevel.INFO))
                Info(message());
        }

        public void Info(string format, params object[] args)
        {
            suppressRepeatAction.Suppress(() => logger.Write(LogLevel.INFO, format, args));
        }

        public void Warn(string message, Exception ex)
        {
            Warn(() => $"{message} {ex.Message}");
            Verbose(message, ex);
        }

        public void Warn(Func<string> message)
        {
            if (logger.IsEnabledFor(LogLevel.WARN))
                Warn(message());
        }

        public void Warn(string format, params object[] args)
        {
            suppressRepeatAction.Suppress(() => logger.Write(LogLevel.WARN, format, args));
        }

        public void Notice(string message, Exception ex)
        {
            Notice(() => $"{message} {ex.Message}");
            Verbose(message, ex);
        }

        public void Notice(Func<string> message)
        {
            if (logger.IsEnabledFor(LogLevel.NOTICE))
                Notice(message());
        }

        public void Notice(string format, params object[] args)
        {
            suppressRepeatAction.Suppress(() => logger.Write(LogLevel.NOTICE, format, args));
        }

        public void Error(string message, Exception ex)
        {
            Error(() => $"{message} {ex.Message}");
            Verbose(message, ex);
        }

        public void Error(Func<string> message)
        {
            if (logger.IsEnabledFor(LogLevel.ERROR))
                Error(message());
        }

        public void Error(string format, params object[] args)
        {
            suppressRepeatAction.Suppress(() => logger.Write(LogLevel.ERROR, format, args));
        }

        public void Alert(string message, Exception ex)
        {
            Alert(() => $"{message} {ex.Message}");
            Verbose(message, ex);
        }

        public void Alert(Func<string> message)
        {
            if (logger.IsEnabledFor(LogLevel.ALERT))
                Alert(message());
        }

        public void Alert(string format, params object[] args)
        {
            suppressRepeatAction.Suppress(() => logger.Write(LogLevel.ALERT, format, args));
        }

        public bool IsEnabledFor(LogLevel level)
        {
            return logger.IsEnabledFor(level);
        }
    }
}
