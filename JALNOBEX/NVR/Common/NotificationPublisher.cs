/*
 * Turns NVR conditions into SystemEvent objects and hands each one to a SystemEventPubSub resolved
 * once in the constructor. These cover device status, configuration create/update/delete, storage
 * and maintenance conditions, PTZ locks, upgrades, shutdown and redundancy switches. Every public
 * method fills a new SystemEvent with its event type, source type and id, operation, mode, state,
 * scope and any key/value extra data, then calls SubmitItem. Nothing is kept between calls apart
 * from the pub/sub reference and the fixed set of internal source types. Methods whose source is
 * the NVR itself read its unique id from SystemInfoFile at each call.
 */
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.Common
{
    public class NotificationPublisher : TenantInstance<NotificationPublisher>, INotificationPublisher
    {
        /// <summary>
        /// Source types (Rule and Profile) that get Public scope in the scope-choosing overloads of
        /// NotifyCreate and NotifyUpdate and in ErrorCreate. Every other source type gets System
        /// scope there.
        /// </summary>
        private readonly HashSet<SourceType> internalTypes;
        /// <summary>
        /// Sink shared by every method here. It is resolved from TenantLocator in the constructor,
        /// so the SystemEventPubSub has to be resolvable for the tenant before this publisher is
        /// created.
        /// </summary>
        private readonly SystemEventPubSub pubSub;

        public NotificationPublisher() : base("NVR.Notifications.Publisher")
        {
            this.pubSub = TenantLocator.Resolve<SystemEventPubSub>();
            this.internalTypes = new HashSet<SourceType>
            {
                SourceType.Rule, SourceType.Profile
            };
        }

        #region INotificationPublisher Members
        /// <summary>
        /// Submits a caller-built event as is, without any of the fields the other methods set.
        /// </summary>
        public void Notify(SystemEvent systemEvent)
        {
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyDeviceState(Guid deviceId, EventState state, ErrorCodes[] errorCodes)
        {
            // Device status is sent as ONOFF with KeepLastState set and Private scope. Error
            // codes, when given, are converted by ToExtraData; a null array leaves ExtraData null.
            SystemEvent systemEvent = new SystemEvent
            {
                EventType = EventType.DeviceStatus,
                SourceType = SourceType.Device,
                SourceId = deviceId,
                Operation = EventOperation.Changed,
                EventState = state,
                EventMode = EventMode.ONOFF,
                KeepLastState = true,
                ExtraData = errorCodes != null ? errorCodes.ToExtraData() : null,
                Scope = EventScope.Private
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifySourceSetting(Guid sourceId)
        {
            // A setting change on a video source is one PULSE with state On and System scope. It
            // carries only the source id, not what changed.
            SystemEvent systemEvent = new SystemEvent
            {
                EventType = EventType.Configuration,
                SourceType = SourceType.VideoSource,
                SourceId = sourceId,
                Operation = EventOperation.Changed,
                EventMode = EventMode.PULSE,
                EventState = EventState.On,
                Scope = EventScope.System
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyCreate(Guid id, SourceType sourceType)
        {
            // This overload always uses Public scope, whatever the source type, and sets neither
            // EventState nor ExtraData.
            SystemEvent systemEvent = new SystemEvent
            {
                SourceId = id,
                SourceType = sourceType,
                EventType = EventType.Configuration,
                EventMode = EventMode.ONOFF,
                Operation = EventOperation.New,
                Scope = EventScope.Public
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyCreate(Guid id, SourceType sourceType, object sourceObject, string objectName)
        {
            // The object is sent as JSON. It is wrapped with objectName in a JsonWrapper,
            // serialized by ToJson and stored under the key "Object". Example: sourceType Rule
            // gives Public scope; sourceType Device gives System scope.
            SystemEvent systemEvent = new SystemEvent
            {
                SourceId = id,
                SourceType = sourceType,
                EventType = EventType.Configuration,
                EventMode = EventMode.ONOFF,
                Operation = EventOperation.New,
                Scope = internalTypes.Contains(sourceType) ? EventScope.Public : EventScope.System,
                ExtraData = new[] { new KeyValue("Object", new JsonWrapper { Name = objectName, Data = sourceObject }.ToJson()) }
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// An update is sent as EventOperation.Changed with EventMode.ONOFF; no dedicated update
        /// operation is used.
        /// </summary>
        public void NotifyUpdate(Guid id, SourceType sourceType)
        {
            SystemEvent systemEvent = new SystemEvent
            {
                SourceId = id,
                SourceType = sourceType,
                EventType = EventType.Configuration,
                EventMode = EventMode.ONOFF,
                Operation = EventOperation.Changed,
                Scope = internalTypes.Contains(sourceType) ? EventScope.Public : EventScope.System
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyUpdate(Guid id, SourceType sourceType, object sourceObject, string objectName)
        {
            // Same payload and scope rule as the four-argument NotifyCreate, but with Operation
            // Changed instead of New.
            SystemEvent systemEvent = new SystemEvent
            {
                SourceId = id,
                SourceType = sourceType,
                EventType = EventType.Configuration,
                EventMode = EventMode.ONOFF,
                Operation = EventOperation.Changed,
                Scope = internalTypes.Contains(sourceType) ? EventScope.Public : EventScope.System,
                ExtraData = new[] { new KeyValue("Object", new JsonWrapper { Name = objectName, Data = sourceObject }.ToJson()) }
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyDelete(Guid id, SourceType sourceType)
        {
            // Deletion is always Public with state On, for any source type. NotifyDeleteStorage
            // sends the same shape for storage but with Private scope.
            SystemEvent systemEvent = new SystemEvent
            {
                SourceId = id,
                SourceType = sourceType,
                EventType = EventType.Configuration,
                EventMode = EventMode.ONOFF,
                Operation = EventOperation.Deleted,
                EventState = EventState.On,
                Scope = EventScope.Public
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyPTZLock(Guid sourceId, Boolean isLock, Priority priority)
        {
            // Locking and unlocking share this method: isLock true sends Changed with state On,
            // and false sends Deleted with state Off. The user name is read from priority, so
            // priority must not be null.
            SystemEvent systemEvent = new SystemEvent
            {
                EventType = EventType.PTZ,
                SourceType = SourceType.VideoSource,
                SourceId = sourceId,
                Operation = isLock ? EventOperation.Changed : EventOperation.Deleted,
                EventMode = EventMode.PULSE, EventState = isLock ? EventState.On : EventState.Off, KeepLastState = true,
                ExtraData = new[] { new KeyValue("Username", priority.UserName) },
                Scope = EventScope.Private
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Notifies that a digital IO is removed to the event manager.
        /// </summary>
        /// <param name="io">The digital IO</param>
        public void NotifyDigitalIORemoved(DigitalIO io)
        {
            // The IO type picks the source type: DigitalInput maps to SourceType.DigitalInput, and
            // any other DigitalIOType maps to RelayOutput. io must not be null.
            SystemEvent systemEvent = new SystemEvent
            {
                Operation = EventOperation.Deleted,
                EventType = EventType.Configuration,
                SourceType = io.Type == DigitalIOType.DigitalInput ? SourceType.DigitalInput : SourceType.RelayOutput,
                SourceId = io.Id,
                EventMode = EventMode.PULSE, EventState = EventState.On,
                Scope = EventScope.Public
            };
            this.pubSub.SubmitItem(systemEvent);
        }
        #endregion
        /// <summary>
        /// Notifies that the server is alive to the event manager.
        /// </summary>
        public void NotifyKeepAlive()
        {
            // Heartbeat for the NVR itself, with state Other and System scope. The source id is
            // read from SystemInfoFile on every call.
            SystemEvent systemEvent = new SystemEvent
            {
                EventType = EventType.KeepAlive,
                SourceType = SourceType.NVR,
                SourceId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId,
                Operation = EventOperation.Changed,
                EventState = EventState.Other,
                Scope = EventScope.System,
                EventMode = EventMode.ONOFF
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Notifies that a change in firmware upgrade status to the event manager.
        /// </summary>
        /// <param name="state">The event state</param>
        public void NotifyUpgrade(EventState state)
        {
            // Passing null makes the event carry no ExtraData.
            NotifyUpgrade(state, null);
        }

        /// <summary>
        /// Notifies that a change in firmware upgrade status to the event manager.
        /// </summary>
        /// <param name="state">The event state</param>
        /// <param name="error">The error</param>
        public void NotifyUpgrade(EventState state, Error error)
        {
            // When an error is given, only its Code is sent, as a one-element ErrorCodes array
            // converted by ToExtraData. The event keeps its last state and is Private.
            SystemEvent systemEvent = new SystemEvent
            {
                EventMode = EventMode.PULSE,
                EventType = EventType.Upgrade,
                SourceType = SourceType.NVR,
                SourceId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId,
                Operation = EventOperation.Changed,
                EventState = state,
                ExtraData = error != null ? new ErrorCodes[] { error.Code }.ToExtraData() : null,
                Scope = EventScope.Private, KeepLastState = true,
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Notifies storage volume initialization status to the event manager.
        /// </summary>
        /// <param name="status">The status</param>
        /// <param name="volumeId">The volume ID</param>
        /// <param name="volumeRoot">The volume path</param>
        public void NotifyStorageInitializingStatus(Boolean status, Guid volumeId, String volumeRoot)
        {
            // The boolean becomes On or Off, and KeepLastState is set only for On. So status true
            // is kept as the current state, and false is sent without being kept. The volume path
            // travels under the key "Volume".
            EventState state = status ? EventState.On : EventState.Off;
            SystemEvent systemEvent = new SystemEvent
            {
                Operation = EventOperation.Changed,
                EventType = EventType.StorageInitializing,
                KeepLastState = state == EventState.On,
                SourceType = SourceType.Storage,
                SourceId = volumeId,
                Scope = EventScope.Private,
                EventMode = EventMode.PULSE,
                EventState = state,
                ExtraData = new[] { new KeyValue("Volume", volumeRoot) }
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Notifies storage volume failure state to the event manager.
        /// </summary>
        /// <param name="state">The state</param>
        /// <param name="volumeId">The volume ID</param>
        /// <param name="volumeRoot">The volume path</param>
        public void NotifyStorageFailureChange(EventState state, Guid volumeId, String volumeRoot)
        {
            // Same shape as the initializing event, but the caller passes the EventState directly.
            // KeepLastState is true only when that state is On.
            SystemEvent systemEvent = new SystemEvent
            {
                Operation = EventOperation.Changed,
                EventType = EventType.StorageFailure,
                KeepLastState = state == EventState.On,
                SourceType = SourceType.Storage,
                SourceId = volumeId,
                Scope = EventScope.Private,
                EventMode = EventMode.PULSE,
                EventState = state,
                ExtraData = new[] { new KeyValue("Volume", volumeRoot) }
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Notifies a change regarding deletion of a storage volume configuration to the event manager.
        /// </summary>
        /// <param name="id">The storage volume ID.</param>
        public void NotifyDeleteStorage(Guid id)
        {
            SystemEvent systemEvent = new SystemEvent
            {
                SourceId = id,
                SourceType = SourceType.Storage,
                EventType = EventType.Configuration,
                EventMode = EventMode.ONOFF,
                Operation = EventOperation.Deleted,
                EventState = EventState.On,
                Scope = EventScope.Private
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Notifies maintenance rule triggering state to the event manager.
        /// </summary>
        /// <param name="state">The state</param>
        public void NotifyMaintenanceNoStorage(EventState state)
        {
            // The three NVR-wide maintenance events that follow (no storage, all storage failed,
            // NTP failure) share one pattern: PULSE, Private scope, and KeepLastState only when
            // the state is On. The first two also set OriginType NVR; the NTP one leaves
            // OriginType at its default.
            SystemEvent systemEvent = new SystemEvent
            {
                SourceType = SourceType.NVR,
                SourceId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId,
                Operation = EventOperation.Changed,
                EventType = EventType.NoStorageSettings,
                EventMode = EventMode.PULSE,
                EventState = state,
                Scope = EventScope.Private,
                KeepLastState = state == EventState.On,
                OriginType = OriginType.NVR
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Notifies maintenance rule triggering state to the event manager.
        /// </summary>
        /// <param name="state">The state</param>
        public void NotifyAllStorageFailure(EventState state)
        {
            SystemEvent systemEvent = new SystemEvent
            {
                SourceType = SourceType.NVR,
                SourceId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId,
                Operation = EventOperation.Changed,
                EventType = EventType.AllStorageFailure,
                EventMode = EventMode.PULSE,
                EventState = state,
                Scope = EventScope.Private,
                KeepLastState = state == EventState.On,
                OriginType = OriginType.NVR
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Notifies maintenance rule triggering state to the event manager.
        /// </summary>
        /// <param name="state">The state</param>
        public void NotifyMaintenanceNoNtpService(EventState state)
        {
            SystemEvent systemEvent = new SystemEvent
            {
                SourceType = SourceType.NVR,
                SourceId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId,
                Operation = EventOperation.Changed,
                EventType = EventType.NtpServiceFailure,
                EventMode = EventMode.PULSE,
                EventState = state,
                Scope = EventScope.Private,
                KeepLastState = state == EventState.On
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyNVRChange()
        {
            // NVR and device configuration changes do not set Scope, so it stays at whatever
            // SystemEvent defaults to.
            SystemEvent systemEvent = new SystemEvent
            {
                EventType = EventType.Configuration,
                SourceType = SourceType.NVR,
                SourceId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId,
                Operation = EventOperation.Changed,
                EventState = EventState.On,
                EventMode = EventMode.ONOFF
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyDeviceChange(Guid deviceId)
        {
            SystemEvent systemEvent = new SystemEvent
            {
                EventType = EventType.Configuration,
                SourceType = SourceType.Device,
                SourceId = deviceId,
                Operation = EventOperation.Changed,
                EventState = EventState.On,
                EventMode = EventMode.ONOFF
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyMaintenanceNoRecordingSettings(SourceType sourceType, Guid sourceId, EventState state)
        {
            // The caller supplies the source type and id, so this event can describe any source,
            // not only the NVR.
            SystemEvent systemEvent = new SystemEvent
            {
                EventType = EventType.NoRecordingSettings,
                SourceType = sourceType,
                SourceId = sourceId,
                Operation = EventOperation.Changed,
                EventState = state,
                EventMode = EventMode.PULSE,
                KeepLastState = state == EventState.On,
                Scope = EventScope.Private
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyNewAsProfile(Guid deviceId)
        {
            // Same fields as NotifyDeviceChange, except that Scope is set to System.
            SystemEvent systemEvent = new SystemEvent
            {
                EventType = EventType.Configuration,
                SourceType = SourceType.Device,
                Operation = EventOperation.Changed,
                SourceId = deviceId,
                EventState = EventState.On,
                EventMode = EventMode.ONOFF,
                Scope = EventScope.System
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        /// <summary>
        /// Notifies creation an error sent to client.
        /// </summary>
        /// <param name="id">The ID</param>
        /// <param name="sourceType">The source type</param>
        /// <param name="errorCode">The error code</param>
        public void ErrorCreate(Guid id, SourceType sourceType, ErrorCodes errorCode)
        {
            // The error travels as one KeyValue holding the code's numeric value and its enum
            // name. For example, a code whose underlying value is 5 sends "5" together with that
            // name. Scope follows internalTypes as in NotifyCreate.
            SystemEvent systemEvent = new SystemEvent
            {
                SourceId = id,
                SourceType = sourceType,
                EventType = EventType.Configuration,
                EventMode = EventMode.ONOFF,
                Operation = EventOperation.New,
                Scope = internalTypes.Contains(sourceType) ? EventScope.Public : EventScope.System,
                ExtraData = new[] { new KeyValue("ErrorCode", ((Int32)errorCode).ToString(), errorCode.ToString()) }
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyShutdown()
        {
            // Shutdown is sent for the NVR's own id as ONOFF with state On and Private scope.
            SystemEvent systemEvent = new SystemEvent
            {
                SourceType = SourceType.NVR,
                SourceId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId,
                EventType = EventType.Shutdown,
                EventMode = EventMode.ONOFF,
                Operation = EventOperation.Changed,
                Scope = EventScope.Private,
                EventState = EventState.On
            };
            this.pubSub.SubmitItem(systemEvent);
        }

        public void NotifyRNVRIdle(Guid cluserId, Guid rnvrId)
        {
            // Idle is the Off side of the switch and carries only the cluster id.
            NotifyRnvrSwitch(rnvrId, EventState.Off, new[] { new KeyValue("RNVRClusterId", cluserId.ToString()) });
        }

        public void NotifyRNVRActive(Guid cluserId, Guid rnvrId, Guid nvrId)
        {
            // Active is the On side and adds the id of the NVR involved, under NvrId, ahead of the
            // cluster id.
            NotifyRnvrSwitch(rnvrId, EventState.On, new[] { new KeyValue("NvrId", nvrId.ToString()),
                                                                         new KeyValue("RNVRClusterId", cluserId.ToString()) });
        }

        private void NotifyRnvrSwitch(Guid rnvrId, EventState eventState, KeyValue[] extraData)
        {
            // Both RNVR notifications end here. The source is the RNVR id with SourceType NVR,
            // KeepLastState is always true, OriginType is NVR, and Scope is left unset.
            this.pubSub.SubmitItem(new SystemEvent
            {
                SourceId = rnvrId,
                SourceType = SourceType.NVR,
                EventType = EventType.RedundantActive,
                EventMode = EventMode.PULSE,
                Operation = EventOperation.Changed,
                OriginType = OriginType.NVR,
                KeepLastState = true,
                EventState = eventState,
                ExtraData = extraData
            });
        }
    }
}
