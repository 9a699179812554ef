/*
 * MEF exports this factory as a BaseProviderFactory<INVRProvider>. ProviderCreate returns a new
 * ONVIFNVRProvider holding the given logger and ignores the Id.
 */
using System;
using System.ComponentModel.Composition;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;

namespace JALNOBEX.Provider.ONVIF.NVR
{
    [Export(typeof(BaseProviderFactory<INVRProvider>))]
    class NVRProviderFactory : BaseProviderFactory<INVRProvider>
    {
        public override INVRProvider ProviderCreate(Guid Id, ILogger log)
        {
            return new ONVIFNVRProvider()
            {
                log = log
            };
        }
    }
}
