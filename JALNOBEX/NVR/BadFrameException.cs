using System;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// A frame whose sizes or headers do not add up, so it cannot be written.
    /// </summary>
    public class BadFrameException : Exception
    {
        public BadFrameException(string message) : base(message)
        {
        }
    }
}
