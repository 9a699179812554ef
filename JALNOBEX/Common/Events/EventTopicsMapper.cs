/*
 * Keeps two lookup tables for device events and serves them through one shared instance. One table
 * maps an event type and source type pair to the schema item that describes that event as a topic.
 * The other maps a topic path to the event and source it stands for, after the path is normalised
 * so every segment carries a namespace prefix. Construction fills both tables from built-in
 * entries, then merges topics stored by EventTopicsMapFile, and seeds that file when it comes back
 * empty. Topics that miss a lookup, and topics reported for a device model, are run through a
 * short list of keyword resolvers, cached in the topic table, and the whole table is written back
 * to the file under a lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using JALNOBEX.Common.Collections;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Events
{
    /// <summary>
    /// The constructor is private and the only instance is built by the static field initialiser,
    /// so every caller shares the same two dictionaries and map file.
    /// </summary>
    public class EventTopicsMapper
    {
        /// <summary>
        /// Keyed by the output of BuildSimpleTopicPath, not by the raw topic, so topics that differ
        /// only in omitted namespace prefixes share one entry. It is filled by the defaults, by the
        /// map file, and by lookups that miss.
        /// </summary>
        private ConcurrentDictionary<string, TopicMapItem> SimpleTopicToEventTranslator;
        /// <summary>
        /// Keyed by event type plus source type and filled only by LoadDefaultMapping, so a pair
        /// that is missing there has no schema item.
        /// </summary>
        private ConcurrentDictionary<ComplexKey<EventType, SourceType>, TopicSchemaMapItem> EventToTopicTranslator;
        /// <summary>
        /// Persistence for the topic table; every read and write of it in this class goes through
        /// locker.
        /// </summary>
        private EventTopicsMapFile mapFile;
        /// <summary>
        /// Built when the type is initialised, which runs the constructor, and so both loading
        /// steps, before Instance returns for the first time.
        /// </summary>
        private static readonly EventTopicsMapper instance = new EventTopicsMapper();
        /// <summary>
        /// With a static constructor present, the instance field above is initialised at the first
        /// use of the type and not at an earlier moment of the runtime's choosing.
        /// </summary>
        static EventTopicsMapper()
        {}//do not remove, defies beforefieldinit!
        /// <summary>
        /// Guards only the map file calls. The dictionaries are concurrent and are read and written
        /// outside this lock, so each file write saves whatever the table holds at the moment the
        /// snapshot is taken inside the lock.
        /// </summary>
        private object locker = new object();

        private EventTopicsMapper()
        {
            EventToTopicTranslator = new ConcurrentDictionary<ComplexKey<EventType, SourceType>, TopicSchemaMapItem>();
            SimpleTopicToEventTranslator = new ConcurrentDictionary<string, TopicMapItem>();
            mapFile = new EventTopicsMapFile();
            // Defaults must load before the file. The empty-file branch of LoadFileMapping writes
            // the table as it stands, and TryAdd keeps the first entry per key, so built-in topics
            // win over file entries with the same normalised path.
            LoadDefaultMapping();
            LoadFileMapping();
        }

        /// <summary>
        /// Returns the eagerly built instance; no locking is needed here because type
        /// initialisation has already finished the constructor.
        /// </summary>
        public static EventTopicsMapper Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Public, so it can run again after construction. Both add helpers use TryAdd, so a rerun
        /// leaves existing keys untouched and only restores entries that are missing from the
        /// tables.
        /// </summary>
        public void LoadDefaultMapping()
        {
            // One XmlDocument is created for the whole batch and handed to every
            // TopicSchemaMapItem constructor below.
            XmlDocument doc = new XmlDocument();

            // Each line registers the schema for one event and source pair. When two lines share a
            // pair whose keys compare equal, as the two GlobalSceneChanged with VideoChannel01
            // entries do, the later one is dropped by TryAdd and GetTopicSchemaMapItem returns the
            // earlier topic.
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.StorageFailure, SourceType.Storage01, "Onvif", "tns1:Device/HardwareFailure/StorageFailure", "Token", "tt:ReferenceToken", "Failed", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.StorageInitializing, SourceType.Storage01, "Onvif", "tns1:Device/HardwareFailure/StorageInitializing", "Token", "tt:ReferenceToken", "Failed", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.FanFailure, SourceType.Hardware01, "Onvif", "tns1:Device/HardwareFailure/FanFailure", "Token", "tt:ReferenceToken", "Failed", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.PowerSupplyFailure, SourceType.Hardware01, "Onvif", "tns1:Device/HardwareFailure/PowerSupplyFailure", "Token", "tt:ReferenceToken", "Failed", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.TemperatureCritical, SourceType.Hardware01, "Onvif", "tns1:Device/HardwareFailure/TemperatureCritical", "Token", "tt:ReferenceToken", "Failed", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.VMD, SourceType.VideoChannel01, "Onvif", "tns1:VideoSource/MotionAlarm", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.SignalLoss, SourceType.VideoChannel01, "Onvif", "tns1:VideoSource/SignalLoss", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.ImageTooBlurry, SourceType.VideoChannel01, "Onvif", "tns1:VideoSource/ImageTooBlurry/ImagingService", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.ImageTooDark, SourceType.VideoChannel01, "Onvif", "tns1:VideoSource/ImageTooDark/ImagingService", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.ImageTooBright, SourceType.VideoChannel01, "Onvif", "tns1:VideoSource/ImageTooBright/ImagingService", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.GlobalSceneChanged, SourceType.VideoChannel01, "Onvif", "tns1:VideoSource/GlobalSceneChange/ImagingService", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.DigitalInput, SourceType.IO01, "Onvif", "tns1:Device/Trigger/DigitalInput", "InputToken", "tt:ReferenceToken", "LogicalState", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.RelayOutput, SourceType.IO02, "Onvif", "tns1:Device/Trigger/Relay", "RelayToken", "tt:ReferenceToken", "LogicalState", "tt:RelayLogicalState", "Active", "InActive", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Upgrade, SourceType.NVR01, "valnebex", "tns1:Monitoring/UploadStatus", "Token", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.NoRecordingSettings, SourceType.AudioChannel01, "valnebex", "tns1:AudioSource/tnsvicon:MaintenanceNoRecordingSettings", "Token", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.NoRecordingSettings, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:MaintenanceNoRecordingSettings", "Token", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.AudioTrigger, SourceType.AudioChannel01, "valnebex", "tns1:AudioSource/tnsvicon:AudioTrigger", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.RecordingTrack, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:RecordingTrack", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.RecordingTrack, SourceType.AudioChannel01, "valnebex", "tns1:AudioSource/tnsvicon:RecordingTrack", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.RecordingInterval, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:RecordingInterval", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.RecordingInterval, SourceType.AudioChannel01, "valnebex", "tns1:AudioSource/tnsvicon:RecordingInterval", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.RecordingStreamFailure, SourceType.AudioChannel01, "valnebex", "tns1:AudioSource/tnsvicon:RecordingFailure", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.GlobalSceneChanged, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:Tampering", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.VideoAnalytics, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:VideoAnalytics", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.RecordingStreamFailure, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:RecordingFailure", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.PTZ, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:PTZ", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.PTZLock, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:PTZLock", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.StreamLoss, SourceType.VideoProfile01, "valnebex", "tns1:VideoSource/tnsvicon:StreamLoss", "Profile", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            // The same event type is registered under two source types here, giving two separate
            // keys that differ in the encoder token name they pass.
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Recording, SourceType.AudioChannel01, "valnebex", "tns1:Device/tnsvicon:Recording", "AudioEncoder", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Recording, SourceType.VideoChannel01, "valnebex", "tns1:Device/tnsvicon:Recording", "VideoEncoder", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.LowPressure, SourceType.Hardware01, "valnebex", "tns1:Device/HardwareFailure/tnsvicon:LowPressure", "Token", "tt:ReferenceToken", "Failed", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            // These Configuration entries use PULSE mode and pass four empty strings where the
            // ONOFF entries above pass values such as State, xs:boolean, true and false.
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Configuration, SourceType.NVR01, "valnebex", "tns1:Configuration/tnsvicon:NVR", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Configuration, SourceType.NetworkInterface1, "valnebex", "tns1:Configuration/tnsvicon:System", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Configuration, SourceType.VideoProfile01, "valnebex", "tns1:Configuration/tnsvicon:Profile", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Configuration, SourceType.Hardware01, "valnebex", "tns1:Configuration/tnsvicon:Device", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Configuration, SourceType.IO01, "valnebex", "tns1:Configuration/tnsvicon:DigitalInput", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Configuration, SourceType.VideoChannel01, "valnebex", "tns1:Configuration/tnsvicon:VideoSource", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Configuration, SourceType.AudioChannel01, "valnebex", "tns1:Configuration/tnsvicon:AudioSource", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Configuration, SourceType.IO02, "valnebex", "tns1:Configuration/tnsvicon:RelayOutput", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Configuration, SourceType.Storage01, "valnebex", "tns1:Configuration/tnsvicon:Storage", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.DeviceStatus, SourceType.Hardware01, "valnebex", "tns1:Device/tnsvicon:DeviceStatus", "Token", "tt:ReferenceToken", "Status", "xs:string", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.EventSubsciptionFailure, SourceType.Hardware01, "valnebex", "tns1:Device/tnsvicon:RemoteDevice/MaintenanceRegisterEvents", "Token", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.KeepAlive, SourceType.NVR01, "valnebex", "tns1:Device/tnsvicon:KeepAlive", "Token", "tt:ReferenceToken", "State", "xs:string", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.NoStorageSettings, SourceType.NVR01, "valnebex", "tns1:Device/HardwareFailure/tnsvicon:MaintenanceNoStorage", "Token", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.AllStorageFailure, SourceType.NVR01, "valnebex", "tns1:Device/HardwareFailure/tnsvicon:AllStorageFailure", "Token", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.NtpServiceFailure, SourceType.NVR01, "valnebex", "tns1:Device/HardwareFailure/tnsvicon:MaintenanceNoNtpService", "Token", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.LineCrossing, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:LineDetectorCrossed", "Source", "tt:ReferenceToken", "State", "xs:string", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Intrusion, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:ObjectsInside", "Source", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Loitering, SourceType.VideoChannel01, "valnebex", "tns1:VideoSource/tnsvicon:ObjectIsLoitering", "Source", "tt:ReferenceToken", "State", "xs:string", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.Shutdown, SourceType.NVR01, "valnebex", "tns1:Shutdown/tnsvicon:NVR", "Token", "tt:ReferenceToken", "", "", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.DeviceStatus, SourceType.NVR01, "valnebex", "tns1:RNVRCluster/tnsvicon:NVRStatus", "Token", "tt:ReferenceToken", "Status", "xs:string", "", "", EventMode.PULSE, false));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.BackupFailure, SourceType.NVR01, "valnebex", "tns1:RNVRCluster/NVR/BackupFailure", "Token", "tt:ReferenceToken", "Failed", "xs:boolean", "true", "false", EventMode.ONOFF, false));
            // The last constructor argument is true only for this entry and the next one in the
            // schema list.
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.RedundantActive, SourceType.NVR01, "valnebex", "tns1:RNVRCluster/RedundantActive", "Token", "tt:ReferenceToken", "State", "xs:boolean", "true", "false", EventMode.ONOFF, true));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.ClusterSyncFailure, SourceType.NVR01, "valnebex", "tns1:RNVRCluster/ClusterSyncFailure", "Token", "tt:ReferenceToken", "Status", "xs:boolean", "true", "false", EventMode.ONOFF, true));
            AddEventToTopicTranslation(new TopicSchemaMapItem(doc, EventType.ClusterMaintenance, SourceType.NVR01, "valnebex", "tns1:RNVRCluster/ClusterMaintenance", "Token", "tt:ReferenceToken", "Status", "xs:string", "", "", EventMode.PULSE, false));

            // Topic to event entries are stored under their normalised path. Several topics may
            // point to the same event and source, as the Media and Configuration change topics
            // below do, because the key is the topic and not the event.
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Device/HardwareFailure/StorageFailure", EventMode.ONOFF, false, EventType.StorageFailure, SourceType.Storage01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Device/HardwareFailure/FanFailure", EventMode.ONOFF, false, EventType.FanFailure, SourceType.Hardware01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Device/HardwareFailure/PowerSupplyFailure", EventMode.ONOFF, false, EventType.PowerSupplyFailure, SourceType.Hardware01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Device/HardwareFailure/TemperatureCritical", EventMode.ONOFF, false, EventType.TemperatureCritical, SourceType.Hardware01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/SignalLoss", EventMode.ONOFF, false, EventType.SignalLoss, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/MotionAlarm", EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01, true));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Device/Trigger/DigitalInput", EventMode.ONOFF, false, EventType.DigitalInput, SourceType.IO01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Device/Trigger/Relay", EventMode.ONOFF, false, EventType.RelayOutput, SourceType.IO02));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Media/ProfileChanged", EventMode.PULSE, false, EventType.DeviceConfigurationChanged, SourceType.Hardware01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Media/ConfigurationChanged", EventMode.PULSE, false, EventType.DeviceConfigurationChanged, SourceType.Hardware01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Configuration/Profile", EventMode.PULSE, false, EventType.DeviceConfigurationChanged, SourceType.Hardware01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Configuration/VideoEncoderConfiguration", EventMode.PULSE, false, EventType.DeviceConfigurationChanged, SourceType.Hardware01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Configuration/AudioEncoderConfiguration", EventMode.PULSE, false, EventType.DeviceConfigurationChanged, SourceType.Hardware01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:Configuration/PTZConfiguration", EventMode.PULSE, false, EventType.DeviceConfigurationChanged, SourceType.Hardware01));


            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/ImageTooBlurry/AnalyticsService", EventMode.ONOFF, false, EventType.ImageTooBlurry, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/ImageTooBlurry/ImagingService", EventMode.ONOFF, false, EventType.ImageTooBlurry, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/ImageTooBlurry/RecordingService", EventMode.ONOFF, false, EventType.ImageTooBlurry, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/ImageTooDark/AnalyticsService", EventMode.ONOFF, false, EventType.ImageTooDark, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/ImageTooDark/ImagingService", EventMode.ONOFF, false, EventType.ImageTooDark, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/ImageTooDark/RecordingService", EventMode.ONOFF, false, EventType.ImageTooDark, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/ImageTooBright/AnalyticsService", EventMode.ONOFF, false, EventType.ImageTooBright, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/ImageTooBright/ImagingService", EventMode.ONOFF, false, EventType.ImageTooBright, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/ImageTooBright/RecordingService", EventMode.ONOFF, false, EventType.ImageTooBright, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/GlobalSceneChange/AnalyticsService", EventMode.ONOFF, false, EventType.GlobalSceneChanged, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/GlobalSceneChange/ImagingService", EventMode.ONOFF, false, EventType.GlobalSceneChanged, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoSource/GlobalSceneChange/RecordingService", EventMode.ONOFF, false, EventType.GlobalSceneChanged, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:RuleEngine/CountAggregation/Counter", EventMode.ONOFF, false, EventType.Counting, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:VideoAnalytics/nn:ObjectTracker/SceneTooCrowded", EventMode.ONOFF, false, EventType.Crowding, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:AudioAnalytics/Audio/DetectedSound", EventMode.ONOFF, false, EventType.AudioTrigger, SourceType.VideoChannel01));
            // These three rule engine topics use the longer constructor, pass
            // VideoSourceConfigurationToken as the third argument, and map to VideoChannel05
            // rather than VideoChannel01.
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:RuleEngine/LineDetector/Crossed", "VideoSourceConfigurationToken", null, null, null, null, EventMode.PULSE, false, EventType.LineCrossing, SourceType.VideoChannel05));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:RuleEngine/FieldDetector/ObjectsInside", "VideoSourceConfigurationToken", null, "IsInside", "true", "false", EventMode.ONOFF, false, EventType.Intrusion, SourceType.VideoChannel05));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:RuleEngine/LoiteringDetector/ObjectIsLoitering", "VideoSourceConfigurationToken", null, null, null, null, EventMode.PULSE, false, EventType.Loitering, SourceType.VideoChannel05));
            AddTopicToEventTranslation(new TopicMapItem("Onvif", "tns1:RuleEngine/CellMotionDetector/Motion", EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01));
            // From here on the first argument is a model label other than Onvif. The lookup key is
            // still only the normalised topic, so that label takes no part in matching.
            AddTopicToEventTranslation(new TopicMapItem("AXIS", "tns1:AudioSource/tnsaxis:TriggerLevel", "channel", null, "triggered", null, null, EventMode.ONOFF, false, EventType.AudioTrigger, SourceType.AudioChannel01));
            AddTopicToEventTranslation(new TopicMapItem("AXIS", "tns1:VideoAnalytics/tnsaxis:MotionDetection", "window", null, "motion", null, null, EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("AXIS", "tns1:Device/tnsaxis:IO/Port", EventMode.ONOFF, false, EventType.DigitalInput, SourceType.IO01));
            AddTopicToEventTranslation(new TopicMapItem("AXIS", "tns1:VideoSource/tnsaxis:VideoAnalytics", EventMode.ONOFF, true, EventType.VideoAnalytics, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("AXIS", "tns1:VideoSource/tnsaxis:Tampering", EventMode.ONOFF, false, EventType.GlobalSceneChanged, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("AXIS", "tns1:Device/tnsaxis:Tampering/tnsaxis:ShockDetected", "channel", null, null, null, null, EventMode.PULSE, false, EventType.GlobalSceneChanged, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Samsung", "tns1:VideoAnalytics/tnssamsung:MotionDetection", EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Samsung", "tns1:VideoAnalytics/tnssamsung:VideoAnalytics", EventMode.ONOFF, true, EventType.VMD, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Samsung", "tns1:VideoSource/tnssamsung:TamperingDetection", EventMode.ONOFF, false, EventType.GlobalSceneChanged, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Samsung", "tns1:AudioSource/tnssamsung:AudioDetection", EventMode.ONOFF, false, EventType.AudioTrigger, SourceType.AudioChannel01));
            // The last segment keeps its own prefix, so this stays a separate key from the earlier
            // tns1:Device/Trigger/DigitalInput entry.
            AddTopicToEventTranslation(new TopicMapItem("Samsung", "tns1:Device/tns1:Trigger/tnssamsung:DigitalInput", EventMode.ONOFF, false, EventType.DigitalInput, SourceType.IO01));
            // This normalises to the same key as the earlier tns1:Device/Trigger/Relay entry, so
            // TryAdd returns false and this item is not stored.
            AddTopicToEventTranslation(new TopicMapItem("Samsung", "tns1:Device/tns1:Trigger/tns1:Relay", EventMode.ONOFF, false, EventType.RelayOutput, SourceType.IO02));
            AddTopicToEventTranslation(new TopicMapItem("Hitron", "tns1:VideoAnalytics/tnsht:MotionDetection", "region", null, "motion", null, null, EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Hitron", "tns1:RuleEngine/tnsht:FieldDetector", "VideoSourceConfigurationToken", null, null, null, null, EventMode.PULSE, true, EventType.Intrusion, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Hitron", "tns1:RuleEngine/tnsht:LineDetector", "VideoSourceConfigurationToken", null, null, null, null, EventMode.PULSE, true, EventType.LineCrossing, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Dynacolor", "tns1:Device/Trigger/DigitalInputs", EventMode.ONOFF, false, EventType.DigitalInput, SourceType.IO01));
            AddTopicToEventTranslation(new TopicMapItem("Dynacolor", "tns1:VideoSource/TamperingDetection", EventMode.ONOFF, false, EventType.GlobalSceneChanged, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Dahua", "tns1:UserAlarm", EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("ITX", "tns1:VideoAnalytics/tnsitx:MotionDetection", EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("ITX", "tns1:UserAlarm/tnsitx:AlarmIN", EventMode.ONOFF, false, EventType.DigitalInput, SourceType.IO01));
            AddTopicToEventTranslation(new TopicMapItem("ACTI", "tns1:VideoAnalytics/tnsacti:MotionDetection", EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("ACTI", "tns1:Device/tnsacti:IO/VirtualPort", EventMode.ONOFF, false, EventType.DigitalInput, SourceType.IO01));
            AddTopicToEventTranslation(new TopicMapItem("ACTI", "tns1:VideoAnalytics/tnsavg:MotionDetection", EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("ACTI", "tns1:Device/IO/VirtualPort", EventMode.ONOFF, false, EventType.DigitalInput, SourceType.IO01));
            AddTopicToEventTranslation(new TopicMapItem("ACTI", "tns1:VideoAnalytics/MotionDetection", EventMode.ONOFF, false, EventType.VMD, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Hickvision", "tns1:RuleEngine/TamperDetector", EventMode.ONOFF, false, EventType.GlobalSceneChanged, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Hickvision", "tns1:RuleEngine/LineDetector", EventMode.ONOFF, false, EventType.LineCrossing, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Bosch", "tns1:VideoSource/SignalTooBlurry", EventMode.ONOFF, false, EventType.ImageTooBlurry, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Bosch", "tns1:VideoSource/SignalTooDark", EventMode.ONOFF, false, EventType.ImageTooDark, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Bosch", "tns1:VideoSource/SignalTooBright", EventMode.ONOFF, false, EventType.ImageTooBright, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Infinova", "tns1:RuleEngine/TamperDetector/Tamper", EventMode.ONOFF, false, EventType.GlobalSceneChanged, SourceType.VideoChannel01));
            AddTopicToEventTranslation(new TopicMapItem("Videotec", "tns1:Device/Trigger/RelayOutput", EventMode.ONOFF, false, EventType.RelayOutput, SourceType.IO02));
            AddTopicToEventTranslation(new TopicMapItem("VALNEBEX", "tns1:RNVRCluster/NVR/BackupFailure", EventMode.ONOFF, false, EventType.BackupFailure, SourceType.NVR01));
            AddTopicToEventTranslation(new TopicMapItem("VALNEBEX", "tns1:RNVRCluster/tnsvicon:NVRStatus", EventMode.PULSE, false, EventType.DeviceStatus, SourceType.NVR01));
            AddTopicToEventTranslation(new TopicMapItem("VALNEBEX", "tns1:RNVRCluster/ClusterMaintenance", EventMode.PULSE, true, EventType.ClusterMaintenance, SourceType.NVR01));
        }

        /// <summary>
        /// Keys on the item's own eventType and sourceType. The TryAdd result is discarded, so when
        /// a key is already present the first item stays and this one is silently dropped.
        /// </summary>
        private void AddEventToTopicTranslation(TopicSchemaMapItem topicMapItem)
        {
            EventToTopicTranslator.TryAdd(new ComplexKey<EventType, SourceType>(topicMapItem.eventType, topicMapItem.sourceType), topicMapItem);
        }

        /// <summary>
        /// Exact lookup with no fallback to another source type. For example, VMD with
        /// VideoChannel05 returns null because VMD is registered only with VideoChannel01, so
        /// callers must handle null.
        /// </summary>
        public TopicSchemaMapItem GetTopicSchemaMapItem(EventType eventType, SourceType sourceType)
        {
            TopicSchemaMapItem value;
            if (!EventToTopicTranslator.TryGetValue(new ComplexKey<EventType, SourceType>(eventType, sourceType), out value))
                return null;
            else
                return value;
        }


        /// <summary>
        /// Returns false when the normalised path is already present; the existing item then stays
        /// in place and the argument is dropped.
        /// </summary>
        private bool AddTopicToEventTranslation(TopicMapItem topicMapItem)
        {
            // Normalising here lets callers pass topics with or without repeated prefixes and
            // still land on the same key.
            string topicSimplePath = BuildSimpleTopicPath(topicMapItem.topic);
            return SimpleTopicToEventTranslator.TryAdd(topicSimplePath, topicMapItem);
        }

        /// <summary>
        /// Unlike the add helper, this hands back whatever item the table holds for the normalised
        /// path, so the caller works with the stored entry rather than the one it built.
        /// </summary>
        private TopicMapItem GetOrAddTopicToEventTranslation(TopicMapItem topicMapItem, ref bool isNew)
        {
            string topicSimplePath = BuildSimpleTopicPath(topicMapItem.topic);
            // A lambda cannot capture a ref parameter, so the factory sets this local, which is
            // then copied into isNew.
            bool _isNew = false;
            TopicMapItem topicResult = SimpleTopicToEventTranslator.GetOrAdd(
                topicSimplePath,
                t =>
                {
                    // Runs only when the key was absent at the time of the call, which is how the
                    // first sighting of a topic is detected.
                    _isNew = true;
                    return topicMapItem;
                });
            isNew = _isNew;
            return topicResult;
        }

        /// <summary>
        /// Gives every path segment a namespace prefix by carrying the last prefix seen forward to
        /// segments that lack one. For example, tns1:VideoSource/MotionAlarm becomes
        /// tns1:VideoSource/tns1:MotionAlarm, and a:X/b:Y/Z becomes a:X/b:Y/b:Z because Z inherits
        /// the most recent prefix, b.
        /// </summary>
        private string BuildSimpleTopicPath(string topicPath)
        {
            char[] splitter = { '/' };
            char[] nameSpaceSplitter = { ':' };
            StringBuilder sb = new StringBuilder();
            string nameSpace = null;
            // A null topicPath throws here. An empty string yields one empty segment with no
            // prefix seen yet, so the result is a single colon.
            string[] paths = topicPath.Split(splitter);
            foreach (string path in paths)
            {
                // A separator goes before every segment after the first. An empty segment from a
                // trailing or doubled slash still gets the carried prefix, so tns1:A/ becomes
                // tns1:A/tns1:.
                if (sb.Length > 0)
                {
                    sb.Append("/");
                }
                string[] names = path.Split(nameSpaceSplitter);
                // Any colon counts. With more than one colon, the text before the first is taken
                // as the prefix and the segment is copied unchanged.
                if (names.Count() > 1)
                {
                    nameSpace = names[0];
                }
                else
                {
                    // Until a prefixed segment has been seen, nameSpace is null and formats as an
                    // empty string, so Device/X becomes :Device/:X.
                    sb.AppendFormat("{0}:", nameSpace);//"tns1:"
                }
                sb.Append(path);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Looks a topic up by its normalised path. On a hit, the answer comes from the cached item
        /// alone. On a miss, the topic is resolved once, cached whether or not a resolver matched,
        /// and the file is rewritten, so later calls for the same topic take the hit branch and
        /// never reach the resolvers or the warning again.
        /// </summary>
        public bool TryFindEventType(string topic, out TopicMapItem topicMapItem)
        {
            ILogger log = TenantLocator.ResolveLog("Common.Events.Topics");
            // The raw topic is normalised so it matches keys stored from the defaults, the file or
            // earlier misses.
            string topicSimplePath = BuildSimpleTopicPath(topic);
            if (!SimpleTopicToEventTranslator.TryGetValue(topicSimplePath, out topicMapItem))
            {
                // The new item has an empty model label and the raw topic, not the normalised one;
                // AddTopicToEventTranslation normalises it again when storing it.
                topicMapItem = new TopicMapItem("", topic);
                EventResolver[] sandboxResolver = GetEventResolvers();
                bool resolved = false;
                // Resolvers run in array order, and the first TryMap that returns true ends the
                // loop, so earlier resolvers take priority.
                foreach (EventResolver eventResolver in sandboxResolver)
                {
                    resolved = eventResolver.TryMap(topic, topicMapItem);
                    if (resolved)
                        break;
                }

                if (!resolved)
                    log.Write(LogLevel.WARN, "EventTopicsMapper - GetEventType, Cannot find topic:{0}", topic);

                // Stored even when unresolved. If another thread stored the same key first, TryAdd
                // keeps that item while this call still returns its own item through the out
                // parameter.
                AddTopicToEventTranslation(topicMapItem);
                lock (locker)
                {
                    // The whole table is rewritten on each miss, not just the new item.
                    mapFile.WriteTopics(SimpleTopicToEventTranslator.Values.ToArray());
                }

                return resolved;
            }
            else
            {
                // The result on a hit depends only on the stored eventType, so an item cached as
                // Unknown keeps returning false for as long as it stays in the table.
                return topicMapItem.eventType != EventType.Unknown;
            }
        }

        /// <summary>
        /// Runs only from the constructor, after the defaults. An empty file is seeded with the
        /// default table. Otherwise its items are merged with TryAdd, so a file item whose
        /// normalised path matches a built-in topic is ignored, and only topics absent from the
        /// defaults, such as ones saved by earlier lookups or device reports, are added.
        /// </summary>
        private void LoadFileMapping()
        {
            List<TopicMapItem> items;
            lock (locker)
            {
                items = mapFile.ReadTopics();
                if (!items.Any())
                {
                    // After seeding, items is still the empty list, so the loop below adds nothing
                    // and the table stays as the defaults built it.
                    mapFile.WriteTopics(SimpleTopicToEventTranslator.Values.ToArray());
                }
            }

            // Merging happens outside the lock because only the file calls need it; the dictionary
            // itself is concurrent.
            foreach (TopicMapItem item in items)
            {
                AddTopicToEventTranslation(item);
            }
        }

        /// <summary>
        /// A fresh array is built on every call, so nothing is shared between calls. Order sets
        /// priority because both callers stop at the first resolver whose TryMap returns true, so a
        /// topic accepted by the motion resolver never reaches the ones listed after it.
        /// </summary>
        private EventResolver[] GetEventResolvers()
        {
            return new EventResolver[]
                  {
                      new EventResolver(new string[] { "motion" }, EventType.VMD, SourceType.VideoChannel01),
                      new EventResolver(new string[] { "relay" }, EventType.RelayOutput, SourceType.IO02),
                      new EventResolver(new string[] { "io/", "digitalinput" }, EventType.DigitalInput, SourceType.IO01),
                      new EventResolver(new string[] { "tampering" }, EventType.GlobalSceneChanged, SourceType.VideoChannel01),
                      new EventResolver(new string[] { "triggerlevel" }, EventType.AudioTrigger, SourceType.AudioChannel01)
                  };
        }

        /// <summary>
        /// Records the topics reported for one device model and returns the item held for each. A
        /// null topics argument returns null. Null or empty strings are skipped, so the result can
        /// be shorter than the input, and repeated topics give repeated entries. The file is
        /// written once at the end, and only if a topic was new or a resolver accepted one.
        /// </summary>
        public TopicMapItem[] WriteDeviceTopics(string modelName, IEnumerable<string> topics)
        {
            if (topics == null)
                return null;

            // Collects the stored items in input order for the return value.
            List<TopicMapItem> items = new List<TopicMapItem>();
            bool isUpdated = false;
            EventResolver[] sandboxResolver = GetEventResolvers();
            foreach (string topic in topics.Where(t => !string.IsNullOrEmpty(t)))
            {
                bool isNew = false;
                // The model name is kept only when the topic is new. For a topic already in the
                // table, including a built-in one, the stored item is returned instead of the one
                // built here.
                TopicMapItem item = GetOrAddTopicToEventTranslation(new TopicMapItem(modelName, topic), ref isNew);
                isUpdated |= isNew;
                // Resolvers run even for topics that were already present, and a true result from
                // any of them marks the batch for saving.
                foreach (EventResolver eventResolver in sandboxResolver)
                {
                    if (eventResolver.TryMap(topic, item))
                    {
                        isUpdated = true;
                        break;
                    }
                }
                items.Add(item);
            }

            // One write covers the whole batch; when no topic was new and no resolver returned
            // true, the file is left alone.
            if (isUpdated)
            {
                lock (locker)
                {
                    mapFile.WriteTopics(SimpleTopicToEventTranslator.Values.ToArray());
                }
            }

            return items.ToArray();
        }
    }
}
