/*
 * Implements ILogger with members that do nothing, so code can log without checking for a missing
 * logger.
 */
using System;

namespace JALNOBEX.Log
{
    /// <summary>
    /// A logger that writes nothing and has no level enabled; the default until a real one is set.
    /// </summary>
    public class NullLog : ILogger
    {
        /// <summary>
        /// Because this always returns false, callers that check the level first skip building
        /// their messages.
        /// </summary>
        public bool IsEnabledFor(LogLevel level) { return false; }
        /// <summary>
        /// Format strings and arguments are discarded without being formatted, so malformed formats
        /// never throw.
        /// </summary>
        public void Write(LogLevel logLevel, string format, params object[] args) { }
        public void Verbose(string message, Exception ex) { }
        /// <summary>
        /// The delegate is never called, so message text is never built.
        /// </summary>
        public void Verbose(Func<string> message) { }
        public void Verbose(string format, params object[] args) { }
        public void Debug(Func<string> message) { }
        public void Debug(string format, params object[] args) { }
        public void Info(string message, Exception ex) { }
        public void Info(Func<string> message) { }
        public void Info(string format, params object[] args) { }
        public void Warn(string message, Exception ex) { }
        public void Warn(Func<string> message) { }
        public void Warn(string format, params object[] args) { }
        public void Notice(string message, Exception ex) { }
        public void Notice(Func<string> message) { }
        public void Notice(string format, params object[] args) { }
        public void Error(string message, Exception ex) { }
        public void Error(Func<string> message) { }
        public void Error(string format, params object[] args) { }
        public void Alert(string message, Exception ex) { }
        public void Alert(Func<string> message) { }
        public void Alert(string format, params object[] args) { }
        /// <summary>
        /// Exceptions passed here are dropped without being read.
        /// </summary>
        public void Write(Exception exception) { }
        public void Write(Exception exception, string message) { }
    }
}
