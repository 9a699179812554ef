/*
 * Signals that a handler was asked for a provider it does not hold.
 */
namespace JALNOBEX.Gateway.NVR.Handlers
{
    using System;

    class NullProviderException : Exception
    {
        public NullProviderException(string msg) : base(msg) { }
    }
}
