/*
 * Exception that carries only a message and adds nothing beyond the base Exception.
 */
using System;
using System.Collections.Concurrent;


namespace JALNOBEX.Common.Locks
{
    public class TimeoutLockerException : Exception
    {
        public TimeoutLockerException(string message) : base(message) { }
    }
}
