/*
 * Exception that carries only a message, passed unchanged to the base Exception.
 */
using System;

namespace JALNOBEX.Common.Locks
{
    public class RecursionPreventionException : Exception
    {

        public RecursionPreventionException(string message) : base(message) { }

    }
}
