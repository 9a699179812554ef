namespace JALNOBEX.Common
{
    using System;
    using JALNOBEX.WebApi.Converters;


    /// <summary>
    /// The values are persisted and shared with ServerType (for example NVR = 10 and System =
    /// 1400), so existing numbers must not change. New members go in unused gaps.
    /// </summary>
    public enum SourceType : long
    {
        /// <summary>
        /// Unknown is hidden from API requests and responses, so 0 never reaches clients.
        /// </summary>
        [ResponseIgnore, RequestIgnore]
        Unknown = 0,
        External = 1,

        // Core common types
        NVR = 10L,
        RNVRCluster = 15L,

        // Streaming server common types
        Device = 20L,
        AudioSource = 30L,
        VideoSource = 31L,
        PlaybackAudioSource = 32L,
        PlaybackVideoSource = 33L,

        AudioSourceConfiguration = 34L,
        VideoSourceConfiguration = 35L,
        /// <summary>
        /// Any media source, audio or video.
        /// </summary>
        Source = 36L,
        Profile = 40L,
        PTZ = 50L,
        DigitalInput = 60L,
        RelayOutput = 61L,

        // Recording common types
        Storage = 80L,
        VideoTrack = 81L,
        AudioTrack = 82L,

        // Common automation types
        Schedule = 100L,
        Rule = 200L,

        // Common audio/video types
        AudioEncoder = 300L,
        VideoEncoder = 301L,

        // Common entity bag types
        Resource = 1000L,
        ResourceGroup = 1001L,
        LayoutGroup = 1010L,
        Stream = 1200L,
        User = 1300L,
        UserGroup = 1301L,
        AuthorizationRole = 1302L,
        /// <summary>
        /// This matches ServerType.ApplicationServer = 1400.
        /// </summary>
        System = 1400L,
        RasAgent = 1450L,
        EntityBag = 1600L,
        Layout = 1700L,
        View = 1701L,
        Tour = 1702L,
        Map = 1800L,
        MapImage = 1810L,
        Url = 1900L,
        Mask = 2000L,

        // Common Security
        /// <summary>
        /// Used to specify that the target id represents the Token entity itself, e.g: Token.TargetId
        /// </summary>
        Authentication = 2200L,

        // Common Hub types
        InternetGateway = 2500L,

        // Common Access Control types
        AccessControl = 2550L,

        // Common Security Types
        EventServer = 2551L,
        VideoAnalyticsServer = 2555L,

        // Common Media Export types 
        ExportMedia = 2600L,

        // Common Bulk Operation Type
        Bulk = 2700L,

        // Common External Event Listener type
        ExternalEventListener = 2800L,
        // Sources the ONVIF provider's events name.
        UploadCamDongle = 21L,
        WifiCamera = 22L,
        VideoInputChannel = 38L,
        VideoOutputChannel = 39L,
        DeviceGpio = 62L,
        DeviceGpin = 63L,
        Entity = 2900L,
        ManagedEntity = 2901L,

        // Names the event topic tables use for the source of an event, each the same value as
        // the type it names; All matches any source.
        All = -1L,
        NVR01 = NVR,
        Hardware01 = Device,
        AudioChannel01 = AudioSource,
        VideoChannel01 = VideoSource,
        VideoChannel05 = VideoSourceConfiguration,
        VideoProfile01 = Profile,
        IO01 = DigitalInput,
        IO02 = RelayOutput,
        Storage01 = Storage,
        NetworkInterface1 = System,
        // Audio topics of a device that names them by its video source tokens.
        AudioSourceToken = 37L
    }
}
