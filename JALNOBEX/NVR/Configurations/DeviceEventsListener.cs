/*
 * Dispatches a configuration sync for one device when a matching configuration-changed event
 * arrives, skipping it if the last sync ended too recently. Start registers one handler with the
 * tenant's event distributor under a freshly generated Guid. OnNewEvent filters incoming events
 * and asks the supplied factory for the current sync manager on each match. Dispose unregisters
 * with that same Guid, so it only has an effect after Start.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Log;
using JALNOBEX.Configurations;

namespace JALNOBEX.NVR.Configurations
{
    public class DeviceEventsListener : IDisposable
    {
        #region Properties

        readonly Guid deviceId;
        readonly Func<BaseSync> getSyncManager;
        readonly ILogger log;
        TimeSpan delayBetweenSyncs;
        /// <summary>
        /// Empty means no handler is registered; once set, the Guid is the key used to unregister.
        /// </summary>
        Guid eventDistributerId = Guid.Empty;

        #endregion

        #region Constructor

        public DeviceEventsListener(Guid deviceId, Func<BaseSync> getSyncManager)
        {
            this.deviceId = deviceId;
            this.getSyncManager = getSyncManager;
            log = TenantLocator.ResolveLog("JALNOBEX.NVR.Configurations");
            // Read from configuration as whole seconds, defaulting to 120.
            delayBetweenSyncs =
                TimeSpan.FromSeconds(
                    Configuration.Get<int>("Configuration/NVR/Timers/DeviceConfigurationChangedDelay", 120));
        }

        #endregion

        #region Public Methods
        public void Start()
        {
            SubscribeToEvents();
        }

        void SubscribeToEvents()
        {
            var eventDistributor = TenantLocator.Resolve<EventDistributer>();

            // Makes repeated Start calls register only one handler.
            if (eventDistributerId == Guid.Empty)
            {
                eventDistributerId = Guid.NewGuid();
                eventDistributor.RegisterNoAggrigate(eventDistributerId, OnNewEvent);
            }
        }

        void OnNewEvent(SystemEvent systemEvent)
        {
            if (systemEvent.SourceId == deviceId && systemEvent.SourceType == SourceType.Device &&
                systemEvent.EventType == EventType.DeviceConfigurationChanged)
            {
                var logStart = "BaseDevice - OnNewEvent, DeviceConfigurationChanged event caught.";
                // Resolved on every matching event rather than cached, so a null result means sync
                // is disabled for this device at that moment.
                var syncManager = getSyncManager();

                if (syncManager == null)
                {
                    log.Verbose($"{logStart} Sync won't be executed because sync is disabled for this device");
                    return;
                }

                // Example with the 120-second default: a sync that ended at 10:00:00 blocks an
                // event at 10:01:30, while an event at 10:02:01 dispatches.
                if (syncManager.LastSyncEndTime.Add(delayBetweenSyncs) < DateTime.Now)
                {
                    log.Verbose($"{logStart} Dispaching Sync. Event details:  {systemEvent}");
                    syncManager.DispatchSync();
                }
                else
                    log.Verbose($"{logStart} Sync won't be executed because Sync operation occured before less than {delayBetweenSyncs.TotalSeconds} ago");
            }
        }

        #endregion

        #region IDisposable Methods

        public void Dispose()
        {
            if (eventDistributerId != Guid.Empty)
            {
                var eventDistributor = TenantLocator.Resolve<EventDistributer>();
                // The Guid is not cleared afterwards.
                eventDistributor.Unregister(eventDistributerId);
            }
        }
        #endregion

    }
}
