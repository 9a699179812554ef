using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml;

namespace JALNOBEX.Onvif.Contract.Device
{
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DeviceClient : System.ServiceModel.ClientBase<AsyncDeviceContract>, AsyncDeviceContract
    {

        public DeviceClient()
        {
        }

        public DeviceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public DeviceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public DeviceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public DeviceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetServicesResponse> AsyncDeviceContract.GetServices(JALNOBEX.Onvif.Contract.Types.GetServicesRequest request)
        {
            return base.Channel.GetServices(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetServicesResponse> GetServices(bool IncludeCapability)
        {
            JALNOBEX.Onvif.Contract.Types.GetServicesRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetServicesRequest();
            inValue.IncludeCapability = IncludeCapability;
            return ((AsyncDeviceContract)(this)).GetServices(inValue);
        }

        public System.Threading.Tasks.Task<DeviceServiceCapabilities> GetServiceCapabilities()
        {
            return base.Channel.GetServiceCapabilities();
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetDeviceInformationResponse> GetDeviceInformation(JALNOBEX.Onvif.Contract.Types.GetDeviceInformationRequest request)
        {
            return base.Channel.GetDeviceInformation(request);
        }

        public System.Threading.Tasks.Task SetSystemDateAndTime(JALNOBEX.Onvif.Contract.Types.SetDateTimeType DateTimeType, bool DaylightSavings, JALNOBEX.Onvif.Contract.Types.TimeZone TimeZone, JALNOBEX.Onvif.Contract.Types.DateTime UTCDateTime)
        {
            return base.Channel.SetSystemDateAndTime(DateTimeType, DaylightSavings, TimeZone, UTCDateTime);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SystemDateTime> GetSystemDateAndTime()
        {
            return base.Channel.GetSystemDateAndTime();
        }

        public System.Threading.Tasks.Task SetSystemFactoryDefault(JALNOBEX.Onvif.Contract.Types.FactoryDefaultType FactoryDefault)
        {
            return base.Channel.SetSystemFactoryDefault(FactoryDefault);
        }

        public System.Threading.Tasks.Task<string> UpgradeSystemFirmware(JALNOBEX.Onvif.Contract.Types.AttachmentData Firmware)
        {
            return base.Channel.UpgradeSystemFirmware(Firmware);
        }

        public System.Threading.Tasks.Task<string> SystemReboot()
        {
            return base.Channel.SystemReboot();
        }

        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RestoreSystemResponse> AsyncDeviceContract.RestoreSystem(JALNOBEX.Onvif.Contract.Types.RestoreSystemRequest request)
        {
            return base.Channel.RestoreSystem(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RestoreSystemResponse> RestoreSystem(JALNOBEX.Onvif.Contract.Types.BackupFile[] BackupFiles)
        {
            JALNOBEX.Onvif.Contract.Types.RestoreSystemRequest inValue = new JALNOBEX.Onvif.Contract.Types.RestoreSystemRequest();
            inValue.BackupFiles = BackupFiles;
            return ((AsyncDeviceContract)(this)).RestoreSystem(inValue);
        }

        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetSystemBackupResponse> AsyncDeviceContract.GetSystemBackup(JALNOBEX.Onvif.Contract.Types.GetSystemBackupRequest request)
        {
            return base.Channel.GetSystemBackup(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetSystemBackupResponse> GetSystemBackup()
        {
            JALNOBEX.Onvif.Contract.Types.GetSystemBackupRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetSystemBackupRequest();
            return ((AsyncDeviceContract)(this)).GetSystemBackup(inValue);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SystemLog> GetSystemLog(JALNOBEX.Onvif.Contract.Types.SystemLogType LogType)
        {
            return base.Channel.GetSystemLog(LogType);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SupportInformation> GetSystemSupportInformation()
        {
            return base.Channel.GetSystemSupportInformation();
        }

        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetScopesResponse> AsyncDeviceContract.GetScopes(JALNOBEX.Onvif.Contract.Types.GetScopesRequest request)
        {
            return base.Channel.GetScopes(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetScopesResponse> GetScopes()
        {
            JALNOBEX.Onvif.Contract.Types.GetScopesRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetScopesRequest();
            return ((AsyncDeviceContract)(this)).GetScopes(inValue);
        }

        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetScopesResponse> AsyncDeviceContract.SetScopes(JALNOBEX.Onvif.Contract.Types.SetScopesRequest request)
        {
            return base.Channel.SetScopes(request);
        }

        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.AddScopesResponse> AsyncDeviceContract.AddScopes(JALNOBEX.Onvif.Contract.Types.AddScopesRequest request)
        {
            return base.Channel.AddScopes(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RemoveScopesResponse> RemoveScopes(JALNOBEX.Onvif.Contract.Types.RemoveScopesRequest request)
        {
            return base.Channel.RemoveScopes(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DiscoveryMode> GetDiscoveryMode()
        {
            return base.Channel.GetDiscoveryMode();
        }

        public System.Threading.Tasks.Task SetDiscoveryMode(JALNOBEX.Onvif.Contract.Types.DiscoveryMode DiscoveryMode)
        {
            return base.Channel.SetDiscoveryMode(DiscoveryMode);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DiscoveryMode> GetRemoteDiscoveryMode()
        {
            return base.Channel.GetRemoteDiscoveryMode();
        }

        public System.Threading.Tasks.Task SetRemoteDiscoveryMode(JALNOBEX.Onvif.Contract.Types.DiscoveryMode RemoteDiscoveryMode)
        {
            return base.Channel.SetRemoteDiscoveryMode(RemoteDiscoveryMode);
        }

        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetDPAddressesResponse> AsyncDeviceContract.GetDPAddresses(JALNOBEX.Onvif.Contract.Types.GetDPAddressesRequest request)
        {
            return base.Channel.GetDPAddresses(request);
        }

        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetDPAddressesResponse> AsyncDeviceContract.SetDPAddresses(JALNOBEX.Onvif.Contract.Types.SetDPAddressesRequest request)
        {
            return base.Channel.SetDPAddresses(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetEndpointReferenceResponse> GetEndpointReference(JALNOBEX.Onvif.Contract.Types.GetEndpointReferenceRequest request)
        {
            return base.Channel.GetEndpointReference(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RemoteUser> GetRemoteUser()
        {
            return base.Channel.GetRemoteUser();
        }

        public System.Threading.Tasks.Task SetRemoteUser(JALNOBEX.Onvif.Contract.Types.RemoteUser RemoteUser)
        {
            return base.Channel.SetRemoteUser(RemoteUser);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetUsersResponse> AsyncDeviceContract.GetUsers(JALNOBEX.Onvif.Contract.Types.GetUsersRequest request)
        {
            return base.Channel.GetUsers(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetUsersResponse> GetUsers()
        {
            JALNOBEX.Onvif.Contract.Types.GetUsersRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetUsersRequest();
            return ((AsyncDeviceContract)(this)).GetUsers(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateUsersResponse> AsyncDeviceContract.CreateUsers(JALNOBEX.Onvif.Contract.Types.CreateUsersRequest request)
        {
            return base.Channel.CreateUsers(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateUsersResponse> CreateUsers(JALNOBEX.Onvif.Contract.Types.User[] User)
        {
            JALNOBEX.Onvif.Contract.Types.CreateUsersRequest inValue = new JALNOBEX.Onvif.Contract.Types.CreateUsersRequest();
            inValue.User = User;
            return ((AsyncDeviceContract)(this)).CreateUsers(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteUsersResponse> AsyncDeviceContract.DeleteUsers(JALNOBEX.Onvif.Contract.Types.DeleteUsersRequest request)
        {
            return base.Channel.DeleteUsers(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteUsersResponse> DeleteUsers(string[] Username)
        {
            JALNOBEX.Onvif.Contract.Types.DeleteUsersRequest inValue = new JALNOBEX.Onvif.Contract.Types.DeleteUsersRequest();
            inValue.Username = Username;
            return ((AsyncDeviceContract)(this)).DeleteUsers(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetUserResponse> AsyncDeviceContract.SetUser(JALNOBEX.Onvif.Contract.Types.SetUserRequest request)
        {
            return base.Channel.SetUser(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetUserResponse> SetUser(JALNOBEX.Onvif.Contract.Types.User[] User)
        {
            JALNOBEX.Onvif.Contract.Types.SetUserRequest inValue = new JALNOBEX.Onvif.Contract.Types.SetUserRequest();
            inValue.User = User;
            return ((AsyncDeviceContract)(this)).SetUser(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetWsdlUrlResponse> AsyncDeviceContract.GetWsdlUrl(JALNOBEX.Onvif.Contract.Types.GetWsdlUrlRequest request)
        {
            return base.Channel.GetWsdlUrl(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetWsdlUrlResponse> GetWsdlUrl()
        {
            JALNOBEX.Onvif.Contract.Types.GetWsdlUrlRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetWsdlUrlRequest();
            return ((AsyncDeviceContract)(this)).GetWsdlUrl(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCapabilitiesResponse> AsyncDeviceContract.GetCapabilities(JALNOBEX.Onvif.Contract.Types.GetCapabilitiesRequest request)
        {
            return base.Channel.GetCapabilities(request);
        }

        public async System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.Capabilities> GetCapabilities(JALNOBEX.Onvif.Contract.Types.CapabilityCategory[] Category)
        {
            JALNOBEX.Onvif.Contract.Types.GetCapabilitiesRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetCapabilitiesRequest();
            inValue.Category = Category;
            return (await ((AsyncDeviceContract)(this)).GetCapabilities(inValue)).Capabilities;
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.HostnameInformation> GetHostname()
        {
            return base.Channel.GetHostname();
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetHostnameResponse> AsyncDeviceContract.SetHostname(JALNOBEX.Onvif.Contract.Types.SetHostnameRequest request)
        {
            return base.Channel.SetHostname(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetHostnameResponse> SetHostname(string Name)
        {
            JALNOBEX.Onvif.Contract.Types.SetHostnameRequest inValue = new JALNOBEX.Onvif.Contract.Types.SetHostnameRequest();
            inValue.Name = Name;
            return ((AsyncDeviceContract)(this)).SetHostname(inValue);
        }

        public System.Threading.Tasks.Task<bool> SetHostnameFromDHCP(bool FromDHCP)
        {
            return base.Channel.SetHostnameFromDHCP(FromDHCP);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DNSInformation> GetDNS()
        {
            return base.Channel.GetDNS();
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetDNSResponse> AsyncDeviceContract.SetDNS(JALNOBEX.Onvif.Contract.Types.SetDNSRequest request)
        {
            return base.Channel.SetDNS(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetDNSResponse> SetDNS(bool FromDHCP, string[] SearchDomain, JALNOBEX.Onvif.Contract.Types.IPAddress[] DNSManual)
        {
            JALNOBEX.Onvif.Contract.Types.SetDNSRequest inValue = new JALNOBEX.Onvif.Contract.Types.SetDNSRequest();
            inValue.FromDHCP = FromDHCP;
            inValue.SearchDomain = SearchDomain;
            inValue.DNSManual = DNSManual;
            return ((AsyncDeviceContract)(this)).SetDNS(inValue);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.NTPInformation> GetNTP()
        {
            return base.Channel.GetNTP();
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetNTPResponse> AsyncDeviceContract.SetNTP(JALNOBEX.Onvif.Contract.Types.SetNTPRequest request)
        {
            return base.Channel.SetNTP(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetNTPResponse> SetNTP(bool FromDHCP, JALNOBEX.Onvif.Contract.Types.NetworkHost[] NTPManual)
        {
            JALNOBEX.Onvif.Contract.Types.SetNTPRequest inValue = new JALNOBEX.Onvif.Contract.Types.SetNTPRequest();
            inValue.FromDHCP = FromDHCP;
            inValue.NTPManual = NTPManual;
            return ((AsyncDeviceContract)(this)).SetNTP(inValue);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DynamicDNSInformation> GetDynamicDNS()
        {
            return base.Channel.GetDynamicDNS();
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetDynamicDNSResponse> AsyncDeviceContract.SetDynamicDNS(JALNOBEX.Onvif.Contract.Types.SetDynamicDNSRequest request)
        {
            return base.Channel.SetDynamicDNS(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetDynamicDNSResponse> SetDynamicDNS(JALNOBEX.Onvif.Contract.Types.DynamicDNSType Type, string Name, string TTL)
        {
            JALNOBEX.Onvif.Contract.Types.SetDynamicDNSRequest inValue = new JALNOBEX.Onvif.Contract.Types.SetDynamicDNSRequest();
            inValue.Type = Type;
            inValue.Name = Name;
            inValue.TTL = TTL;
            return ((AsyncDeviceContract)(this)).SetDynamicDNS(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetNetworkInterfacesResponse> AsyncDeviceContract.GetNetworkInterfaces(JALNOBEX.Onvif.Contract.Types.GetNetworkInterfacesRequest request)
        {
            return base.Channel.GetNetworkInterfaces(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetNetworkInterfacesResponse> GetNetworkInterfaces()
        {
            JALNOBEX.Onvif.Contract.Types.GetNetworkInterfacesRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetNetworkInterfacesRequest();
            return ((AsyncDeviceContract)(this)).GetNetworkInterfaces(inValue);
        }

        public System.Threading.Tasks.Task<bool> SetNetworkInterfaces(string InterfaceToken, JALNOBEX.Onvif.Contract.Types.NetworkInterfaceSetConfiguration NetworkInterface)
        {
            return base.Channel.SetNetworkInterfaces(InterfaceToken, NetworkInterface);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetNetworkProtocolsResponse> AsyncDeviceContract.GetNetworkProtocols(JALNOBEX.Onvif.Contract.Types.GetNetworkProtocolsRequest request)
        {
            return base.Channel.GetNetworkProtocols(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetNetworkProtocolsResponse> GetNetworkProtocols()
        {
            JALNOBEX.Onvif.Contract.Types.GetNetworkProtocolsRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetNetworkProtocolsRequest();
            return ((AsyncDeviceContract)(this)).GetNetworkProtocols(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetNetworkProtocolsResponse> AsyncDeviceContract.SetNetworkProtocols(JALNOBEX.Onvif.Contract.Types.SetNetworkProtocolsRequest request)
        {
            return base.Channel.SetNetworkProtocols(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetNetworkProtocolsResponse> SetNetworkProtocols(JALNOBEX.Onvif.Contract.Types.NetworkProtocol[] NetworkProtocols)
        {
            JALNOBEX.Onvif.Contract.Types.SetNetworkProtocolsRequest inValue = new JALNOBEX.Onvif.Contract.Types.SetNetworkProtocolsRequest();
            inValue.NetworkProtocols = NetworkProtocols;
            return ((AsyncDeviceContract)(this)).SetNetworkProtocols(inValue);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.NetworkGateway> GetNetworkDefaultGateway()
        {
            return base.Channel.GetNetworkDefaultGateway();
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetNetworkDefaultGatewayResponse> AsyncDeviceContract.SetNetworkDefaultGateway(JALNOBEX.Onvif.Contract.Types.SetNetworkDefaultGatewayRequest request)
        {
            return base.Channel.SetNetworkDefaultGateway(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetNetworkDefaultGatewayResponse> SetNetworkDefaultGateway(string[] IPv4Address, string[] IPv6Address)
        {
            JALNOBEX.Onvif.Contract.Types.SetNetworkDefaultGatewayRequest inValue = new JALNOBEX.Onvif.Contract.Types.SetNetworkDefaultGatewayRequest();
            inValue.IPv4Address = IPv4Address;
            inValue.IPv6Address = IPv6Address;
            return ((AsyncDeviceContract)(this)).SetNetworkDefaultGateway(inValue);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.NetworkZeroConfiguration> GetZeroConfiguration()
        {
            return base.Channel.GetZeroConfiguration();
        }

        public System.Threading.Tasks.Task SetZeroConfiguration(string InterfaceToken, bool Enabled)
        {
            return base.Channel.SetZeroConfiguration(InterfaceToken, Enabled);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.IPAddressFilter> GetIPAddressFilter()
        {
            return base.Channel.GetIPAddressFilter();
        }

        public System.Threading.Tasks.Task SetIPAddressFilter(JALNOBEX.Onvif.Contract.Types.IPAddressFilter IPAddressFilter)
        {
            return base.Channel.SetIPAddressFilter(IPAddressFilter);
        }

        public System.Threading.Tasks.Task AddIPAddressFilter(JALNOBEX.Onvif.Contract.Types.IPAddressFilter IPAddressFilter)
        {
            return base.Channel.AddIPAddressFilter(IPAddressFilter);
        }

        public System.Threading.Tasks.Task RemoveIPAddressFilter(JALNOBEX.Onvif.Contract.Types.IPAddressFilter IPAddressFilter)
        {
            return base.Channel.RemoveIPAddressFilter(IPAddressFilter);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.BinaryData> GetAccessPolicy()
        {
            return base.Channel.GetAccessPolicy();
        }

        public System.Threading.Tasks.Task SetAccessPolicy(JALNOBEX.Onvif.Contract.Types.BinaryData PolicyFile)
        {
            return base.Channel.SetAccessPolicy(PolicyFile);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateCertificateResponse> AsyncDeviceContract.CreateCertificate(JALNOBEX.Onvif.Contract.Types.CreateCertificateRequest request)
        {
            return base.Channel.CreateCertificate(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateCertificateResponse> CreateCertificate(string CertificateID, string Subject, System.DateTime ValidNotBefore, System.DateTime ValidNotAfter)
        {
            JALNOBEX.Onvif.Contract.Types.CreateCertificateRequest inValue = new JALNOBEX.Onvif.Contract.Types.CreateCertificateRequest();
            inValue.CertificateID = CertificateID;
            inValue.Subject = Subject;
            inValue.ValidNotBefore = ValidNotBefore;
            inValue.ValidNotAfter = ValidNotAfter;
            return ((AsyncDeviceContract)(this)).CreateCertificate(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCertificatesResponse> AsyncDeviceContract.GetCertificates(JALNOBEX.Onvif.Contract.Types.GetCertificatesRequest request)
        {
            return base.Channel.GetCertificates(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCertificatesResponse> GetCertificates()
        {
            JALNOBEX.Onvif.Contract.Types.GetCertificatesRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetCertificatesRequest();
            return ((AsyncDeviceContract)(this)).GetCertificates(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCertificatesStatusResponse> AsyncDeviceContract.GetCertificatesStatus(JALNOBEX.Onvif.Contract.Types.GetCertificatesStatusRequest request)
        {
            return base.Channel.GetCertificatesStatus(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCertificatesStatusResponse> GetCertificatesStatus()
        {
            JALNOBEX.Onvif.Contract.Types.GetCertificatesStatusRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetCertificatesStatusRequest();
            return ((AsyncDeviceContract)(this)).GetCertificatesStatus(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetCertificatesStatusResponse> AsyncDeviceContract.SetCertificatesStatus(JALNOBEX.Onvif.Contract.Types.SetCertificatesStatusRequest request)
        {
            return base.Channel.SetCertificatesStatus(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetCertificatesStatusResponse> SetCertificatesStatus(JALNOBEX.Onvif.Contract.Types.CertificateStatus[] CertificateStatus)
        {
            JALNOBEX.Onvif.Contract.Types.SetCertificatesStatusRequest inValue = new JALNOBEX.Onvif.Contract.Types.SetCertificatesStatusRequest();
            inValue.CertificateStatus = CertificateStatus;
            return ((AsyncDeviceContract)(this)).SetCertificatesStatus(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteCertificatesResponse> AsyncDeviceContract.DeleteCertificates(JALNOBEX.Onvif.Contract.Types.DeleteCertificatesRequest request)
        {
            return base.Channel.DeleteCertificates(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteCertificatesResponse> DeleteCertificates(string[] CertificateID)
        {
            JALNOBEX.Onvif.Contract.Types.DeleteCertificatesRequest inValue = new JALNOBEX.Onvif.Contract.Types.DeleteCertificatesRequest();
            inValue.CertificateID = CertificateID;
            return ((AsyncDeviceContract)(this)).DeleteCertificates(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetPkcs10RequestResponse> AsyncDeviceContract.GetPkcs10Request(JALNOBEX.Onvif.Contract.Types.GetPkcs10RequestRequest request)
        {
            return base.Channel.GetPkcs10Request(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetPkcs10RequestResponse> GetPkcs10Request(string CertificateID, string Subject, JALNOBEX.Onvif.Contract.Types.BinaryData Attributes)
        {
            JALNOBEX.Onvif.Contract.Types.GetPkcs10RequestRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetPkcs10RequestRequest();
            inValue.CertificateID = CertificateID;
            inValue.Subject = Subject;
            inValue.Attributes = Attributes;
            return ((AsyncDeviceContract)(this)).GetPkcs10Request(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.LoadCertificatesResponse> AsyncDeviceContract.LoadCertificates(JALNOBEX.Onvif.Contract.Types.LoadCertificatesRequest request)
        {
            return base.Channel.LoadCertificates(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.LoadCertificatesResponse> LoadCertificates(JALNOBEX.Onvif.Contract.Types.Certificate[] NVTCertificate)
        {
            JALNOBEX.Onvif.Contract.Types.LoadCertificatesRequest inValue = new JALNOBEX.Onvif.Contract.Types.LoadCertificatesRequest();
            inValue.NVTCertificate = NVTCertificate;
            return ((AsyncDeviceContract)(this)).LoadCertificates(inValue);
        }

        public System.Threading.Tasks.Task<bool> GetClientCertificateMode()
        {
            return base.Channel.GetClientCertificateMode();
        }

        public System.Threading.Tasks.Task SetClientCertificateMode(bool Enabled)
        {
            return base.Channel.SetClientCertificateMode(Enabled);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRelayOutputsResponse> AsyncDeviceContract.GetRelayOutputs(JALNOBEX.Onvif.Contract.Types.GetRelayOutputsRequest request)
        {
            return base.Channel.GetRelayOutputs(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRelayOutputsResponse> GetRelayOutputs()
        {
            JALNOBEX.Onvif.Contract.Types.GetRelayOutputsRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetRelayOutputsRequest();
            return ((AsyncDeviceContract)(this)).GetRelayOutputs(inValue);
        }

        public System.Threading.Tasks.Task SetRelayOutputSettings(string RelayOutputToken, JALNOBEX.Onvif.Contract.Types.RelayOutputSettings Properties)
        {
            return base.Channel.SetRelayOutputSettings(RelayOutputToken, Properties);
        }

        public System.Threading.Tasks.Task SetRelayOutputState(string RelayOutputToken, JALNOBEX.Onvif.Contract.Types.RelayLogicalState LogicalState)
        {
            return base.Channel.SetRelayOutputState(RelayOutputToken, LogicalState);
        }

        public System.Threading.Tasks.Task<string> SendAuxiliaryCommand(string AuxiliaryCommand)
        {
            return base.Channel.SendAuxiliaryCommand(AuxiliaryCommand);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCACertificatesResponse> AsyncDeviceContract.GetCACertificates(JALNOBEX.Onvif.Contract.Types.GetCACertificatesRequest request)
        {
            return base.Channel.GetCACertificates(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCACertificatesResponse> GetCACertificates()
        {
            JALNOBEX.Onvif.Contract.Types.GetCACertificatesRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetCACertificatesRequest();
            return ((AsyncDeviceContract)(this)).GetCACertificates(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.LoadCertificateWithPrivateKeyResponse> AsyncDeviceContract.LoadCertificateWithPrivateKey(JALNOBEX.Onvif.Contract.Types.LoadCertificateWithPrivateKeyRequest request)
        {
            return base.Channel.LoadCertificateWithPrivateKey(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.LoadCertificateWithPrivateKeyResponse> LoadCertificateWithPrivateKey(JALNOBEX.Onvif.Contract.Types.CertificateWithPrivateKey[] CertificateWithPrivateKey)
        {
            JALNOBEX.Onvif.Contract.Types.LoadCertificateWithPrivateKeyRequest inValue = new JALNOBEX.Onvif.Contract.Types.LoadCertificateWithPrivateKeyRequest();
            inValue.CertificateWithPrivateKey = CertificateWithPrivateKey;
            return ((AsyncDeviceContract)(this)).LoadCertificateWithPrivateKey(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCertificateInformationResponse> AsyncDeviceContract.GetCertificateInformation(JALNOBEX.Onvif.Contract.Types.GetCertificateInformationRequest request)
        {
            return base.Channel.GetCertificateInformation(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCertificateInformationResponse> GetCertificateInformation(string CertificateID)
        {
            JALNOBEX.Onvif.Contract.Types.GetCertificateInformationRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetCertificateInformationRequest();
            inValue.CertificateID = CertificateID;
            return ((AsyncDeviceContract)(this)).GetCertificateInformation(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.LoadCACertificatesResponse> AsyncDeviceContract.LoadCACertificates(JALNOBEX.Onvif.Contract.Types.LoadCACertificatesRequest request)
        {
            return base.Channel.LoadCACertificates(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.LoadCACertificatesResponse> LoadCACertificates(JALNOBEX.Onvif.Contract.Types.Certificate[] CACertificate)
        {
            JALNOBEX.Onvif.Contract.Types.LoadCACertificatesRequest inValue = new JALNOBEX.Onvif.Contract.Types.LoadCACertificatesRequest();
            inValue.CACertificate = CACertificate;
            return ((AsyncDeviceContract)(this)).LoadCACertificates(inValue);
        }

        public System.Threading.Tasks.Task CreateDot1XConfiguration(JALNOBEX.Onvif.Contract.Types.Dot1XConfiguration Dot1XConfiguration)
        {
            return base.Channel.CreateDot1XConfiguration(Dot1XConfiguration);
        }

        public System.Threading.Tasks.Task SetDot1XConfiguration(JALNOBEX.Onvif.Contract.Types.Dot1XConfiguration Dot1XConfiguration)
        {
            return base.Channel.SetDot1XConfiguration(Dot1XConfiguration);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.Dot1XConfiguration> GetDot1XConfiguration(string Dot1XConfigurationToken)
        {
            return base.Channel.GetDot1XConfiguration(Dot1XConfigurationToken);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetDot1XConfigurationsResponse> AsyncDeviceContract.GetDot1XConfigurations(JALNOBEX.Onvif.Contract.Types.GetDot1XConfigurationsRequest request)
        {
            return base.Channel.GetDot1XConfigurations(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetDot1XConfigurationsResponse> GetDot1XConfigurations()
        {
            JALNOBEX.Onvif.Contract.Types.GetDot1XConfigurationsRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetDot1XConfigurationsRequest();
            return ((AsyncDeviceContract)(this)).GetDot1XConfigurations(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteDot1XConfigurationResponse> AsyncDeviceContract.DeleteDot1XConfiguration(JALNOBEX.Onvif.Contract.Types.DeleteDot1XConfigurationRequest request)
        {
            return base.Channel.DeleteDot1XConfiguration(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteDot1XConfigurationResponse> DeleteDot1XConfiguration(string[] Dot1XConfigurationToken)
        {
            JALNOBEX.Onvif.Contract.Types.DeleteDot1XConfigurationRequest inValue = new JALNOBEX.Onvif.Contract.Types.DeleteDot1XConfigurationRequest();
            inValue.Dot1XConfigurationToken = Dot1XConfigurationToken;
            return ((AsyncDeviceContract)(this)).DeleteDot1XConfiguration(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetDot11CapabilitiesResponse> AsyncDeviceContract.GetDot11Capabilities(JALNOBEX.Onvif.Contract.Types.GetDot11CapabilitiesRequest request)
        {
            return base.Channel.GetDot11Capabilities(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetDot11CapabilitiesResponse> GetDot11Capabilities(XmlElement[] Any)
        {
            JALNOBEX.Onvif.Contract.Types.GetDot11CapabilitiesRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetDot11CapabilitiesRequest();
            inValue.Any = Any;
            return ((AsyncDeviceContract)(this)).GetDot11Capabilities(inValue);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.Dot11Status> GetDot11Status(string InterfaceToken)
        {
            return base.Channel.GetDot11Status(InterfaceToken);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.ScanAvailableDot11NetworksResponse> AsyncDeviceContract.ScanAvailableDot11Networks(JALNOBEX.Onvif.Contract.Types.ScanAvailableDot11NetworksRequest request)
        {
            return base.Channel.ScanAvailableDot11Networks(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.ScanAvailableDot11NetworksResponse> ScanAvailableDot11Networks(string InterfaceToken)
        {
            JALNOBEX.Onvif.Contract.Types.ScanAvailableDot11NetworksRequest inValue = new JALNOBEX.Onvif.Contract.Types.ScanAvailableDot11NetworksRequest();
            inValue.InterfaceToken = InterfaceToken;
            return ((AsyncDeviceContract)(this)).ScanAvailableDot11Networks(inValue);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetSystemUrisResponse> GetSystemUris(JALNOBEX.Onvif.Contract.Types.GetSystemUrisRequest request)
        {
            return base.Channel.GetSystemUris(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.StartFirmwareUpgradeResponse> StartFirmwareUpgrade(JALNOBEX.Onvif.Contract.Types.StartFirmwareUpgradeRequest request)
        {
            return base.Channel.StartFirmwareUpgrade(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.StartSystemRestoreResponse> StartSystemRestore(JALNOBEX.Onvif.Contract.Types.StartSystemRestoreRequest request)
        {
            return base.Channel.StartSystemRestore(request);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetStorageConfigurationsResponse> AsyncDeviceContract.GetStorageConfigurations(JALNOBEX.Onvif.Contract.Types.GetStorageConfigurationsRequest request)
        {
            return base.Channel.GetStorageConfigurations(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetStorageConfigurationsResponse> GetStorageConfigurations()
        {
            JALNOBEX.Onvif.Contract.Types.GetStorageConfigurationsRequest inValue = new JALNOBEX.Onvif.Contract.Types.GetStorageConfigurationsRequest();
            return ((AsyncDeviceContract)(this)).GetStorageConfigurations(inValue);
        }

        public System.Threading.Tasks.Task<string> CreateStorageConfiguration(JALNOBEX.Onvif.Contract.Types.StorageConfigurationData StorageConfiguration)
        {
            return base.Channel.CreateStorageConfiguration(StorageConfiguration);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.StorageConfiguration> GetStorageConfiguration(string Token)
        {
            return base.Channel.GetStorageConfiguration(Token);
        }

        public System.Threading.Tasks.Task SetStorageConfiguration(JALNOBEX.Onvif.Contract.Types.StorageConfiguration StorageConfiguration)
        {
            return base.Channel.SetStorageConfiguration(StorageConfiguration);
        }

        public System.Threading.Tasks.Task DeleteStorageConfiguration(string Token)
        {
            return base.Channel.DeleteStorageConfiguration(Token);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetGeoLocationResponse> GetGeoLocation(JALNOBEX.Onvif.Contract.Types.GetGeoLocationRequest request)
        {
            return base.Channel.GetGeoLocation(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetGeoLocationResponse> SetGeoLocation(JALNOBEX.Onvif.Contract.Types.SetGeoLocationRequest request)
        {
            return base.Channel.SetGeoLocation(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DeleteGeoLocationResponse> DeleteGeoLocation(JALNOBEX.Onvif.Contract.Types.DeleteGeoLocationRequest request)
        {
            return base.Channel.DeleteGeoLocation(request);
        }
    }
}
