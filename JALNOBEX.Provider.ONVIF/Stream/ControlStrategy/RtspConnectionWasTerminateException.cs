/*
 * An exception type with no state of its own; its three constructors pass the message and inner
 * exception to System.Exception.
 */
using System;

namespace JALNOBEX.Provider.ONVIF.Stream.ControlStrategy
{
    public class RtspConnectionWasTerminateException : Exception
    {
        public RtspConnectionWasTerminateException() { }

        public RtspConnectionWasTerminateException(String message) : base(message) { }

        /// <summary>
        /// The inner exception is kept in InnerException.
        /// </summary>
        public RtspConnectionWasTerminateException(String message, Exception inner) : base(message, inner) { }
    }
}
