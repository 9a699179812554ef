/*
 * Exported through MEF as the PTZ provider factory, it picks a provider by comparing the requested
 * Id with the PELCO-D and PELCO-P identifiers and passes the logger to it. Any other Id, including
 * an unknown one, yields an ONVIF provider.
 */
using System;
using System.ComponentModel.Composition;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;

namespace JALNOBEX.Provider.ONVIF
{
    [Export(typeof(BaseProviderFactory<IPTZProvider>))]
    public class PTZProviderFactory : Gateway.Providers.Contract.BaseProviderFactory<IPTZProvider>
    {
        public override IPTZProvider ProviderCreate(Guid Id, ILogger log)
        {
            if (Id == PELCOD_PTZProvider.Id)
                return new PELCOD_PTZProvider { log = log };
            if (Id == PELCOP_PTZProvider.Id)
                return new PELCOP_PTZProvider { log = log };

            return new ONVIF_PTZProvider { log = log };
        }
    }
}
