/*
 * Signals that a generated event filter predicate failed to compile, and puts the compiler's error
 * listing inside the exception message.
 */
using System;

namespace JALNOBEX.Common.Events
{
    public class CompiledEventFilterException : Exception
    {
        public CompiledEventFilterException(string codeErrors) : base(string.Format("Event filter could not compile the predicat.{0}Code errors:{0}{1}",
                                                                                                Environment.NewLine, codeErrors)) { }
    }
}
