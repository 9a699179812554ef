using System;
using System.Threading.Tasks;
using System.ServiceModel;
using System.CodeDom.Compiler;
using JALNOBEX.Onvif.Contract.Types;


namespace JALNOBEX.Onvif.Contract.Device
{
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", ConfigurationName="Device")]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface AsyncDeviceContract
    {
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetServices", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetServicesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Service")]
        Task<GetServicesResponse> GetServices(JALNOBEX.Onvif.Contract.Types.GetServicesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetServiceCapabilities", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetServiceCapabilitiesRespon" +
            "se")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Capabilities")]
        Task<DeviceServiceCapabilities> GetServiceCapabilities();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDeviceInformation", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetDeviceInformationResponse" +
            "")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<GetDeviceInformationResponse> GetDeviceInformation(JALNOBEX.Onvif.Contract.Types.GetDeviceInformationRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetSystemDateAndTime", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetSystemDateAndTimeRespons" +
            "e")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetSystemDateAndTime(SetDateTimeType DateTimeType, bool DaylightSavings, JALNOBEX.Onvif.Contract.Types.TimeZone TimeZone, JALNOBEX.Onvif.Contract.Types.DateTime UTCDateTime);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemDateAndTime", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetSystemDateAndTimeRespons" +
            "e")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="SystemDateAndTime")]
        Task<SystemDateTime> GetSystemDateAndTime();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetSystemFactoryDefault", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetSystemFactoryDe" +
            "faultResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetSystemFactoryDefault(FactoryDefaultType FactoryDefault);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/UpgradeSystemFirmware", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/UpgradeSystemFirmwareR" +
            "esponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Message")]
        Task<string> UpgradeSystemFirmware(JALNOBEX.Onvif.Contract.Types.AttachmentData Firmware);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SystemReboot", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SystemRebootResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Message")]
        Task<string> SystemReboot();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/RestoreSystem", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/RestoreSystemResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<RestoreSystemResponse> RestoreSystem(RestoreSystemRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemBackup", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetSystemBackupResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="BackupFiles")]
        Task<GetSystemBackupResponse> GetSystemBackup(GetSystemBackupRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemLog", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetSystemLogResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="SystemLog")]
        Task<SystemLog> GetSystemLog(SystemLogType LogType);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemSupportInformation", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetSystemSupportInformationRes" +
            "ponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="SupportInformation")]
        Task<SupportInformation> GetSystemSupportInformation();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetScopes", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetScopesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Scopes")]
        Task<GetScopesResponse> GetScopes(GetScopesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetScopes", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetScopesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetScopesResponse> SetScopes(SetScopesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/AddScopes", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/AddScopesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<AddScopesResponse> AddScopes(AddScopesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/RemoveScopes", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/RemoveScopesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<RemoveScopesResponse> RemoveScopes(RemoveScopesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDiscoveryMode", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetDiscoveryModeResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="DiscoveryMode")]
        Task<DiscoveryMode> GetDiscoveryMode();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDiscoveryMode", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetDiscoveryModeResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetDiscoveryMode(DiscoveryMode DiscoveryMode);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetRemoteDiscoveryMode", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetRemoteDiscoveryModeResp" +
            "onse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="RemoteDiscoveryMode")]
        Task<DiscoveryMode> GetRemoteDiscoveryMode();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetRemoteDiscoveryMode", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetRemoteDiscoveryModeRes" +
            "ponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetRemoteDiscoveryMode(DiscoveryMode RemoteDiscoveryMode);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDPAddresses", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetDPAddressesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="DPAddress")]
        Task<GetDPAddressesResponse> GetDPAddresses(GetDPAddressesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDPAddresses", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetDPAddressesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetDPAddressesResponse> SetDPAddresses(SetDPAddressesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetEndpointReference", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetEndpointReferenceRe" +
            "sponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<GetEndpointReferenceResponse> GetEndpointReference(GetEndpointReferenceRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetRemoteUser", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetRemoteUserResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="RemoteUser")]
        Task<RemoteUser> GetRemoteUser();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetRemoteUser", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetRemoteUserResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetRemoteUser(RemoteUser RemoteUser);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetUsers", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetUsersResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="User")]
        Task<GetUsersResponse> GetUsers(GetUsersRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/CreateUsers", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/CreateUsersResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<CreateUsersResponse> CreateUsers(CreateUsersRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/DeleteUsers", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/DeleteUsersResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<DeleteUsersResponse> DeleteUsers(DeleteUsersRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetUser", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetUserResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetUserResponse> SetUser(SetUserRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetWsdlUrl", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetWsdlUrlResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="WsdlUrl")]
        Task<GetWsdlUrlResponse> GetWsdlUrl(GetWsdlUrlRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCapabilities", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetCapabilitiesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Capabilities")]
        Task<GetCapabilitiesResponse> GetCapabilities(GetCapabilitiesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetHostname", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetHostnameResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="HostnameInformation")]
        Task<HostnameInformation> GetHostname();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetHostname", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetHostnameResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetHostnameResponse> SetHostname(SetHostnameRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetHostnameFromDHCP", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetHostnameFromDHCPRespons" +
            "e")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="RebootNeeded")]
        Task<bool> SetHostnameFromDHCP(bool FromDHCP);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDNS", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetDNSResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="DNSInformation")]
        Task<DNSInformation> GetDNS();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDNS", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetDNSResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetDNSResponse> SetDNS(SetDNSRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetNTP", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetNTPResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="NTPInformation")]
        Task<NTPInformation> GetNTP();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetNTP", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetNTPResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetNTPResponse> SetNTP(SetNTPRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDynamicDNS", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetDynamicDNSResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="DynamicDNSInformation")]
        Task<DynamicDNSInformation> GetDynamicDNS();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDynamicDNS", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetDynamicDNSResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetDynamicDNSResponse> SetDynamicDNS(SetDynamicDNSRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetNetworkInterfaces", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetNetworkInterfacesResponse" +
            "")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="NetworkInterfaces")]
        Task<GetNetworkInterfacesResponse> GetNetworkInterfaces(GetNetworkInterfacesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetNetworkInterfaces", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetNetworkInterfacesRespon" +
            "se")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="RebootNeeded")]
        Task<bool> SetNetworkInterfaces(string InterfaceToken, NetworkInterfaceSetConfiguration NetworkInterface);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetNetworkProtocols", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetNetworkProtocolsResponse" +
            "")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="NetworkProtocols")]
        Task<GetNetworkProtocolsResponse> GetNetworkProtocols(GetNetworkProtocolsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetNetworkProtocols", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetNetworkProtocolsRespons" +
            "e")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetNetworkProtocolsResponse> SetNetworkProtocols(SetNetworkProtocolsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetNetworkDefaultGateway", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetNetworkDefaultGatewayRe" +
            "sponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="NetworkGateway")]
        Task<NetworkGateway> GetNetworkDefaultGateway();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetNetworkDefaultGateway", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetNetworkDefaultGatewayResp" +
            "onse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetNetworkDefaultGatewayResponse> SetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetZeroConfiguration", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetZeroConfigurationRespon" +
            "se")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="ZeroConfiguration")]
        Task<NetworkZeroConfiguration> GetZeroConfiguration();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetZeroConfiguration", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetZeroConfigurationRespo" +
            "nse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetZeroConfiguration(string InterfaceToken, bool Enabled);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetIPAddressFilter", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetIPAddressFilterRespons" +
            "e")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="IPAddressFilter")]
        Task<IPAddressFilter> GetIPAddressFilter();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetIPAddressFilter", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetIPAddressFilterResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetIPAddressFilter(IPAddressFilter IPAddressFilter);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/AddIPAddressFilter", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/AddIPAddressFilterRespons" +
            "e")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task AddIPAddressFilter(IPAddressFilter IPAddressFilter);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/RemoveIPAddressFilter", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/RemoveIPAddressFilterRes" +
            "ponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task RemoveIPAddressFilter(IPAddressFilter IPAddressFilter);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetAccessPolicy", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetAccessPolicyResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="PolicyFile")]
        Task<BinaryData> GetAccessPolicy();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetAccessPolicy", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetAccessPolicyResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetAccessPolicy(BinaryData PolicyFile);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/CreateCertificate", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/CreateCertificateResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="NvtCertificate")]
        Task<CreateCertificateResponse> CreateCertificate(CreateCertificateRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCertificates", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetCertificatesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="NvtCertificate")]
        Task<GetCertificatesResponse> GetCertificates(GetCertificatesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCertificatesStatus", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetCertificatesStatusRespons" +
            "e")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="CertificateStatus")]
        Task<GetCertificatesStatusResponse> GetCertificatesStatus(GetCertificatesStatusRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetCertificatesStatus", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetCertificatesStatusResp" +
            "onse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetCertificatesStatusResponse> SetCertificatesStatus(SetCertificatesStatusRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/DeleteCertificates", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/DeleteCertificatesRespo" +
            "nse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<DeleteCertificatesResponse> DeleteCertificates(DeleteCertificatesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetPkcs10Request", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetPkcs10RequestResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Pkcs10Request")]
        Task<GetPkcs10RequestResponse> GetPkcs10Request(GetPkcs10RequestRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/LoadCertificates", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/LoadCertificatesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<LoadCertificatesResponse> LoadCertificates(LoadCertificatesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetClientCertificateMode", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetClientCertificateMode" +
            "Response")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Enabled")]
        Task<bool> GetClientCertificateMode();
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetClientCertificateMode", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetClientCertificateMod" +
            "eResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetClientCertificateMode(bool Enabled);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetRelayOutputs", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetRelayOutputsResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="RelayOutputs")]
        Task<GetRelayOutputsResponse> GetRelayOutputs(GetRelayOutputsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetRelayOutputSettings", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetRelayOutputSettingsR" +
            "esponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetRelayOutputSettings(string RelayOutputToken, RelayOutputSettings Properties);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetRelayOutputState", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetRelayOutputStateResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetRelayOutputState(string RelayOutputToken, RelayLogicalState LogicalState);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SendAuxiliaryCommand", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SendAuxiliaryCommandResp" +
            "onse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="AuxiliaryCommandResponse")]
        Task<string> SendAuxiliaryCommand(string AuxiliaryCommand);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCACertificates", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetCACertificatesResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="CACertificate")]
        Task<GetCACertificatesResponse> GetCACertificates(GetCACertificatesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/LoadCertificateWithPrivateKey", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/LoadCertificateWit" +
            "hPrivateKeyResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<LoadCertificateWithPrivateKeyResponse> LoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCertificateInformation", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetCertificateInformat" +
            "ionResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="CertificateInformation")]
        Task<GetCertificateInformationResponse> GetCertificateInformation(GetCertificateInformationRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/LoadCACertificates", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/LoadCACertificatesResponse" +
            "")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<LoadCACertificatesResponse> LoadCACertificates(LoadCACertificatesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/CreateDot1XConfiguration", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/CreateDot1XConfigurationRe" +
            "sponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task CreateDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDot1XConfiguration", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/SetDot1XConfigurationRespo" +
            "nse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task SetDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDot1XConfiguration", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetDot1XConfigurationResp" +
            "onse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Dot1XConfiguration")]
        Task<Dot1XConfiguration> GetDot1XConfiguration(string Dot1XConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDot1XConfigurations", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetDot1XConfigurationsResp" +
            "onse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Dot1XConfiguration")]
        Task<GetDot1XConfigurationsResponse> GetDot1XConfigurations(GetDot1XConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/DeleteDot1XConfiguration", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/DeleteDot1XConfiguratio" +
            "nResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<DeleteDot1XConfigurationResponse> DeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDot11Capabilities", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetDot11CapabilitiesRespon" +
            "se")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Capabilities")]
        Task<GetDot11CapabilitiesResponse> GetDot11Capabilities(GetDot11CapabilitiesRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDot11Status", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetDot11StatusResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Status")]
        Task<Dot11Status> GetDot11Status(string InterfaceToken);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/ScanAvailableDot11Networks")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Networks")]
        Task<ScanAvailableDot11NetworksResponse> ScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemUris", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/GetSystemUrisResponse")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<GetSystemUrisResponse> GetSystemUris(GetSystemUrisRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/StartFirmwareUpgrade", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/StartFirmwareUpgradeRespon" +
            "se")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<StartFirmwareUpgradeResponse> StartFirmwareUpgrade(StartFirmwareUpgradeRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/StartSystemRestore", ReplyAction="http://www.onvif.org/ver10/device/wsdl/Device/StartSystemRestoreResponse" +
            "")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<StartSystemRestoreResponse> StartSystemRestore(StartSystemRestoreRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetStorageConfigurations", ReplyAction="*")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="StorageConfigurations")]
        Task<GetStorageConfigurationsResponse> GetStorageConfigurations(GetStorageConfigurationsRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/CreateStorageConfiguration", ReplyAction="*")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Token")]
        Task<string> CreateStorageConfiguration(StorageConfigurationData StorageConfiguration);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetStorageConfiguration", ReplyAction="*")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="StorageConfiguration")]
        Task<StorageConfiguration> GetStorageConfiguration(string Token);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetStorageConfiguration", ReplyAction="*")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [XmlSerializerFormat()]
        Task SetStorageConfiguration(StorageConfiguration StorageConfiguration);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/DeleteStorageConfiguration", ReplyAction="*")]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [XmlSerializerFormat()]
        Task DeleteStorageConfiguration(string Token);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetGeoLocation")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [return: MessageParameter(Name="Location")]
        Task<GetGeoLocationResponse> GetGeoLocation(GetGeoLocationRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetGeoLocation")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<SetGeoLocationResponse> SetGeoLocation(SetGeoLocationRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/DeleteGeoLocation")]
        [XmlSerializerFormat()]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [ServiceKnownType(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        Task<DeleteGeoLocationResponse> DeleteGeoLocation(DeleteGeoLocationRequest request);
    }
}
