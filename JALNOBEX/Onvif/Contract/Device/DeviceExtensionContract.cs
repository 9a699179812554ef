/*
 * Declares the WCF service contract for an extended device service. It covers adding, updating,
 * syncing and deleting devices, network interface settings, event modes, discovery, statistics,
 * import and export, and copying settings between sources. Every operation is bound to an explicit
 * SOAP action under one WSDL namespace. Endpoint configuration must refer to the contract by the
 * configuration name IDeviceServiceExtension. Every operation except SetDefaultEventMode returns a
 * Task and can complete asynchronously, and every operation sets ReplyAction to an empty string
 * instead of the default WCF would derive from the Action.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Discovery;
using JALNOBEX.NVR.Types;
using JALNOBEX.WCF.Common.Dispatch;

namespace JALNOBEX.Onvif.Contract.Device
{
    /// <summary>
    /// The device extension service contract.
    /// </summary>
    [ServiceContract(Namespace = "http://www.device-services.example/ver1/device/wsdl", ConfigurationName = "IDeviceServiceExtension")]
    [DispatchBySoapBody]
    public interface DeviceExtensionContract
    {

        // Setup

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetNvrInformation", ReplyAction = "")]
        Task<NvrInfo> GetNvrInformation();

        /// <summary>
        /// Returns a Guid identifier, which is the kind ExportDevices accepts, while most
        /// single-device operations here take a string token instead.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/AddDevice", ReplyAction = "")]
        Task<Guid> AddDevice(NewDeviceRequest request);


        /// <summary>
        /// The port is nullable, so a caller can change the host without giving a port, and secured
        /// is passed as its own flag rather than being inferred from the port.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/UpdateDeviceHost", ReplyAction = "")]
        Task UpdateDeviceHost(string deviceToken, string newIp, int? port, bool secured);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/UpdateDeviceUser", ReplyAction = "")]
        Task UpdateDeviceUser(string deviceToken, Credentials newCredentials);

        /// <summary>
        /// Unlike UpdateDeviceUser, which takes a Credentials object, this takes the username and
        /// the new password as separate strings.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/SetDevicePassword", ReplyAction = "")]
        Task SetDevicePassword(string deviceToken, string username, string newPassword);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetDevice", ReplyAction = "")]
        Task<DeviceInfo> GetDevice(string token);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetDevices", ReplyAction = "")]
        Task<DeviceInfo[]> GetDevices();

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/DeleteDevice", ReplyAction = "")]
        Task DeleteDevice(string deviceToken);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/SyncDeviceDB", ReplyAction = "")]
        Task SyncDeviceDB(string deviceToken);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/UpdateMac", ReplyAction = "")]
        Task<string> UpdateMac(string deviceToken);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/SyncDevice", ReplyAction = "")]
        Task SyncDevice(string deviceToken);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/SetDeviceEventMode", ReplyAction = "")]
        Task SetDeviceEventMode(string deviceToken, EventModes mode);



        /// <summary>
        /// Set device event mode of all devices.
        /// </summary>
        /// <param name="mode">mode</param>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/SetDefaultEventMode", ReplyAction = "")]
        void SetDefaultEventMode(EventModes mode);


        // Network interface

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/SetDeviceNetworkInterfaces", ReplyAction = "")]
        Task<bool> SetNVRDeviceNetworkInterface(string deviceToken, DeviceNetworkInterface networkInterface);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetDeviceNetworkInterfaces", ReplyAction = "")]
        Task<DeviceNetworkInterface[]> GetDeviceNetworkInterfaces(string deviceToken);

        /// <summary>
        /// The action string keeps the Async suffix of the method name, and clients match on that
        /// string, so renaming the method alone leaves the wire contract unchanged.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetNVRNetworkInterfacesAsync", ReplyAction = "")]
        Task<DeviceNetworkInterface[]> GetNVRNetworkInterfacesAsync();

        /// <summary>
        /// Takes a batch of addresses and returns an array of replies, and the contract itself does
        /// not tie the order of replies to the order of the input.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/PingDevices", ReplyAction = "")]
        Task<PingReply[]> PingDevices(string[] ips);

        /// <summary>
        /// Sets the NVR interfaces from an array in one call, while SetNVRDeviceNetworkInterface
        /// above takes a single interface for one device and returns a bool.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/SetNVRNetworkInterfacesAsync", ReplyAction = "")]
        Task SetNVRNetworkInterfacesAsync(DeviceNetworkInterface[] networkInterfaces);

        #region Replace documents

        /// <summary>
        /// The wire action is ReplaceDevice rather than the method name, and clients call this
        /// operation by that string, so it must stay as written even if the method is renamed.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/ReplaceDevice", ReplyAction = "")]
        Task<ApproveDeviceResponse> ApproveDeviceUniqueId(string deviceToken);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/DiscoveryDetect", ReplyAction = "")]
        Task<DeviceDiscoveryInfo[]> DiscoveryDetect();
        #endregion

        /// <summary>
        /// Takes an array so that several events can be injected in one request.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/SystemEventInjection", ReplyAction = "")]
        Task SystemEventInjection(SystemEvent[] systemEvents);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/StartNewDevice", ReplyAction = "")]
        Task StartNewDevice(string deviceToken);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetAllDeviceResources", ReplyAction = "")]
        Task<Resources> GetAllDeviceResources(string deviceToken);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetDeviceStatistics", ReplyAction = "")]
        Task<StatisticsResponse> GetDeviceStatistics();

        /// <summary>
        /// Clients address this operation by the action string exactly as it is spelled there,
        /// which differs from the method name.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetModelCapablities", ReplyAction = "")]
        Task<ModelCapability[]> GetModelCapabilities();




        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/DeleteAllDevices", ReplyAction = "")]
        Task DeleteAllDevices();

        /// <summary>
        /// A single bool both turns syncing on and turns it off, so there is no separate disable
        /// operation.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/EnableSyncDevices", ReplyAction = "")]
        Task EnableSyncDevices(bool enable);

        /// <summary>
        /// The wire action is ChangeDeviceMediaVersion, while the method is named for the preferred
        /// service version, and only the action string is seen by clients.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/ChangeDeviceMediaVersion", ReplyAction = "")]
        Task ChangeDevicePreferredServiceVersion(string deviceToken, ServiceVersion serviceVersion);

        /// <summary>
        /// The wire action is GetDeviceMediaVersion, yet the result is a DeviceExtraCapabilities
        /// object.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetDeviceMediaVersion", ReplyAction = "")]
        Task<DeviceExtraCapabilities> GetDeviceExtraCapabilities(string deviceToken);

        /// <summary>
        /// Takes a deviceId string, whereas ApproveDeviceUniqueId takes a deviceToken, and since
        /// both are plain strings the contract cannot tell which kind is passed.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/ApproveReplaceDevice", ReplyAction = "")]
        Task ApproveReplaceDevice(string deviceId);


        /// <summary>
        /// MoveDevicesData is the type ExportDevices returns, so an export result can be passed
        /// here unchanged.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/ImportDevices", ReplyAction = "")]
        Task ImportDevices(MoveDevicesData devicesData);

        /// <summary>
        /// The IEnumerable&lt;Guid&gt; is serialized as a plain sequence, so an empty sequence is a
        /// valid request, and what comes back then is up to the implementation.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/ExportDevices", ReplyAction = "")]
        Task<MoveDevicesData> ExportDevices(IEnumerable<Guid> devicesIds);

        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetUnmanagedDeviceInfo", ReplyAction = "")]
        Task<DeviceInfo> GetUnmanagedDeviceInfo(ManualServerCreation manualServerCreation);


        /// <summary>
        /// Takes the ApplyToData shape that GetApplyToData returns, along with the target source
        /// Guids, and answers with an array of ApplyToSourceResponse.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/ApplyTo", ReplyAction = "")]
        Task<ApplyToSourceResponse[]> ApplyTo(ApplyToData data, Guid[] targetSources);

        /// <summary>
        /// The two flags are independent, so a caller may ask for both, either or neither in one
        /// call, and the result is the type ApplyTo accepts.
        /// </summary>
        [OperationContract(Action = "http://www.device-services.example/ver1/device/wsdl/GetApplyToData", ReplyAction = "")]
        Task<ApplyToData> GetApplyToData(Guid sourceId, bool streamAndRecordingSettings, bool imagingSettings);
    }
}
