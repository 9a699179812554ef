/*
 * Every requested Id yields a new AudioOutProvider carrying the given logger.
 */
using System;
using System.ComponentModel.Composition;
using JALNOBEX.Configurations;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    [Export(typeof(BaseProviderFactory<IAudioOutProvider>))]
    public class OutStreamProviderFactory : BaseProviderFactory<IAudioOutProvider>
    {

        public override IAudioOutProvider ProviderCreate(Guid Id, ILogger log)
        {
            return new AudioOutProvider {log = log};
        }

    }
}
