/*
 * Enumerations that describe a SystemEvent: how it toggles, what operation it reports, its scope,
 * whom it targets, and its type. EventType members carry explicit numbers grouped in ranges, and
 * many are marked Store(false) while others carry no Store attribute.
 */
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Events
{
    /// <summary>
    /// Members take the implicit values 0, 1 and 2, so ONOFF is what an unset SystemEvent.EventMode
    /// holds; reordering the members changes those values.
    /// </summary>
    public enum EventMode
    {
        ONOFF,
        PULSE,
        StateChange
    }


    /// <summary>
    /// Changed is 0, so it is the Operation of a default SystemEvent.
    /// </summary>
    public enum EventOperation
    {
        Changed,
        Deleted,
        New,
        Initialized
    }


    /// <summary>
    /// Public is 0 and so is the default Scope; PublicEventFilter keeps only Public and
    /// SystemEventFilter keeps System and Public, so an event whose Scope was never set passes both
    /// filters.
    /// </summary>
    public enum EventScope
    {
        Public,
        System,
        Private,
        Device,
        Channel,
        Global
    }


    public enum EventTargetType
    {
        Username,
        WebsocketId,
        UserGroup
    }

    /// <summary>
    /// Numbers are explicit and leave gaps between ranges, such as 107 to 200 or 4024 to 4101, so a
    /// member added in a gap shifts no existing value.
    /// </summary>
    [System.Serializable]
    public enum EventType
    {
        /// <summary>
        /// Unknown is 0, the EventType of default(SystemEvent), including the emptied containers in
        /// ToggleEventsSupressor's pool.
        /// </summary>
        [RequestIgnore]
        [ResponseIgnore]
        Unknown = 0,

        AggrigateEvent = 1,

        /// <summary>
        /// Store(false) passes false to StoreAttribute's ignore parameter, the same value the
        /// attribute gets when no argument is given.
        /// </summary>
        [Store(false)]
        VMD = 100,

        [Store(false)]
        AudioTrigger = 101,

        [Store(false)]
        DigitalInput = 102,

        [Store(false)]
        Rule = 103,

        [Store(false)]
        SignalLoss = 104,

        [Store(false)]
        StreamLoss = 105,

        [Store(false)]
        AnalyticEvent = 106,

        [Store(false)]
        RelayOutput = 107,

        [Store(false)]
        UserAlarm = 200,

        [Store(false)]
        StorageFailure = 300,
        /// <summary>
        /// StorageInitializing carries no StoreAttribute, unlike the failure members around it.
        /// </summary>
        StorageInitializing = 301,
        [Store(false)]
        FanFailure = 302,
        [Store(false)]
        PowerSupplyFailure = 303,
        [Store(false)]
        TemperatureCritical = 304,
        [Store(false)]
        LowPressure = 305,

        [Store(false)]
        Recording = 400,
        RecordingInterval = 401,
        [Store(false)]
        RecordingStreamFailure = 402,
        [Store(false)]
        NoStorageSettings = 403,
        [Store(false)]
        NoRecordingSettings = 404,
        [Store(false)]
        RecordingTrack = 405,
        [Store(false)]
        AllStorageFailure = 406,

        Configuration = 500,
        DeviceConfigurationChanged = 510,

        [Store(false)]
        DeviceStatus = 600,
        /// <summary>
        /// KeepAlive and DeviceStatus are the two types that NvrEventFilter omits.
        /// </summary>
        KeepAlive = 601,
        ConnectionState = 602,

        [Store(false)]
        PTZ = 700,
        [Store(false)]
        PTZLock = 701,

        Schedule = 800,

        Upgrade = 990,
        UpgradeAvailable = 991,
        UpgradeUploadComplete = 992,
        UpgradeFileVerify = 993,
        UpgradeFailure = 994,

        Instruction = 1100,

        [Store(false)]
        Bookmark = 1200,

        QuickSetup = 1402,
        LicenseFailure = 1403,

        UserSession = 1500,

        BackupFailure = 2000,
        Backup = 2001,
        BackupRestore = 2002,
        BackupUploadComplete = 2003,

        ReplicationFailure = 2020,

        AuthenticationMode = 2200,

        ExportMedia = 2400,

        BulkOperation = 2500,

        EventSubsciptionFailure = 3020,
        EventSubscriptionCreated = 3021,
        NtpServiceFailure = 3025,
        SnmpServiceFailure = 3030,

        LowDiskSpace = 3050,
        Shutdown = 3060,

        [Store(false)]
        Intrusion = 4000,

        [Store(false)]
        LineCrossing = 4001,

        [Store(false)]
        Tailgating = 4002,

        [Store(false)]
        Loitering = 4003,

        [Store(false)]
        Crowding = 4004,

        [Store(false)]
        Counting = 4005,

        [Store(false)]
        SuspiciousObject = 4006,

        [Store(false)]
        RemovedAssetProtection = 4007,

        [Store(false)]
        SlipAndFall = 4008,

        [Store(false)]
        AdvancedVmd = 4009,

        [Store(false)]
        ImageTooBlurry = 4011,

        [Store(false)]
        ImageTooDark = 4012,

        [Store(false)]
        ImageTooBright = 4013,

        [Store(false)]
        GlobalSceneChanged = 4014,

        [Store(false)]
        VideoAnalytics = 4020,

        [Store(false)]
        FaceDetection = 4021,

        [Store(false)]
        LicensePlate = 4022,

        [Store(false)]
        WrongDirection = 4023,

        [Store(false)]
        AbnormalBehavior = 4024,

        /// <summary>
        /// Members from 4101 to 4157 carry no Store attribute, unlike the 4000 to 4024 range above
        /// them.
        /// </summary>
        MovingPerson = 4101,

        LineCrossingPerson = 4102,

        VehicleMotion = 4103,

        LineCrossingVehicle = 4104,

        StoppedVehicle = 4111,

        TailgatingPerson = 4116,

        TailgatingVehicle = 4117,

        GroupedPeople = 4118,

        ViCommunicationDown = 4130,

        VideoTransmissionTerminated = 4143,

        TrafficCongestion = 4154,

        TrafficCongestionEnd = 4155,

        ObjectLighting = 4157,

        [Store(false)]
        AbnormalSound = 5000,

        [Store(false)]
        Shouting = 5001,

        [Store(false)]
        LowNoise = 5002,

        [Store(false)]
        GunShot = 5003,

        [Store(false)]
        BabyCrying = 5004,

        [Store(false)]
        GlassBreaking = 5005,

        [Store(false)]
        DogBarking = 5006,

        [Store(false)]
        VehicleSound = 5007,

        RedundantActive = 6000,

        LicenseUpdate = 6001,

        ClusterMaintenance = 7000,
        ClusterSyncFailure = 7001,

        ExternalEvent = 8000,

        MapFileUploadComplete = 9000
    }
}
