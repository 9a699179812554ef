/*
 * Wrapped message contracts for the ONVIF device service, one request class and one reply class
 * per operation. Each class becomes a SOAP body whose wrapper element is named by WrapperName in
 * the ver10 device namespace, with fields written as child elements in their Order. Array fields
 * tagged with XmlElementAttribute are written as repeated sibling elements. Several Get replies
 * and Set requests share a field type and element name, so data read from one can be sent back
 * through the other. Reply and request classes without fields produce an empty wrapper.
 * Constructors only assign fields and keep array references.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the device service GetServices operation (tds:GetServices).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetServices", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetServicesRequest
    {
        /// <summary>
        /// A bool is a value type, so this element is always written. It carries false unless set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public bool IncludeCapability;

        /// <summary>
        /// Leaves IncludeCapability at false.
        /// </summary>
        public GetServicesRequest()
        {
        }

        public GetServicesRequest(bool IncludeCapability)
        {
            this.IncludeCapability = IncludeCapability;
        }
    }

    /// <summary>
    /// Reply of the device service GetServices operation (tds:GetServicesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetServicesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetServicesResponse
    {
        /// <summary>
        /// Under XmlSerializer, each Service entry is written as its own Service element under the
        /// wrapper, with no enclosing array element. A null array and an empty array both produce
        /// no Service elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Service")]
        public Service[] Service;

        public GetServicesResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array reference, so later edits to that array change this reply.
        /// </summary>
        public GetServicesResponse(Service[] Service)
        {
            this.Service = Service;
        }
    }

    /// <summary>
    /// Request of the device service GetDeviceInformation operation (tds:GetDeviceInformation).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDeviceInformation", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetDeviceInformationRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetDeviceInformation operation (tds:GetDeviceInformationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDeviceInformationResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetDeviceInformationResponse
    {
        /// <summary>
        /// The first of five strings, written in Order 0 through 4. Changing any Order value
        /// changes the element sequence in the reply.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string Manufacturer;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string Model;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        public string FirmwareVersion;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=3)]
        public string SerialNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=4)]
        public string HardwareId;

        /// <summary>
        /// All five strings stay null until assigned.
        /// </summary>
        public GetDeviceInformationResponse()
        {
        }

        /// <summary>
        /// All five parameters are strings, so swapping two arguments still compiles and silently
        /// writes the values into the wrong elements. The parameter order follows the Order values.
        /// </summary>
        public GetDeviceInformationResponse(string Manufacturer, string Model, string FirmwareVersion, string SerialNumber, string HardwareId)
        {
            this.Manufacturer = Manufacturer;
            this.Model = Model;
            this.FirmwareVersion = FirmwareVersion;
            this.SerialNumber = SerialNumber;
            this.HardwareId = HardwareId;
        }
    }

    /// <summary>
    /// Request of the device service RestoreSystem operation (tds:RestoreSystem).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="RestoreSystem", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class RestoreSystemRequest
    {
        /// <summary>
        /// Each BackupFile entry is written as its own element that keeps the plural name
        /// BackupFiles.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("BackupFiles")]
        public BackupFile[] BackupFiles;

        public RestoreSystemRequest()
        {
        }

        /// <summary>
        /// Takes the same BackupFile[] type that GetSystemBackupResponse carries. A backup read
        /// from that reply can therefore be passed straight into this constructor.
        /// </summary>
        public RestoreSystemRequest(BackupFile[] BackupFiles)
        {
            this.BackupFiles = BackupFiles;
        }
    }

    /// <summary>
    /// Reply of the device service RestoreSystem operation (tds:RestoreSystemResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="RestoreSystemResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class RestoreSystemResponse
    {
    }

    /// <summary>
    /// Request of the device service GetSystemBackup operation (tds:GetSystemBackup).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSystemBackup", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetSystemBackupRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetSystemBackup operation (tds:GetSystemBackupResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSystemBackupResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetSystemBackupResponse
    {
        /// <summary>
        /// Has the same element name and type as RestoreSystemRequest, which makes the
        /// backup-and-restore round trip possible without conversion.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("BackupFiles")]
        public BackupFile[] BackupFiles;

        public GetSystemBackupResponse()
        {
        }

        public GetSystemBackupResponse(BackupFile[] BackupFiles)
        {
            this.BackupFiles = BackupFiles;
        }
    }

    /// <summary>
    /// Request of the device service GetScopes operation (tds:GetScopes).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetScopes", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetScopesRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetScopes operation (tds:GetScopesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetScopesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetScopesResponse
    {
        /// <summary>
        /// The reply carries Scope objects, while SetScopes, AddScopes and RemoveScopes take plain
        /// strings. Scopes read here must be turned into strings before they can be sent back.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Scopes")]
        public Scope[] Scopes;

        public GetScopesResponse()
        {
        }

        public GetScopesResponse(Scope[] Scopes)
        {
            this.Scopes = Scopes;
        }
    }

    /// <summary>
    /// Request of the device service SetScopes operation (tds:SetScopes).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetScopes", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetScopesRequest
    {
        /// <summary>
        /// DataType anyURI makes XmlSerializer write each string as an xs:anyURI value. Each entry
        /// is its own Scopes element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Scopes", DataType="anyURI")]
        public string[] Scopes;

        public SetScopesRequest()
        {
        }

        /// <summary>
        /// Stores the string array by reference.
        /// </summary>
        public SetScopesRequest(string[] Scopes)
        {
            this.Scopes = Scopes;
        }
    }

    /// <summary>
    /// Reply of the device service SetScopes operation (tds:SetScopesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetScopesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetScopesResponse
    {
    }

    /// <summary>
    /// Request of the device service AddScopes operation (tds:AddScopes).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddScopes", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class AddScopesRequest
    {
        /// <summary>
        /// Has the same string-array shape as SetScopesRequest, but each item is written as
        /// ScopeItem rather than Scopes. The two element names are not interchangeable on the wire.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ScopeItem", DataType="anyURI")]
        public string[] ScopeItem;

        public AddScopesRequest()
        {
        }

        public AddScopesRequest(string[] ScopeItem)
        {
            this.ScopeItem = ScopeItem;
        }
    }

    /// <summary>
    /// Reply of the device service AddScopes operation (tds:AddScopesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddScopesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class AddScopesResponse
    {
    }

    /// <summary>
    /// Request of the device service RemoveScopes operation (tds:RemoveScopes).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="RemoveScopes", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class RemoveScopesRequest
    {
        /// <summary>
        /// Uses the same ScopeItem element and anyURI type as AddScopesRequest.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ScopeItem", DataType="anyURI")]
        public string[] ScopeItem;

        public RemoveScopesRequest()
        {
        }

        public RemoveScopesRequest(string[] ScopeItem)
        {
            this.ScopeItem = ScopeItem;
        }
    }

    /// <summary>
    /// Reply of the device service RemoveScopes operation (tds:RemoveScopesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="RemoveScopesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class RemoveScopesResponse
    {
        /// <summary>
        /// The reply repeats the request's ScopeItem shape, so its array can be read with the same
        /// handling as the request's.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ScopeItem", DataType="anyURI")]
        public string[] ScopeItem;

        public RemoveScopesResponse()
        {
        }

        public RemoveScopesResponse(string[] ScopeItem)
        {
            this.ScopeItem = ScopeItem;
        }
    }

    /// <summary>
    /// Request of the device service GetUsers operation (tds:GetUsers).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUsers", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetUsersRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetUsers operation (tds:GetUsersResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUsersResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetUsersResponse
    {
        /// <summary>
        /// Each User entry is written as its own User element. The same User type and element name
        /// appear in CreateUsersRequest and SetUserRequest.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("User")]
        public User[] User;

        public GetUsersResponse()
        {
        }

        public GetUsersResponse(User[] User)
        {
            this.User = User;
        }
    }

    /// <summary>
    /// Request of the device service CreateUsers operation (tds:CreateUsers).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateUsers", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class CreateUsersRequest
    {
        /// <summary>
        /// Takes User objects, while DeleteUsersRequest below identifies users only by name
        /// strings.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("User")]
        public User[] User;

        public CreateUsersRequest()
        {
        }

        public CreateUsersRequest(User[] User)
        {
            this.User = User;
        }
    }

    /// <summary>
    /// Reply of the device service CreateUsers operation (tds:CreateUsersResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateUsersResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class CreateUsersResponse
    {
    }

    /// <summary>
    /// Request of the device service DeleteUsers operation (tds:DeleteUsers).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteUsers", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class DeleteUsersRequest
    {
        /// <summary>
        /// Each user name is written as a separate Username element. An empty array writes no
        /// Username elements at all.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Username")]
        public string[] Username;

        public DeleteUsersRequest()
        {
        }

        public DeleteUsersRequest(string[] Username)
        {
            this.Username = Username;
        }
    }

    /// <summary>
    /// Reply of the device service DeleteUsers operation (tds:DeleteUsersResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteUsersResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class DeleteUsersResponse
    {
    }

    /// <summary>
    /// Request of the device service SetUser operation (tds:SetUser).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetUser", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetUserRequest
    {
        /// <summary>
        /// Despite the singular operation name, the body holds an array of User elements, so
        /// several users can be carried in one request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("User")]
        public User[] User;

        public SetUserRequest()
        {
        }

        /// <summary>
        /// Keeps the caller's array reference.
        /// </summary>
        public SetUserRequest(User[] User)
        {
            this.User = User;
        }
    }

    /// <summary>
    /// Reply of the device service SetUser operation (tds:SetUserResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetUserResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetUserResponse
    {
    }

    /// <summary>
    /// Request of the device service GetWsdlUrl operation (tds:GetWsdlUrl).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetWsdlUrl", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetWsdlUrlRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetWsdlUrl operation (tds:GetWsdlUrlResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetWsdlUrlResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetWsdlUrlResponse
    {
        /// <summary>
        /// With no element name given, the field name WsdlUrl is used as the element name. The
        /// value is written as xs:anyURI.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string WsdlUrl;

        public GetWsdlUrlResponse()
        {
        }

        public GetWsdlUrlResponse(string WsdlUrl)
        {
            this.WsdlUrl = WsdlUrl;
        }
    }

    /// <summary>
    /// Request of the device service GetCapabilities operation (tds:GetCapabilities).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCapabilities", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCapabilitiesRequest
    {
        /// <summary>
        /// Each requested category becomes its own Category element. Null and empty arrays both
        /// write none.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Category")]
        public CapabilityCategory[] Category;

        public GetCapabilitiesRequest()
        {
        }

        public GetCapabilitiesRequest(CapabilityCategory[] Category)
        {
            this.Category = Category;
        }
    }

    /// <summary>
    /// Reply of the device service GetCapabilities operation (tds:GetCapabilitiesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCapabilitiesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCapabilitiesResponse
    {
        /// <summary>
        /// The ReceiverPort namespace is not imported in this file, so this Capabilities type is
        /// not the receiver-service Capabilities class. The name binds to a Capabilities type
        /// visible from JALNOBEX.Onvif.Contract.Types.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public Capabilities Capabilities;

        public GetCapabilitiesResponse()
        {
        }

        public GetCapabilitiesResponse(Capabilities Capabilities)
        {
            this.Capabilities = Capabilities;
        }
    }

    /// <summary>
    /// Request of the device service SetHostname operation (tds:SetHostname).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetHostname", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetHostnameRequest
    {
        /// <summary>
        /// The host name travels as a plain string with no format check in this class.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string Name;

        public SetHostnameRequest()
        {
        }

        public SetHostnameRequest(string Name)
        {
            this.Name = Name;
        }
    }

    /// <summary>
    /// Reply of the device service SetHostname operation (tds:SetHostnameResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetHostnameResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetHostnameResponse
    {
    }

    /// <summary>
    /// Request of the device service SetDNS operation (tds:SetDNS).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDNS", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetDNSRequest
    {
        /// <summary>
        /// Always written, as false unless set, since bool is a value type.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public bool FromDHCP;

        /// <summary>
        /// Each search domain is its own SearchDomain element, written after FromDHCP because of
        /// the Order values.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("SearchDomain")]
        public string[] SearchDomain;

        /// <summary>
        /// System.Net is not imported in this file, so IPAddress here is a contract type in this
        /// namespace and not System.Net.IPAddress.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("DNSManual")]
        public IPAddress[] DNSManual;

        public SetDNSRequest()
        {
        }

        /// <summary>
        /// The arguments follow the Order of the three body elements.
        /// </summary>
        public SetDNSRequest(bool FromDHCP, string[] SearchDomain, IPAddress[] DNSManual)
        {
            this.FromDHCP = FromDHCP;
            this.SearchDomain = SearchDomain;
            this.DNSManual = DNSManual;
        }
    }

    /// <summary>
    /// Reply of the device service SetDNS operation (tds:SetDNSResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDNSResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetDNSResponse
    {
    }

    /// <summary>
    /// Request of the device service SetNTP operation (tds:SetNTP).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetNTP", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetNTPRequest
    {
        /// <summary>
        /// Written first and always present as a bool. The manual server list follows it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public bool FromDHCP;

        /// <summary>
        /// Each NetworkHost is its own NTPManual element. The same NetworkHost type is used for the
        /// DPAddress lists further down.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("NTPManual")]
        public NetworkHost[] NTPManual;

        public SetNTPRequest()
        {
        }

        public SetNTPRequest(bool FromDHCP, NetworkHost[] NTPManual)
        {
            this.FromDHCP = FromDHCP;
            this.NTPManual = NTPManual;
        }
    }

    /// <summary>
    /// Reply of the device service SetNTP operation (tds:SetNTPResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetNTPResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetNTPResponse
    {
    }

    /// <summary>
    /// Request of the device service SetDynamicDNS operation (tds:SetDynamicDNS).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDynamicDNS", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetDynamicDNSRequest
    {
        /// <summary>
        /// An enum is a value type, so this element is always written. The parameterless
        /// constructor leaves it at the enum's zero value.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public DynamicDNSType Type;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string Name;

        /// <summary>
        /// DataType duration keeps the TTL as xs:duration text, for example PT1H. Nothing in this
        /// class parses it or converts it to a TimeSpan.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string TTL;

        public SetDynamicDNSRequest()
        {
        }

        /// <summary>
        /// Stores the TTL string exactly as passed.
        /// </summary>
        public SetDynamicDNSRequest(DynamicDNSType Type, string Name, string TTL)
        {
            this.Type = Type;
            this.Name = Name;
            this.TTL = TTL;
        }
    }

    /// <summary>
    /// Reply of the device service SetDynamicDNS operation (tds:SetDynamicDNSResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDynamicDNSResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetDynamicDNSResponse
    {
    }

    /// <summary>
    /// Request of the device service GetNetworkInterfaces operation (tds:GetNetworkInterfaces).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNetworkInterfaces", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetNetworkInterfacesRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetNetworkInterfaces operation (tds:GetNetworkInterfacesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNetworkInterfacesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetNetworkInterfacesResponse
    {
        /// <summary>
        /// Each interface is written as its own NetworkInterfaces element, keeping the plural name
        /// on every item.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("NetworkInterfaces")]
        public NetworkInterface[] NetworkInterfaces;

        public GetNetworkInterfacesResponse()
        {
        }

        public GetNetworkInterfacesResponse(NetworkInterface[] NetworkInterfaces)
        {
            this.NetworkInterfaces = NetworkInterfaces;
        }
    }

    /// <summary>
    /// Request of the device service GetNetworkProtocols operation (tds:GetNetworkProtocols).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNetworkProtocols", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetNetworkProtocolsRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetNetworkProtocols operation (tds:GetNetworkProtocolsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNetworkProtocolsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetNetworkProtocolsResponse
    {
        /// <summary>
        /// Has the same type and element name as SetNetworkProtocolsRequest, so protocols read here
        /// can be modified and sent back unchanged in shape.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("NetworkProtocols")]
        public NetworkProtocol[] NetworkProtocols;

        public GetNetworkProtocolsResponse()
        {
        }

        public GetNetworkProtocolsResponse(NetworkProtocol[] NetworkProtocols)
        {
            this.NetworkProtocols = NetworkProtocols;
        }
    }

    /// <summary>
    /// Request of the device service SetNetworkProtocols operation (tds:SetNetworkProtocols).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetNetworkProtocols", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetNetworkProtocolsRequest
    {
        /// <summary>
        /// Matches the NetworkProtocols element of the Get reply above.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("NetworkProtocols")]
        public NetworkProtocol[] NetworkProtocols;

        public SetNetworkProtocolsRequest()
        {
        }

        public SetNetworkProtocolsRequest(NetworkProtocol[] NetworkProtocols)
        {
            this.NetworkProtocols = NetworkProtocols;
        }
    }

    /// <summary>
    /// Reply of the device service SetNetworkProtocols operation (tds:SetNetworkProtocolsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetNetworkProtocolsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetNetworkProtocolsResponse
    {
    }

    /// <summary>
    /// Request of the device service SetNetworkDefaultGateway operation (tds:SetNetworkDefaultGateway).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetNetworkDefaultGateway", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetNetworkDefaultGatewayRequest
    {
        /// <summary>
        /// Gateway addresses are plain strings with no DataType, so nothing in this class checks
        /// their format.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("IPv4Address")]
        public string[] IPv4Address;

        /// <summary>
        /// The IPv6 list is independent of the IPv4 list, so either may be empty or null while the
        /// other is filled.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("IPv6Address")]
        public string[] IPv6Address;

        public SetNetworkDefaultGatewayRequest()
        {
        }

        /// <summary>
        /// Both arrays are kept by reference.
        /// </summary>
        public SetNetworkDefaultGatewayRequest(string[] IPv4Address, string[] IPv6Address)
        {
            this.IPv4Address = IPv4Address;
            this.IPv6Address = IPv6Address;
        }
    }

    /// <summary>
    /// Reply of the device service SetNetworkDefaultGateway operation (tds:SetNetworkDefaultGatewayResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetNetworkDefaultGatewayResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetNetworkDefaultGatewayResponse
    {
    }

    /// <summary>
    /// Request of the device service CreateCertificate operation (tds:CreateCertificate).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateCertificate", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class CreateCertificateRequest
    {
        /// <summary>
        /// The certificate ID is written first, followed by the subject and the two validity dates.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string CertificateID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string Subject;

        /// <summary>
        /// DateTime is a value type, so this element is always written. The parameterless
        /// constructor leaves it at DateTime.MinValue.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        public System.DateTime ValidNotBefore;

        /// <summary>
        /// Also always written. Nothing in this class compares it with ValidNotBefore.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=3)]
        public System.DateTime ValidNotAfter;

        public CreateCertificateRequest()
        {
        }

        /// <summary>
        /// The two DateTime arguments have the same type, so passing them in swapped order still
        /// compiles.
        /// </summary>
        public CreateCertificateRequest(string CertificateID, string Subject, System.DateTime ValidNotBefore, System.DateTime ValidNotAfter)
        {
            this.CertificateID = CertificateID;
            this.Subject = Subject;
            this.ValidNotBefore = ValidNotBefore;
            this.ValidNotAfter = ValidNotAfter;
        }
    }

    /// <summary>
    /// Reply of the device service CreateCertificate operation (tds:CreateCertificateResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateCertificateResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class CreateCertificateResponse
    {
        /// <summary>
        /// A single Certificate, whereas GetCertificatesResponse below carries an array under the
        /// same element name.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public Certificate NvtCertificate;

        public CreateCertificateResponse()
        {
        }

        public CreateCertificateResponse(Certificate NvtCertificate)
        {
            this.NvtCertificate = NvtCertificate;
        }
    }

    /// <summary>
    /// Request of the device service GetCertificates operation (tds:GetCertificates).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCertificatesRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetCertificates operation (tds:GetCertificatesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCertificatesResponse
    {
        /// <summary>
        /// Uses the element name NvtCertificate, matching CreateCertificateResponse but not the
        /// NVTCertificate spelling used by LoadCertificatesRequest.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("NvtCertificate")]
        public Certificate[] NvtCertificate;

        public GetCertificatesResponse()
        {
        }

        public GetCertificatesResponse(Certificate[] NvtCertificate)
        {
            this.NvtCertificate = NvtCertificate;
        }
    }

    /// <summary>
    /// Request of the device service GetCertificatesStatus operation (tds:GetCertificatesStatus).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCertificatesStatus", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCertificatesStatusRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetCertificatesStatus operation (tds:GetCertificatesStatusResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCertificatesStatusResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCertificatesStatusResponse
    {
        /// <summary>
        /// Each status is its own CertificateStatus element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CertificateStatus")]
        public CertificateStatus[] CertificateStatus;

        public GetCertificatesStatusResponse()
        {
        }

        public GetCertificatesStatusResponse(CertificateStatus[] CertificateStatus)
        {
            this.CertificateStatus = CertificateStatus;
        }
    }

    /// <summary>
    /// Request of the device service SetCertificatesStatus operation (tds:SetCertificatesStatus).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetCertificatesStatus", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetCertificatesStatusRequest
    {
        /// <summary>
        /// Has the same type and element name as the Get reply, so statuses read there can be
        /// changed and sent back through this request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CertificateStatus")]
        public CertificateStatus[] CertificateStatus;

        public SetCertificatesStatusRequest()
        {
        }

        public SetCertificatesStatusRequest(CertificateStatus[] CertificateStatus)
        {
            this.CertificateStatus = CertificateStatus;
        }
    }

    /// <summary>
    /// Reply of the device service SetCertificatesStatus operation (tds:SetCertificatesStatusResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetCertificatesStatusResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetCertificatesStatusResponse
    {
    }

    /// <summary>
    /// Request of the device service DeleteCertificates operation (tds:DeleteCertificates).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteCertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class DeleteCertificatesRequest
    {
        /// <summary>
        /// Certificates are deleted by ID string. Each ID is its own CertificateID element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CertificateID")]
        public string[] CertificateID;

        public DeleteCertificatesRequest()
        {
        }

        public DeleteCertificatesRequest(string[] CertificateID)
        {
            this.CertificateID = CertificateID;
        }
    }

    /// <summary>
    /// Reply of the device service DeleteCertificates operation (tds:DeleteCertificatesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteCertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class DeleteCertificatesResponse
    {
    }

    /// <summary>
    /// Request of the device service GetPkcs10Request operation (tds:GetPkcs10Request).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPkcs10Request", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetPkcs10RequestRequest
    {
        /// <summary>
        /// The class name adds a second Request to the operation name GetPkcs10Request. The wrapper
        /// element on the wire still uses the plain operation name.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string CertificateID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string Subject;

        /// <summary>
        /// Optional-looking extra data is carried as a BinaryData object rather than as raw bytes.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        public BinaryData Attributes;

        public GetPkcs10RequestRequest()
        {
        }

        public GetPkcs10RequestRequest(string CertificateID, string Subject, BinaryData Attributes)
        {
            this.CertificateID = CertificateID;
            this.Subject = Subject;
            this.Attributes = Attributes;
        }
    }

    /// <summary>
    /// Reply of the device service GetPkcs10Request operation (tds:GetPkcs10RequestResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPkcs10RequestResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetPkcs10RequestResponse
    {
        /// <summary>
        /// The reply's only element, a single BinaryData value.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public BinaryData Pkcs10Request;

        public GetPkcs10RequestResponse()
        {
        }

        public GetPkcs10RequestResponse(BinaryData Pkcs10Request)
        {
            this.Pkcs10Request = Pkcs10Request;
        }
    }

    /// <summary>
    /// Request of the device service LoadCertificates operation (tds:LoadCertificates).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoadCertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class LoadCertificatesRequest
    {
        /// <summary>
        /// XML names are case sensitive, so NVTCertificate here and NvtCertificate in the
        /// certificate replies are distinct elements. The spelling must stay as written.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("NVTCertificate")]
        public Certificate[] NVTCertificate;

        public LoadCertificatesRequest()
        {
        }

        public LoadCertificatesRequest(Certificate[] NVTCertificate)
        {
            this.NVTCertificate = NVTCertificate;
        }
    }

    /// <summary>
    /// Reply of the device service LoadCertificates operation (tds:LoadCertificatesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoadCertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class LoadCertificatesResponse
    {
    }

    /// <summary>
    /// Request of the device service GetRelayOutputs operation (tds:GetRelayOutputs).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelayOutputs", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetRelayOutputsRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetRelayOutputs operation (tds:GetRelayOutputsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelayOutputsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetRelayOutputsResponse
    {
        /// <summary>
        /// Each relay output is written as its own RelayOutputs element under the reply wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RelayOutputs")]
        public RelayOutput[] RelayOutputs;

        public GetRelayOutputsResponse()
        {
        }

        public GetRelayOutputsResponse(RelayOutput[] RelayOutputs)
        {
            this.RelayOutputs = RelayOutputs;
        }
    }

    /// <summary>
    /// Request of the device service GetCACertificates operation (tds:GetCACertificates).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCACertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCACertificatesRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetCACertificates operation (tds:GetCACertificatesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCACertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCACertificatesResponse
    {
        /// <summary>
        /// Has the same element name and type as LoadCACertificatesRequest, so the array can be
        /// passed between the two unchanged.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CACertificate")]
        public Certificate[] CACertificate;

        public GetCACertificatesResponse()
        {
        }

        public GetCACertificatesResponse(Certificate[] CACertificate)
        {
            this.CACertificate = CACertificate;
        }
    }

    /// <summary>
    /// Request of the device service LoadCertificateWithPrivateKey operation (tds:LoadCertificateWithPrivateKey).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoadCertificateWithPrivateKey", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class LoadCertificateWithPrivateKeyRequest
    {
        /// <summary>
        /// Each item is its own CertificateWithPrivateKey element, named after the field's own
        /// type.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CertificateWithPrivateKey")]
        public CertificateWithPrivateKey[] CertificateWithPrivateKey;

        public LoadCertificateWithPrivateKeyRequest()
        {
        }

        public LoadCertificateWithPrivateKeyRequest(CertificateWithPrivateKey[] CertificateWithPrivateKey)
        {
            this.CertificateWithPrivateKey = CertificateWithPrivateKey;
        }
    }

    /// <summary>
    /// Reply of the device service LoadCertificateWithPrivateKey operation (tds:LoadCertificateWithPrivateKeyResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoadCertificateWithPrivateKeyResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class LoadCertificateWithPrivateKeyResponse
    {
    }

    /// <summary>
    /// Request of the device service GetCertificateInformation operation (tds:GetCertificateInformation).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCertificateInformation", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCertificateInformationRequest
    {
        /// <summary>
        /// A single certificate ID, unlike DeleteCertificatesRequest, which takes an array of IDs.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string CertificateID;

        public GetCertificateInformationRequest()
        {
        }

        public GetCertificateInformationRequest(string CertificateID)
        {
            this.CertificateID = CertificateID;
        }
    }

    /// <summary>
    /// Reply of the device service GetCertificateInformation operation (tds:GetCertificateInformationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCertificateInformationResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetCertificateInformationResponse
    {
        /// <summary>
        /// A single object whose field name doubles as its element name.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public CertificateInformation CertificateInformation;

        public GetCertificateInformationResponse()
        {
        }

        public GetCertificateInformationResponse(CertificateInformation CertificateInformation)
        {
            this.CertificateInformation = CertificateInformation;
        }
    }

    /// <summary>
    /// Request of the device service LoadCACertificates operation (tds:LoadCACertificates).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoadCACertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class LoadCACertificatesRequest
    {
        /// <summary>
        /// Matches the CACertificate element of GetCACertificatesResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CACertificate")]
        public Certificate[] CACertificate;

        public LoadCACertificatesRequest()
        {
        }

        public LoadCACertificatesRequest(Certificate[] CACertificate)
        {
            this.CACertificate = CACertificate;
        }
    }

    /// <summary>
    /// Reply of the device service LoadCACertificates operation (tds:LoadCACertificatesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoadCACertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class LoadCACertificatesResponse
    {
    }

    /// <summary>
    /// Request of the device service GetDot1XConfigurations operation (tds:GetDot1XConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDot1XConfigurations", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetDot1XConfigurationsRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetDot1XConfigurations operation (tds:GetDot1XConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDot1XConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetDot1XConfigurationsResponse
    {
        /// <summary>
        /// Each configuration is its own Dot1XConfiguration element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Dot1XConfiguration")]
        public Dot1XConfiguration[] Dot1XConfiguration;

        public GetDot1XConfigurationsResponse()
        {
        }

        public GetDot1XConfigurationsResponse(Dot1XConfiguration[] Dot1XConfiguration)
        {
            this.Dot1XConfiguration = Dot1XConfiguration;
        }
    }

    /// <summary>
    /// Request of the device service DeleteDot1XConfiguration operation (tds:DeleteDot1XConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteDot1XConfiguration", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class DeleteDot1XConfigurationRequest
    {
        /// <summary>
        /// Configurations are removed by token string. The array allows several tokens per call
        /// despite the singular operation name.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Dot1XConfigurationToken")]
        public string[] Dot1XConfigurationToken;

        public DeleteDot1XConfigurationRequest()
        {
        }

        public DeleteDot1XConfigurationRequest(string[] Dot1XConfigurationToken)
        {
            this.Dot1XConfigurationToken = Dot1XConfigurationToken;
        }
    }

    /// <summary>
    /// Reply of the device service DeleteDot1XConfiguration operation (tds:DeleteDot1XConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteDot1XConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class DeleteDot1XConfigurationResponse
    {
    }

    /// <summary>
    /// Request of the device service GetDot11Capabilities operation (tds:GetDot11Capabilities).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDot11Capabilities", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetDot11CapabilitiesRequest
    {
        /// <summary>
        /// XmlAnyElement accepts child elements of any name and namespace, kept as raw XmlElement
        /// nodes. A null or empty array leaves the wrapper element empty.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any;

        public GetDot11CapabilitiesRequest()
        {
        }

        /// <summary>
        /// Stores the raw element array as passed, without inspecting it.
        /// </summary>
        public GetDot11CapabilitiesRequest(System.Xml.XmlElement[] Any)
        {
            this.Any = Any;
        }
    }

    /// <summary>
    /// Reply of the device service GetDot11Capabilities operation (tds:GetDot11CapabilitiesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDot11CapabilitiesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetDot11CapabilitiesResponse
    {
        /// <summary>
        /// The field name Capabilities sets the element name, but its type is Dot11Capabilities,
        /// not the type used by GetCapabilitiesResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public Dot11Capabilities Capabilities;

        public GetDot11CapabilitiesResponse()
        {
        }

        public GetDot11CapabilitiesResponse(Dot11Capabilities Capabilities)
        {
            this.Capabilities = Capabilities;
        }
    }

    /// <summary>
    /// Request of the device service ScanAvailableDot11Networks operation (tds:ScanAvailableDot11Networks).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ScanAvailableDot11Networks", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class ScanAvailableDot11NetworksRequest
    {
        /// <summary>
        /// Names one interface to scan, as a plain token string.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string InterfaceToken;

        public ScanAvailableDot11NetworksRequest()
        {
        }

        public ScanAvailableDot11NetworksRequest(string InterfaceToken)
        {
            this.InterfaceToken = InterfaceToken;
        }
    }

    /// <summary>
    /// Reply of the device service ScanAvailableDot11Networks operation (tds:ScanAvailableDot11NetworksResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ScanAvailableDot11NetworksResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class ScanAvailableDot11NetworksResponse
    {
        /// <summary>
        /// Each result is its own Networks element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Networks")]
        public Dot11AvailableNetworks[] Networks;

        public ScanAvailableDot11NetworksResponse()
        {
        }

        public ScanAvailableDot11NetworksResponse(Dot11AvailableNetworks[] Networks)
        {
            this.Networks = Networks;
        }
    }

    /// <summary>
    /// Request of the device service GetSystemUris operation (tds:GetSystemUris).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSystemUris", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetSystemUrisRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetSystemUris operation (tds:GetSystemUrisResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSystemUrisResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetSystemUrisResponse
    {
        /// <summary>
        /// The first of four body elements, ordered 0 to 3.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public SystemLogUriList SystemLogUris;

        /// <summary>
        /// Written as xs:anyURI. The element name comes from the field name because no name is
        /// given.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string SupportInfoUri;

        /// <summary>
        /// Also written as xs:anyURI.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string SystemBackupUri;

        /// <summary>
        /// The last element in Order, after the two URI strings.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=3)]
        public GetSystemUrisResponseExtension Extension;

        public GetSystemUrisResponse()
        {
        }

        /// <summary>
        /// All four arguments are stored as given.
        /// </summary>
        public GetSystemUrisResponse(SystemLogUriList SystemLogUris, string SupportInfoUri, string SystemBackupUri, GetSystemUrisResponseExtension Extension)
        {
            this.SystemLogUris = SystemLogUris;
            this.SupportInfoUri = SupportInfoUri;
            this.SystemBackupUri = SystemBackupUri;
            this.Extension = Extension;
        }
    }

    /// <summary>
    /// Request of the device service StartFirmwareUpgrade operation (tds:StartFirmwareUpgrade).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="StartFirmwareUpgrade", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class StartFirmwareUpgradeRequest
    {
    }

    /// <summary>
    /// Reply of the device service StartFirmwareUpgrade operation (tds:StartFirmwareUpgradeResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="StartFirmwareUpgradeResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class StartFirmwareUpgradeResponse
    {
        /// <summary>
        /// The upload target is written as xs:anyURI ahead of the two durations.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string UploadUri;

        /// <summary>
        /// Written as xs:duration text. Nothing here turns it into a TimeSpan.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string UploadDelay;

        /// <summary>
        /// Also duration text, written last in the body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string ExpectedDownTime;

        public StartFirmwareUpgradeResponse()
        {
        }

        /// <summary>
        /// UploadDelay and ExpectedDownTime are both strings, so passing them in swapped order
        /// compiles silently.
        /// </summary>
        public StartFirmwareUpgradeResponse(string UploadUri, string UploadDelay, string ExpectedDownTime)
        {
            this.UploadUri = UploadUri;
            this.UploadDelay = UploadDelay;
            this.ExpectedDownTime = ExpectedDownTime;
        }
    }

    /// <summary>
    /// Request of the device service StartSystemRestore operation (tds:StartSystemRestore).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="StartSystemRestore", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class StartSystemRestoreRequest
    {
    }

    /// <summary>
    /// Reply of the device service StartSystemRestore operation (tds:StartSystemRestoreResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="StartSystemRestoreResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class StartSystemRestoreResponse
    {
        /// <summary>
        /// Has the same UploadUri element as StartFirmwareUpgradeResponse, but with no UploadDelay
        /// after it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string UploadUri;

        /// <summary>
        /// Duration text, written second in this reply.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string ExpectedDownTime;

        public StartSystemRestoreResponse()
        {
        }

        public StartSystemRestoreResponse(string UploadUri, string ExpectedDownTime)
        {
            this.UploadUri = UploadUri;
            this.ExpectedDownTime = ExpectedDownTime;
        }
    }

    /// <summary>
    /// Request of the device service GetStorageConfigurations operation (tds:GetStorageConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStorageConfigurations", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetStorageConfigurationsRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetStorageConfigurations operation (tds:GetStorageConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStorageConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetStorageConfigurationsResponse
    {
        /// <summary>
        /// Each configuration is its own StorageConfigurations element, keeping the plural name on
        /// every item.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("StorageConfigurations")]
        public StorageConfiguration[] StorageConfigurations;

        public GetStorageConfigurationsResponse()
        {
        }

        public GetStorageConfigurationsResponse(StorageConfiguration[] StorageConfigurations)
        {
            this.StorageConfigurations = StorageConfigurations;
        }
    }

    /// <summary>
    /// Request of the device service GetGeoLocation operation (tds:GetGeoLocation).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGeoLocation", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetGeoLocationRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetGeoLocation operation (tds:GetGeoLocationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGeoLocationResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetGeoLocationResponse
    {
        /// <summary>
        /// Get, Set and Delete all use the same LocationEntity type and Location element name. An
        /// array read here can be passed straight into either request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Location")]
        public LocationEntity[] Location;

        public GetGeoLocationResponse()
        {
        }

        public GetGeoLocationResponse(LocationEntity[] Location)
        {
            this.Location = Location;
        }
    }

    /// <summary>
    /// Request of the device service SetGeoLocation operation (tds:SetGeoLocation).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetGeoLocation", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetGeoLocationRequest
    {
        /// <summary>
        /// Matches the Location element of the Get reply.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Location")]
        public LocationEntity[] Location;

        public SetGeoLocationRequest()
        {
        }

        public SetGeoLocationRequest(LocationEntity[] Location)
        {
            this.Location = Location;
        }
    }

    /// <summary>
    /// Reply of the device service SetGeoLocation operation (tds:SetGeoLocationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetGeoLocationResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetGeoLocationResponse
    {
    }

    /// <summary>
    /// Request of the device service DeleteGeoLocation operation (tds:DeleteGeoLocation).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteGeoLocation", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class DeleteGeoLocationRequest
    {
        /// <summary>
        /// Takes full LocationEntity objects rather than tokens or names.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Location")]
        public LocationEntity[] Location;

        public DeleteGeoLocationRequest()
        {
        }

        public DeleteGeoLocationRequest(LocationEntity[] Location)
        {
            this.Location = Location;
        }
    }

    /// <summary>
    /// Reply of the device service DeleteGeoLocation operation (tds:DeleteGeoLocationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteGeoLocationResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class DeleteGeoLocationResponse
    {
    }

    /// <summary>
    /// Request of the device service GetEndpointReference operation (tds:GetEndpointReference).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEndpointReference", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetEndpointReferenceRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetEndpointReference operation (tds:GetEndpointReferenceResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEndpointReferenceResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetEndpointReferenceResponse
    {
        /// <summary>
        /// The GUID is kept as a string, so nothing in this class parses or validates it as a
        /// System.Guid.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string GUID;

        public GetEndpointReferenceResponse()
        {
        }

        public GetEndpointReferenceResponse(string GUID)
        {
            this.GUID = GUID;
        }
    }

    /// <summary>
    /// Request of the device service GetDPAddresses operation (tds:GetDPAddresses).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDPAddresses", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetDPAddressesRequest
    {
    }

    /// <summary>
    /// Reply of the device service GetDPAddresses operation (tds:GetDPAddressesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDPAddressesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetDPAddressesResponse
    {
        /// <summary>
        /// Each address is its own DPAddress element, using the same NetworkHost type as NTPManual.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DPAddress")]
        public NetworkHost[] DPAddress;

        public GetDPAddressesResponse()
        {
        }

        public GetDPAddressesResponse(NetworkHost[] DPAddress)
        {
            this.DPAddress = DPAddress;
        }
    }

    /// <summary>
    /// Request of the device service SetDPAddresses operation (tds:SetDPAddresses).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDPAddresses", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetDPAddressesRequest
    {
        /// <summary>
        /// Has the same type and element name as the Get reply, so addresses read there can be sent
        /// back unchanged.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DPAddress")]
        public NetworkHost[] DPAddress;

        public SetDPAddressesRequest()
        {
        }

        /// <summary>
        /// Keeps the caller's array reference.
        /// </summary>
        public SetDPAddressesRequest(NetworkHost[] DPAddress)
        {
            this.DPAddress = DPAddress;
        }
    }

    /// <summary>
    /// Reply of the device service SetDPAddresses operation (tds:SetDPAddressesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDPAddressesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetDPAddressesResponse
    {
    }
}
