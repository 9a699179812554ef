// Stand-in for an ONVIF camera (a device these machines lack): everything the camera holds, in
// memory. The handlers read and change it under one lock; nothing here is fixed in the answers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnvifCamera
{
    class User
    {
        public string Name;
        public string Password;
        /// <summary>ONVIF level: Administrator, Operator, User, Anonymous or Extended.</summary>
        public string Level;
        /// <summary>The user given on the command line; it cannot be deleted.</summary>
        public bool Fixed;
    }

    class Scope
    {
        public bool Fixed;
        public string Item;
    }

    class NetworkInterface
    {
        public string Token;
        public string Name;
        public bool Enabled = true;
        public string HwAddress;
        public int Mtu = 1500;
        public bool IPv4Enabled = true;
        public bool Dhcp;
        public List<(string Address, int Prefix)> Manual = new List<(string, int)>();
    }

    class VideoSource
    {
        public string Token;
        public float Framerate;
        public int Width, Height;
    }

    class VideoSourceConfig
    {
        public string Token, Name, SourceToken;
        public int X, Y, Width, Height;
    }

    class VideoEncoderConfig
    {
        public string Token, Name;
        /// <summary>"H264" or "JPEG".</summary>
        public string Encoding;
        public int Width, Height;
        public float Quality;
        public int FrameRate, EncodingInterval = 1, Bitrate, GovLength;
        /// <summary>Baseline, Main or High (H.264 only).</summary>
        public string H264Profile;
        public TimeSpan SessionTimeout = TimeSpan.FromSeconds(60);
    }

    class PtzNode
    {
        public string Token, Name;
        public int MaxPresets = 16;
        public bool HomeSupported = true;
    }

    class PtzConfig
    {
        public string Token, Name, NodeToken;
        public TimeSpan DefaultTimeout = TimeSpan.FromSeconds(5);
    }

    class Profile
    {
        public string Token, Name;
        public bool Fixed;
        public string VideoSourceConfig, VideoEncoderConfig, PtzConfig;
    }

    class Preset
    {
        public string Token, Name;
        public float Pan, Tilt, Zoom;
    }

    class Relay
    {
        public string Token;
        /// <summary>Monostable or Bistable.</summary>
        public string Mode = "Bistable";
        public TimeSpan DelayTime = TimeSpan.FromSeconds(1);
        /// <summary>open or closed.</summary>
        public string IdleState = "open";
        /// <summary>active or inactive.</summary>
        public string LogicalState = "inactive";
    }

    class DigitalInput
    {
        public string Token;
        /// <summary>open or closed.</summary>
        public string IdleState = "open";
    }

    class ImagingSettings
    {
        public float Brightness = 50, ColorSaturation = 50, Contrast = 50, Sharpness = 50;
        public string BacklightMode = "OFF", WdrMode = "OFF", WhiteBalanceMode = "AUTO", IrCutFilter = "AUTO";
        public string AutoFocusMode = "MANUAL";
        public float FocusPosition = 0.5f;
        public bool FocusMoving;
    }

    class Subscription
    {
        public int Id;
        public DateTime TerminationTime;
        /// <summary>Notification messages not yet pulled.</summary>
        public readonly List<System.Xml.Linq.XElement> Pending = new List<System.Xml.Linq.XElement>();
    }

    class CameraState
    {
        public readonly object Lock = new object();
        public readonly int Port, RtspPort;
        public string BaseUri => $"http://127.0.0.1:{Port}";
        public string RtspUri => $"rtsp://127.0.0.1:{RtspPort}";
        /// <summary>
        /// A new UUID on every start, so clients see a different endpoint after each restart,
        /// whereas a WS-Discovery device keeps its endpoint reference across restarts.
        /// </summary>
        public readonly Guid DeviceUuid = Guid.NewGuid();

        // Users and the clock.
        public readonly List<User> Users = new List<User>();
        public TimeSpan ClockOffset = TimeSpan.Zero;
        public string DateTimeType = "Manual";
        public bool DaylightSavings;
        public string TimeZone = "UTC0";
        public DateTime UtcNow => DateTime.UtcNow + ClockOffset;

        // Device information.
        public string Manufacturer = "Valnebex";
        public string Model = "OnvifCamera stand-in";
        public string FirmwareVersion = "1.0.0";
        public string SerialNumber;
        public string HardwareId = "OnvifCameraStandIn";

        // Network.
        public string Hostname = "onvifcamera";
        public readonly List<NetworkInterface> Interfaces = new List<NetworkInterface>();
        public bool DnsFromDhcp;
        public List<string> SearchDomains = new List<string>();
        public List<string> DnsManual = new List<string> { "127.0.0.1" };
        public List<string> GatewaysV4 = new List<string> { "127.0.0.1" };
        public List<string> GatewaysV6 = new List<string>();
        public bool NtpFromDhcp;
        public List<(string Type, string Value)> NtpManual = new List<(string, string)> { ("IPv4", "127.0.0.1") };
        public readonly List<Scope> Scopes = new List<Scope>();
        public bool Discoverable = true;

        // Media.
        public readonly List<VideoSource> VideoSources = new List<VideoSource>();
        public readonly List<VideoSourceConfig> VideoSourceConfigs = new List<VideoSourceConfig>();
        public readonly List<VideoEncoderConfig> VideoEncoderConfigs = new List<VideoEncoderConfig>();
        public readonly List<Profile> Profiles = new List<Profile>();
        public const int MaxProfiles = 8;
        public static readonly (int W, int H)[] Resolutions = { (1920, 1080), (1280, 720), (640, 360) };
        public const int MaxFrameRate = 25;
        public int NextProfile = 1;

        // PTZ.
        public readonly List<PtzNode> PtzNodes = new List<PtzNode>();
        public readonly List<PtzConfig> PtzConfigs = new List<PtzConfig>();
        public readonly List<string> AuxiliaryCommands = new List<string>
            { "tt:Wiper|On", "tt:Wiper|Off", "tt:IRLamp|On", "tt:IRLamp|Off", "tt:IRLamp|Auto" };
        /// <summary>Last value sent for each auxiliary command name, e.g. "tt:Wiper" -> "On".</summary>
        public readonly Dictionary<string, string> AuxiliaryState = new Dictionary<string, string>();
        public float Pan, Tilt, Zoom;
        public float HomePan, HomeTilt, HomeZoom;
        public bool PanTiltMoving, ZoomMoving;
        public readonly List<Preset> Presets = new List<Preset>();
        public int NextPreset = 1;

        // Imaging, one settings set per video source.
        public readonly Dictionary<string, ImagingSettings> Imaging = new Dictionary<string, ImagingSettings>();

        // Device IO.
        public readonly List<Relay> Relays = new List<Relay>();
        public readonly List<DigitalInput> DigitalInputs = new List<DigitalInput>();

        // Events.
        public readonly List<Subscription> Subscriptions = new List<Subscription>();
        public int NextSubscription = 1;
        /// <summary>Told of each change of a property event's value: (topic, token, value), e.g. a relay's state.</summary>
        public Action<string, string, string> PropertyChanged = delegate { };

        /// <summary>Name scope value: contains "VALNEBEX", which is what IsValnebexDeviceTest looks for.</summary>
        public const string DefaultName = "VALNEBEX%20Camera";

        public CameraState(int port, int rtspPort, string user, string password)
        {
            Port = port;
            RtspPort = rtspPort;
            SerialNumber = $"SN-{port}";
            Users.Add(new User { Name = user, Password = password, Level = "Administrator", Fixed = true });

            Interfaces.Add(new NetworkInterface
            {
                Token = "eth0", Name = "eth0", HwAddress = "02:00:7f:00:00:01",
                Manual = { ("127.0.0.1", 8) },
            });

            Scopes.Add(new Scope { Fixed = true, Item = "onvif://www.onvif.org/type/video_encoder" });
            Scopes.Add(new Scope { Fixed = true, Item = "onvif://www.onvif.org/type/ptz" });
            Scopes.Add(new Scope { Fixed = true, Item = "onvif://www.onvif.org/Profile/Streaming" });
            Scopes.Add(new Scope { Fixed = true, Item = "onvif://www.onvif.org/Profile/T" });
            Scopes.Add(new Scope { Fixed = true, Item = "onvif://www.onvif.org/hardware/" + HardwareId });
            Scopes.Add(new Scope { Fixed = false, Item = "onvif://www.onvif.org/name/" + DefaultName });
            Scopes.Add(new Scope { Fixed = false, Item = "onvif://www.onvif.org/location/loopback" });

            VideoSources.Add(new VideoSource { Token = "VideoSource_1", Framerate = MaxFrameRate, Width = 1920, Height = 1080 });
            VideoSourceConfigs.Add(new VideoSourceConfig
            {
                Token = "VideoSourceConfig_1", Name = "VideoSourceConfig_1", SourceToken = "VideoSource_1",
                Width = 1920, Height = 1080,
            });
            VideoEncoderConfigs.Add(new VideoEncoderConfig
            {
                Token = "VideoEncoder_1", Name = "MainStream", Encoding = "H264", Width = 1920, Height = 1080,
                Quality = 5, FrameRate = 25, Bitrate = 4096, GovLength = 50, H264Profile = "Main",
            });
            VideoEncoderConfigs.Add(new VideoEncoderConfig
            {
                Token = "VideoEncoder_2", Name = "SubStream", Encoding = "H264", Width = 640, Height = 360,
                Quality = 4, FrameRate = 15, Bitrate = 512, GovLength = 30, H264Profile = "Main",
            });
            VideoEncoderConfigs.Add(new VideoEncoderConfig
            {
                Token = "VideoEncoder_3", Name = "MJpegStream", Encoding = "JPEG", Width = 640, Height = 360,
                Quality = 5, FrameRate = 10, Bitrate = 2048,
            });

            PtzNodes.Add(new PtzNode { Token = "PTZNode_1", Name = "PTZNode_1" });
            PtzConfigs.Add(new PtzConfig { Token = "PTZConfig_1", Name = "PTZConfig_1", NodeToken = "PTZNode_1" });

            Profiles.Add(new Profile
            {
                Token = "Profile_1", Name = "MainProfile", Fixed = true,
                VideoSourceConfig = "VideoSourceConfig_1", VideoEncoderConfig = "VideoEncoder_1", PtzConfig = "PTZConfig_1",
            });
            Profiles.Add(new Profile
            {
                Token = "Profile_2", Name = "SubProfile", Fixed = true,
                VideoSourceConfig = "VideoSourceConfig_1", VideoEncoderConfig = "VideoEncoder_2", PtzConfig = "PTZConfig_1",
            });
            NextProfile = 3;

            Imaging["VideoSource_1"] = new ImagingSettings();

            Relays.Add(new Relay { Token = "Relay_1" });
            DigitalInputs.Add(new DigitalInput { Token = "DigitalInput_1" });
        }

        public string XAddr(string path) => $"{BaseUri}/onvif/{path}";

        // Lookups that fault the way ONVIF says when a token is unknown.

        public Profile GetProfile(string token) =>
            Profiles.FirstOrDefault(p => p.Token == token)
            ?? throw SoapFault.InvalidArg("NoProfile", $"no profile '{token}'");

        public VideoSourceConfig GetVideoSourceConfig(string token) =>
            VideoSourceConfigs.FirstOrDefault(c => c.Token == token)
            ?? throw SoapFault.InvalidArg("NoConfig", $"no video source configuration '{token}'");

        public VideoEncoderConfig GetVideoEncoderConfig(string token) =>
            VideoEncoderConfigs.FirstOrDefault(c => c.Token == token)
            ?? throw SoapFault.InvalidArg("NoConfig", $"no video encoder configuration '{token}'");

        public PtzConfig GetPtzConfig(string token) =>
            PtzConfigs.FirstOrDefault(c => c.Token == token)
            ?? throw SoapFault.InvalidArg("NoConfig", $"no PTZ configuration '{token}'");

        public PtzNode GetPtzNode(string token) =>
            PtzNodes.FirstOrDefault(n => n.Token == token)
            ?? throw SoapFault.InvalidArg("NoEntity", $"no PTZ node '{token}'");

        public ImagingSettings GetImaging(string sourceToken) =>
            Imaging.TryGetValue(sourceToken ?? "", out var s) ? s
            : throw SoapFault.InvalidArg("NoSource", $"no video source '{sourceToken}'");

        public Relay GetRelay(string token) =>
            Relays.FirstOrDefault(r => r.Token == token)
            ?? throw SoapFault.InvalidArg("RelayToken", $"no relay output '{token}'");

        /// <summary>How many profiles use a configuration (ONVIF UseCount).</summary>
        public int UseCount(Func<Profile, string> part, string token) => Profiles.Count(p => part(p) == token);
    }
}
