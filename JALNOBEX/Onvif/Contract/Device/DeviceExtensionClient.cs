/*
 * Gives callers a WCF proxy for the device-extension contract. Each public method passes its
 * arguments unchanged to the channel that ClientBase creates and returns that channel's result, so
 * values, faults and timeouts all come from the remote service and its binding. The constructors
 * only choose how the endpoint is found: from application configuration, or from an explicit
 * binding and address. The class holds no state beyond what ClientBase keeps, so the order of
 * calls matters only where the service requires it.
 */
namespace JALNOBEX.Onvif.Contract.Device
{
    using JALNOBEX.Common.Events;
    using JALNOBEX.Common.Types;
    using JALNOBEX.Common.Types.Discovery;
    using JALNOBEX.NVR.Types;
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// Implements the same contract it wraps, so this client can be passed wherever
    /// DeviceExtensionContract is expected, and callers can swap it for any other implementation.
    /// </summary>
    public class DeviceExtensionClient : ClientBase<DeviceExtensionContract>, DeviceExtensionContract
    {
        /// <summary>
        /// Uses the default endpoint for DeviceExtensionContract from the application configuration
        /// file.
        /// </summary>
        public DeviceExtensionClient()
        {
        }
        
        public DeviceExtensionClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }
        
        /// <summary>
        /// The remoteAddress string replaces only the address of the named configuration entry; the
        /// binding and behaviors still come from configuration.
        /// </summary>
        public DeviceExtensionClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public DeviceExtensionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <summary>
        /// Needs no configuration file, because the binding and the address both come from the
        /// caller.
        /// </summary>
        public DeviceExtensionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
        
        public Task<NvrInfo> GetNvrInformation()
        {
            // The first access to Channel opens the underlying factory, so changes to Endpoint or
            // ClientCredentials must be made before this or any other call. After a communication
            // failure the channel faults, and later calls on this client fail as well.
            return Channel.GetNvrInformation();
        }
        
        public Task<Guid> AddDevice(NewDeviceRequest request)
        {
            // The Guid in the result is whatever the service returns; the client does not check
            // it.
            return Channel.AddDevice(request);
        }
        
        public Task UpdateDeviceHost(string deviceToken, string newIp, Nullable<int> port, bool secured)
        {
            // The port is nullable, and null is sent as it is, so its handling is left to the
            // service.
            return Channel.UpdateDeviceHost(deviceToken, newIp, port, secured);
        }
        
        public Task SetDevicePassword(string deviceToken, string username, string newPassword)
        {
            return Channel.SetDevicePassword(deviceToken, username, newPassword);
        }
        
        public Task<DeviceInfo> GetDevice(string token)
        {
            return Channel.GetDevice(token);
        }

        public Task<DeviceInfo[]> GetDevices()
        {
            return Channel.GetDevices();
        }
        
        public Task DeleteDevice(string deviceToken)
        {
            return Channel.DeleteDevice(deviceToken);
        }
        
        public Task SyncDeviceDB(string deviceToken)
        {
            return Channel.SyncDeviceDB(deviceToken);
        }
        
        public Task<System.String> UpdateMac(string deviceToken)
        {
            return Channel.UpdateMac(deviceToken);
        }
        
        public Task SyncDevice(string deviceToken)
        {
            return Channel.SyncDevice(deviceToken);
        }
        
        public Task SetDeviceEventMode(string deviceToken, Common.Types.EventModes mode)
        {
            return Channel.SetDeviceEventMode(deviceToken, mode);
        }
        
        public void SetDefaultEventMode(Common.Types.EventModes mode)
        {
            // Unlike every other operation here, this returns void rather than a Task. The caller
            // cannot await it, and the proxy call runs on the caller's thread.
            Channel.SetDefaultEventMode(mode);
        }
        
        public Task<bool> SetNVRDeviceNetworkInterface(string deviceToken, DeviceNetworkInterface networkInterface)
        {
            return Channel.SetNVRDeviceNetworkInterface(deviceToken, networkInterface);
        }
        
