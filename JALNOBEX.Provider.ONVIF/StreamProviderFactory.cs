/*
 * Exported through MEF as a BaseProviderFactory<IStreamProvider>, so a composition container can
 * discover it and call ProviderCreate, which builds an ONVIFStreamProvider and hands it the
 * supplied logger.
 */
using System.ComponentModel.Composition;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;

namespace JALNOBEX.Provider.ONVIF
{
    [Export(typeof(BaseProviderFactory<IStreamProvider>))]
    public class StreamProviderFactory : BaseProviderFactory<IStreamProvider>
    {
        public override IStreamProvider ProviderCreate(System.Guid Id, ILogger log)
        {
            return new ONVIFStreamProvider()
            {
                log = log
            };
        }
    }
}
