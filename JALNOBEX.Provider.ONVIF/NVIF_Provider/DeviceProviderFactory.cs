/*
 * Registers through MEF a device provider factory whose ProviderCreate returns a new
 * ONVIFDeviceProvider on each call, with the given logger assigned.
 */
using System;
using System.ComponentModel.Composition;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.Provider.ONVIF;

namespace NVIF_Provider
{
    [Export(typeof(BaseProviderFactory<IDeviceProvider>))]
    internal class DeviceProviderFactory : BaseProviderFactory<IDeviceProvider>
    {
        public override IDeviceProvider ProviderCreate(Guid Id, ILogger log)
            => new ONVIFDeviceProvider() { log = log };
    }
}
