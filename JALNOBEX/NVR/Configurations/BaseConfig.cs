/*
 * Holds what each device configuration area shares: the device id, a logger resolved for the
 * config area, the connection data that supplies the endpoint, and a factory for the device
 * handler. Subclasses reach the device through GetDeviceProvider and report changes through the
 * two events. The two sync methods default to already-completed no-ops.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using EndPoint = JALNOBEX.Common.Types.EndPoint;

namespace JALNOBEX.NVR.Configurations
{
    public abstract class BaseConfig
    {
        protected Guid deviceId;
        protected ILogger log;
        /// <summary>
        /// Invoked again on every GetHandler call; nothing is cached here.
        /// </summary>
        private readonly Func<Task<DeviceHandler>> handler;
        private ConnectionData connectionData;

        public event Action OnConfigurationChange;

        public event Func<IBaseCommonType[], JALNOBEX.Common.SourceType, Task> OnNewSourceEvent;

        // A configuration that keeps nothing of its own (analytics, capabilities) has nothing to sync.
        public virtual Task SyncDevice() { return TaskExtension.VoidTaskResult(); }

        public virtual Task SyncDB() { return TaskExtension.VoidTaskResult(); }

        protected EndPoint endPoint => connectionData.EndPoint;

        protected void InvokeOnConfigurationChange()
        {
            if (OnConfigurationChange != null)
            {
                OnConfigurationChange();
            }
        }

        protected BaseConfig(Guid deviceId,
                              Func<Task<DeviceHandler>> handler,
                             ConnectionData connectionData)
        {
            this.connectionData = connectionData;
            this.deviceId = deviceId;
            this.handler = handler;
            this.log = TenantLocator.ResolveLog("NVR.Config");
        }

        public Task<DeviceHandler> GetHandler()
        {
            return handler();
        }

        public async Task<IDeviceProvider> GetDeviceProvider()
        {
            // Yields null when the handler itself is null, so callers must check the provider
            // before using it.
            return (await GetHandler())?.DeviceProvider;
        }

        /// <summary>
        /// Returns a completed task when there are no subscribers; with several subscribers, only
        /// the last handler's task is returned and awaited.
        /// </summary>
        protected Task NotifyNewSources(IBaseCommonType[] newSources, JALNOBEX.Common.SourceType sourceType)
        {
            return OnNewSourceEvent == null
                            ? TaskExtension.VoidTaskResult()
                            : OnNewSourceEvent(newSources, sourceType);
        }
    }
}
