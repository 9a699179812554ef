/*
 * Carries one public flag, isDisposed, which callers may read and set.
 */
using JALNOBEX.Gateway.Providers.Contract;

namespace JALNOBEX.Gateway.Providers
{
    public class ProxyLocker
    {
        public bool isDisposed;
    }
}
