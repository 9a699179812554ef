/*
 * Defines the logging contract: a LogLevel scale with alias spellings, and an ILogger interface
 * with format, lazy Func<string> and exception overloads for its levels.
 */
using System;

namespace JALNOBEX.Log
{
    /// <summary>
    /// The primary levels run in ascending severity from VERBOSE = 0 to FATAL = 7, so comparing
    /// their numbers orders them.
    /// </summary>
    public enum LogLevel
    {
        VERBOSE,
        DEBUG,
        INFO,
        NOTICE,
        WARN,
        ERROR,
        ALERT,
        FATAL,

        // The other spellings the parts use, each the same level as the one it names.
        Verbose = VERBOSE, Verbos = VERBOSE, VERB = VERBOSE, VRB = VERBOSE,
        Trace = VERBOSE, TRACE = VERBOSE, DBGTRACE = VERBOSE, DEVELOP = VERBOSE,
        Debug = DEBUG, DBG = DEBUG, DEBG = DEBUG,
        Info = INFO, INF = INFO, Information = INFO, INFORMATION = INFO, Normal = INFO,
        Notice = NOTICE,
        Warn = WARN, Warning = WARN, WARNING = WARN,
        Error = ERROR, ERR = ERROR,
        Alert = ALERT, Critical = ALERT, Assert = ALERT,
        /// <summary>
        /// Fatal = FATAL = 7 is the last member before MUTE, so MUTE takes the next value, 8.
        /// </summary>
        Fatal = FATAL,
        // MUTE comes after FATAL, the highest of all.
        MUTE,
    }

    public interface ILogger
    {
        /// <summary>
        /// SuppressRepeatLogger calls this before it runs a Func&lt;string&gt; message, so that
        /// text is built only when the level is enabled.
        /// </summary>
        bool IsEnabledFor(LogLevel level);
        void Write(LogLevel logLevel, string format, params object[] args);

        void Verbose(string message, Exception ex);
        void Verbose(Func<string> message);
        void Verbose(string format, params object[] args);

        /// <summary>
        /// Debug has no (message, Exception) overload, unlike the other levels here.
        /// </summary>
        void Debug(Func<string> message);
        void Debug(string format, params object[] args);

        void Info(string message, Exception ex);
        void Info(Func<string> message);
        void Info(string format, params object[] args);

        void Warn(string message, Exception ex);
        void Warn(Func<string> message);
        void Warn(string format, params object[] args);

        void Notice(string message, Exception ex);
        void Notice(Func<string> message);
        void Notice(string format, params object[] args);

        void Error(string message, Exception ex);
        void Error(Func<string> message);
        void Error(string format, params object[] args);

        void Alert(string message, Exception ex);
        void Alert(Func<string> message);
        void Alert(string format, params object[] args);

        void Write(Exception exception);
        void Write(Exception exception, string message);
    }
}
