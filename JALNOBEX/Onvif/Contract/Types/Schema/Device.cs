namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Service addresses and capabilities a device reports from GetCapabilities (tt:Capabilities).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Capabilities
    {
        [XmlElement(Order = 0)]
        public AnalyticsCapabilities Analytics { get; set; }

        [XmlElement(Order = 1)]
        public DeviceCapabilities Device { get; set; }

        [XmlElement(Order = 2)]
        public EventCapabilities Events { get; set; }

        [XmlElement(Order = 3)]
        public ImagingCapabilities Imaging { get; set; }

        [XmlElement(Order = 4)]
        public MediaCapabilities Media { get; set; }

        [XmlElement(Order = 5)]
        public PTZCapabilities PTZ { get; set; }

        [XmlElement(Order = 6)]
        public CapabilitiesExtension Extension { get; set; }
    }

    /// <summary>
    /// Address of a service listed in tt:Capabilities; base of the per-service capability entries.
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public abstract class ServiceAddressCapabilities
    {
        /// <summary>Address of the service.</summary>
        [XmlElement(DataType = "anyURI", Order = 0)]
        public string XAddr { get; set; }
    }

    /// <summary>Analytics service entry of tt:Capabilities (tt:AnalyticsCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AnalyticsCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Device service entry of tt:Capabilities (tt:DeviceCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class DeviceCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Event service entry of tt:Capabilities (tt:EventCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class EventCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Imaging service entry of tt:Capabilities (tt:ImagingCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ImagingCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Media service entry of tt:Capabilities (tt:MediaCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class MediaCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>PTZ service entry of tt:Capabilities (tt:PTZCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Device IO service entry of tt:CapabilitiesExtension (tt:DeviceIOCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class DeviceIOCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Recording service entry of tt:CapabilitiesExtension (tt:RecordingCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RecordingCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Search service entry of tt:CapabilitiesExtension (tt:SearchCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SearchCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Replay service entry of tt:CapabilitiesExtension (tt:ReplayCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ReplayCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Receiver service entry of tt:CapabilitiesExtension (tt:ReceiverCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ReceiverCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>Analytics device service entry of tt:CapabilitiesExtension (tt:AnalyticsDeviceCapabilities).</summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class AnalyticsDeviceCapabilities : ServiceAddressCapabilities
    {
    }

    /// <summary>
    /// Addresses of the services added after ONVIF 1.0 (tt:CapabilitiesExtension).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class CapabilitiesExtension
    {
        [XmlElement(Order = 0)]
        public DeviceIOCapabilities DeviceIO { get; set; }

        [XmlElement(Order = 1)]
        public XmlElement Display { get; set; }

        [XmlElement(Order = 2)]
        public RecordingCapabilities Recording { get; set; }

        [XmlElement(Order = 3)]
        public SearchCapabilities Search { get; set; }

        [XmlElement(Order = 4)]
        public ReplayCapabilities Replay { get; set; }

        [XmlElement(Order = 5)]
        public ReceiverCapabilities Receiver { get; set; }

        [XmlElement(Order = 6)]
        public AnalyticsDeviceCapabilities AnalyticsDevice { get; set; }
    }

    /// <summary>
    /// Category of capabilities asked for in GetCapabilities (tt:CapabilityCategory).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum CapabilityCategory
    {
        All,
        Analytics,
        Device,
        Events,
        Imaging,
        Media,
        PTZ,
    }

    /// <summary>
    /// Network capabilities of the device service (tds:NetworkCapabilities).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Device)]
    public class NetworkCapabilities
    {
    }

    /// <summary>
    /// Security capabilities of the device service (tds:SecurityCapabilities).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Device)]
    public class SecurityCapabilities
    {
    }

    /// <summary>
    /// System capabilities of the device service (tds:SystemCapabilities).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Device)]
    public class SystemCapabilities
    {
    }

    /// <summary>
    /// Miscellaneous capabilities of the device service (tds:MiscCapabilities).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Device)]
    public class MiscCapabilities
    {
        /// <summary>Auxiliary commands the device supports (a space separated list).</summary>
        [XmlAttribute]
        public string[] AuxiliaryCommands { get; set; }
    }

    /// <summary>
    /// One service of the device as listed by GetServices (tds:Service).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Device)]
    public class Service
    {
        /// <summary>Namespace URI of the service WSDL.</summary>
        [XmlElement(DataType = "anyURI", Order = 0)]
        public string Namespace { get; set; }

        /// <summary>Address of the service.</summary>
        [XmlElement(DataType = "anyURI", Order = 1)]
        public string XAddr { get; set; }

        /// <summary>The tds:Capabilities wrapper element as sent by the device.</summary>
        [XmlElement("Capabilities", Order = 2)]
        public ServiceCapabilities ServiceCapabilities { get; set; }

        [XmlElement(Order = 3)]
        public OnvifVersion Version { get; set; }

        /// <summary>
        /// The capabilities element of the service (the content of the tds:Capabilities wrapper).
        /// </summary>
        [XmlIgnore]
        public XmlElement Capabilities
        {
            get { return this.ServiceCapabilities?.Any; }
            set { this.ServiceCapabilities = value == null ? null : new ServiceCapabilities { Any = value }; }
        }
    }

    /// <summary>
    /// Wrapper of the service specific capabilities element inside tds:Service.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = OnvifNamespaces.Device)]
    public class ServiceCapabilities
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement Any { get; set; }
    }

    /// <summary>
    /// Major and minor version of a service (tt:OnvifVersion).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class OnvifVersion
    {
        [XmlElement(Order = 0)]
        public int Major { get; set; }

        [XmlElement(Order = 1)]
        public int Minor { get; set; }
    }

    /// <summary>
    /// A user account of the device (tt:User).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class User
    {
        [XmlElement(Order = 0)]
        public string Username { get; set; }

        [XmlElement(Order = 1)]
        public string Password { get; set; }

        [XmlElement(Order = 2)]
        public UserLevel UserLevel { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Access level of a user account (tt:UserLevel).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum UserLevel
    {
        Administrator,
        Operator,
        User,
        Anonymous,
        Extended,
    }

    /// <summary>
    /// Credentials the device uses towards a remote device (tt:RemoteUser).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RemoteUser
    {
        [XmlElement(Order = 0)]
        public string Username { get; set; }

        [XmlElement(Order = 1)]
        public string Password { get; set; }

        [XmlElement(Order = 2)]
        public bool UseDerivedPassword { get; set; }
    }

    /// <summary>
    /// A scope URI of the device and whether it is fixed or configurable (tt:Scope).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Scope
    {
        [XmlElement(Order = 0)]
        public ScopeDefinition ScopeDef { get; set; }

        [XmlElement(DataType = "anyURI", Order = 1)]
        public string ScopeItem { get; set; }
    }

    /// <summary>
    /// Kind of a scope (tt:ScopeDefinition).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum ScopeDefinition
    {
        Fixed,
        Configurable,
    }

    /// <summary>
    /// Discoverable or not, for WS-Discovery (tt:DiscoveryMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum DiscoveryMode
    {
        Discoverable,
        NonDiscoverable,
    }

    /// <summary>
    /// Date, time and time zone of the device (tt:SystemDateTime).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SystemDateTime
    {
        [XmlElement(Order = 0)]
        public SetDateTimeType DateTimeType { get; set; }

        [XmlElement(Order = 1)]
        public bool DaylightSavings { get; set; }

        [XmlElement(Order = 2)]
        public TimeZone TimeZone { get; set; }

        [XmlElement(Order = 3)]
        public DateTime UTCDateTime { get; set; }

        [XmlElement(Order = 4)]
        public DateTime LocalDateTime { get; set; }

        [XmlElement(Order = 5)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// How the device time is set (tt:SetDateTimeType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum SetDateTimeType
    {
        Manual,
        NTP,
    }

    /// <summary>
    /// POSIX time zone string (tt:TimeZone).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class TimeZone
    {
        [XmlElement(DataType = "token", Order = 0)]
        public string TZ { get; set; }
    }

    /// <summary>
    /// Date and time of day (tt:DateTime).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class DateTime
    {
        [XmlElement(Order = 0)]
        public Time Time { get; set; }

        [XmlElement(Order = 1)]
        public Date Date { get; set; }
    }

    /// <summary>
    /// Calendar date (tt:Date).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Date
    {
        [XmlElement(Order = 0)]
        public int Year { get; set; }

        [XmlElement(Order = 1)]
        public int Month { get; set; }

        [XmlElement(Order = 2)]
        public int Day { get; set; }
    }

    /// <summary>
    /// Time of day (tt:Time).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Time
    {
        [XmlElement(Order = 0)]
        public int Hour { get; set; }

        [XmlElement(Order = 1)]
        public int Minute { get; set; }

        [XmlElement(Order = 2)]
        public int Second { get; set; }
    }

    /// <summary>
    /// How far a factory default reset goes (tt:FactoryDefaultType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum FactoryDefaultType
    {
        Hard,
        Soft,
    }

    /// <summary>
    /// Kind of system log (tt:SystemLogType).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum SystemLogType
    {
        System,
        Access,
    }

    /// <summary>
    /// A system log, as attachment or as text (tt:SystemLog).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SystemLog
    {
        [XmlElement(Order = 0)]
        public AttachmentData Binary { get; set; }

        [XmlElement(Order = 1)]
        public string String { get; set; }
    }

    /// <summary>
    /// Support information of the device, as attachment or as text (tt:SupportInformation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SupportInformation
    {
        [XmlElement(Order = 0)]
        public AttachmentData Binary { get; set; }

        [XmlElement(Order = 1)]
        public string String { get; set; }
    }

    /// <summary>
    /// One file of a system backup (tt:BackupFile).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class BackupFile
    {
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        [XmlElement(Order = 1)]
        public AttachmentData Data { get; set; }
    }

    /// <summary>
    /// An X.509 certificate of the device (tt:Certificate).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Certificate
    {
        [XmlElement(DataType = "token", Order = 0)]
        public string CertificateID { get; set; }

        [XmlElement("Certificate", Order = 1)]
        public BinaryData Certificate1 { get; set; }
    }

    /// <summary>
    /// Whether a certificate is enabled (tt:CertificateStatus).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class CertificateStatus
    {
        [XmlElement(DataType = "token", Order = 0)]
        public string CertificateID { get; set; }

        [XmlElement(Order = 1)]
        public bool Status { get; set; }
    }

    /// <summary>
    /// A certificate with its private key (tt:CertificateWithPrivateKey).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class CertificateWithPrivateKey
    {
        [XmlElement(DataType = "token", Order = 0)]
        public string CertificateID { get; set; }

        [XmlElement(Order = 1)]
        public BinaryData Certificate { get; set; }

        [XmlElement(Order = 2)]
        public BinaryData PrivateKey { get; set; }
    }

    /// <summary>
    /// A storage location of the device (tds:StorageConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Device)]
    public class StorageConfiguration : DeviceEntity
    {
        [XmlElement(Order = 0)]
        public StorageConfigurationData Data { get; set; }
    }

    /// <summary>
    /// Path, user and type of a storage location (tds:StorageConfigurationData).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Device)]
    public class StorageConfigurationData
    {
        [XmlElement(DataType = "anyURI", Order = 0)]
        public string LocalPath { get; set; }

        [XmlElement(DataType = "anyURI", Order = 1)]
        public string StorageUri { get; set; }

        [XmlElement(Order = 2)]
        public UserCredential User { get; set; }

        [XmlAttribute]
        public string type { get; set; }
    }

    /// <summary>
    /// User name and password of a storage location (tds:UserCredential).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Device)]
    public class UserCredential
    {
        [XmlElement(Order = 0)]
        public string UserName { get; set; }

        [XmlElement(Order = 1)]
        public string Password { get; set; }
    }

    /// <summary>
    /// Details of a certificate of the device (tt:CertificateInformation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class CertificateInformation
    {
        [XmlElement(DataType = "token", Order = 0)]
        public string CertificateID { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// A wireless network found by a scan (tt:Dot11AvailableNetworks).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Dot11AvailableNetworks
    {
        [XmlElement(DataType = "hexBinary", Order = 0)]
        public byte[] SSID { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Wireless capabilities of the device (tt:Dot11Capabilities).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Dot11Capabilities
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Further system URIs of GetSystemUris (tds:GetSystemUrisResponseExtension).
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = OnvifNamespaces.Device)]
    public class GetSystemUrisResponseExtension
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// URIs of the system logs of the device (tt:SystemLogUriList).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SystemLogUriList
    {
        [XmlElement("SystemLog", Order = 0)]
        public SystemLogUri[] SystemLog { get; set; }
    }

    /// <summary>
    /// Kind and URI of one system log (tt:SystemLogUri).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SystemLogUri
    {
        [XmlElement(Order = 0)]
        public SystemLogType Type { get; set; }

        [XmlElement(DataType = "anyURI", Order = 1)]
        public string Uri { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Geo location of the device or of one of its entities (tt:LocationEntity).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class LocationEntity
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string Entity { get; set; }

        [XmlAttribute]
        public string Token { get; set; }
    }
}
