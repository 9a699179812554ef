/*
 * Wraps one serial provider, created and initialized in the constructor, with a reference count
 * starting at zero that callers raise and lower by hand.
 */
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Gateway.NVR.Handlers
{
    using System;
    using Common.Types;
    using Gateway.Providers.Contract;

    internal class SerialHandler
    {
        /// <summary>
        /// Gets the Serial strategy provider support serial commands
        /// </summary>
        public ISerialProvider serialProvider { get; private set; }

        public int RefCount { get; private set; }

        public int IncRefCount()
        {
            return ++RefCount;
        }

        /// <summary>
        /// Never goes below zero: at zero it returns 0 and leaves the count unchanged.
        /// </summary>
        public int DecRefCount()
        {
            if (RefCount > 0)
                return --RefCount;
            return 0;
        }

        internal SerialHandler(ProviderLocator si, EndPoint dnsEndPoint, User user,
       SerialSettings serialSettings, Guid serailProviderStrategyId)
        {
            RefCount = 0;
            // CreateProvider throws KeyNotFoundException for an unknown strategy id, so no handler
            // is built.
            serialProvider = si.CreateProvider<ISerialProvider>(serailProviderStrategyId);
            serialProvider.Initialize(dnsEndPoint, user, serialSettings);
        }
    }
}