        public Task<DeviceNetworkInterface[]> GetDeviceNetworkInterfaces(string deviceToken)
        {
            return Channel.GetDeviceNetworkInterfaces(deviceToken);
        }
        
        public Task<DeviceNetworkInterface[]> GetNVRNetworkInterfacesAsync()
        {
            // The Async suffix makes no difference: this method, like the others, returns the
            // channel's Task directly.
            return Channel.GetNVRNetworkInterfacesAsync();
        }

        public Task<PingReply[]> PingDevices(string[] ips)
        {
            return Channel.PingDevices(ips);
        }

        public Task SetNVRNetworkInterfacesAsync(DeviceNetworkInterface[] networkInterfaces)
        {
            return Channel.SetNVRNetworkInterfacesAsync(networkInterfaces);
        }
        
        public Task UpdateDeviceUser(string deviceToken, Credentials newCredentials)
        {
            return Channel.UpdateDeviceUser(deviceToken, newCredentials);
        }

        public Task<ApproveDeviceResponse> ApproveDeviceUniqueId(string deviceToken)
        {
            return Channel.ApproveDeviceUniqueId(deviceToken);
        }

        public Task<DeviceDiscoveryInfo[]> DiscoveryDetect()
        {
            return Channel.DiscoveryDetect();
        }

        public Task SystemEventInjection(SystemEvent[] systemEvents)
        {
            return Channel.SystemEventInjection(systemEvents);
        }

        public Task StartNewDevice(string deviceToken)
        {
            return Channel.StartNewDevice(deviceToken);
        }
        public Task<Resources> GetAllDeviceResources(string deviceToken)
        {
            return Channel.GetAllDeviceResources(deviceToken);
        }
        public Task<StatisticsResponse> GetDeviceStatistics()
        {
            return Channel.GetDeviceStatistics();
        }
        public Task<ModelCapability[]> GetModelCapabilities()
        {
            return Channel.GetModelCapabilities();
        }

        public Task DeleteAllDevices()
        {
            // The client adds no check or confirmation before forwarding this call, which takes no
            // arguments.
            return Channel.DeleteAllDevices();
        }

        public Task EnableSyncDevices(bool enable)
        {
            return Channel.EnableSyncDevices(enable);
        }

        public Task ChangeDevicePreferredServiceVersion(string deviceToken, ServiceVersion serviceVersion)
        {
            return Channel.ChangeDevicePreferredServiceVersion(deviceToken, serviceVersion);
        }

        public Task<DeviceExtraCapabilities> GetDeviceExtraCapabilities(string deviceToken)
        {
            return Channel.GetDeviceExtraCapabilities(deviceToken);
        }

        public Task ApproveReplaceDevice(string deviceId)
        {
            return Channel.ApproveReplaceDevice(deviceId);
        }

        public Task ImportDevices(MoveDevicesData devicesData)
        {
            return Channel.ImportDevices(devicesData);
        }

        public Task<MoveDevicesData> ExportDevices(IEnumerable<Guid> devicesIds)
        {
            // The sequence is passed to the channel as it is and is enumerated when the message is
            // serialized, so a lazy IEnumerable runs at that point.
            return Channel.ExportDevices(devicesIds);
        }

        public Task<DeviceInfo> GetUnmanagedDeviceInfo(ManualServerCreation manualServerCreation)
        {
            return Channel.GetUnmanagedDeviceInfo(manualServerCreation);
        }

        public Task<ApplyToSourceResponse[]> ApplyTo(ApplyToData data, Guid[] targetSources)
        {
            return Channel.ApplyTo(data, targetSources);
        }

        public Task<ApplyToData> GetApplyToData(Guid sourceId, bool streamAndRecordingSettings, bool imagingSettings)
        {
            // The two flags are forwarded unchanged; which settings they select is decided by the
            // service.
            return Channel.GetApplyToData( sourceId, streamAndRecordingSettings, imagingSettings);
        }
    }
}
