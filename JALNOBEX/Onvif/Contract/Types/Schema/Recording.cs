namespace JALNOBEX.Onvif.Contract.Types
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Source, content and retention of a recording (tt:RecordingConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RecordingConfiguration
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Track type and description (tt:TrackConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class TrackConfiguration
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// A recording job: recording, mode, priority and sources (tt:RecordingJobConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RecordingJobConfiguration
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// State of a recording job (tt:RecordingJobStateInformation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RecordingJobStateInformation
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Job and track limits of a recording (trc:RecordingOptions).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Recording)]
    public class RecordingOptions
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// A recording and its configuration, as returned by GetRecordings (trc:GetRecordingsResponseItem).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class GetRecordingsResponseItem
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// A recording job and its configuration, as returned by GetRecordingJobs (tt:GetRecordingJobsResponseItem).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class GetRecordingJobsResponseItem
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Progress of the files of an export (tt:ArrayOfFileProgress).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ArrayOfFileProgress
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Storage destination of an export (tt:StorageReferencePath).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class StorageReferencePath
    {
        [XmlElement(Order = 0)]
        public string StorageToken { get; set; }

        [XmlElement(Order = 1)]
        public string RelativePath { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Which sources and recordings a search covers (tt:SearchScope).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SearchScope
    {
        [XmlElement("IncludedSources", Order = 0)]
        public SourceReference[] IncludedSources { get; set; }

        [XmlElement("IncludedRecordings", Order = 1)]
        public string[] IncludedRecordings { get; set; }

        /// <summary>XPath filter on the recording information.</summary>
        [XmlElement(Order = 2)]
        public string RecordingInformationFilter { get; set; }

        [XmlElement(Order = 3)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// Token and type of a data source (tt:SourceReference).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class SourceReference
    {
        [XmlElement(Order = 0)]
        public string Token { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }

        [XmlAttribute(DataType = "anyURI")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Number of recordings and the time span they cover (tt:RecordingSummary).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RecordingSummary
    {
        [XmlElement(Order = 0)]
        public System.DateTime DataFrom { get; set; }

        [XmlElement(Order = 1)]
        public System.DateTime DataUntil { get; set; }

        [XmlElement(Order = 2)]
        public int NumberRecordings { get; set; }
    }

    /// <summary>
    /// Information about one recording (tt:RecordingInformation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class RecordingInformation
    {
        [XmlElement(Order = 0)]
        public string RecordingToken { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// States of a search session (tt:SearchState).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum SearchState
    {
        Queued,
        Searching,
        Completed,
        Unknown,
    }

    /// <summary>
    /// Filter of an event search (tt:EventFilter).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class EventFilter
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Filter of a metadata search (tt:MetadataFilter).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class MetadataFilter
    {
        [XmlElement(Order = 0)]
        public string MetadataStreamFilter { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Filter of a PTZ position search (tt:PTZPositionFilter).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class PTZPositionFilter
    {
        [XmlElement(Order = 0)]
        public PTZVector MinPosition { get; set; }

        [XmlElement(Order = 1)]
        public PTZVector MaxPosition { get; set; }

        [XmlElement(Order = 2)]
        public bool EnterOrExit { get; set; }

        [XmlAnyElement(Order = 3)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Results of a recording search (tt:FindRecordingResultList).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class FindRecordingResultList
    {
        [XmlElement(Order = 0)]
        public SearchState SearchState { get; set; }

        [XmlElement("RecordingInformation", Order = 1)]
        public RecordingInformation[] RecordingInformation { get; set; }
    }

    /// <summary>
    /// Results of an event search (tt:FindEventResultList).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class FindEventResultList
    {
        [XmlElement(Order = 0)]
        public SearchState SearchState { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Results of a metadata search (tt:FindMetadataResultList).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class FindMetadataResultList
    {
        [XmlElement(Order = 0)]
        public SearchState SearchState { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Results of a PTZ position search (tt:FindPTZPositionResultList).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class FindPTZPositionResultList
    {
        [XmlElement(Order = 0)]
        public SearchState SearchState { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Media attributes of a recording at a point in time (tt:MediaAttributes).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class MediaAttributes
    {
        [XmlElement(Order = 0)]
        public string RecordingToken { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Session timeout of the replay service (tt:ReplayConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ReplayConfiguration
    {
        [XmlElement(DataType = "duration", Order = 0)]
        public string SessionTimeout { get; set; }

        [XmlAnyElement(Order = 1)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// A receiver of the device (tt:Receiver).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class Receiver
    {
        [XmlElement(Order = 0)]
        public string Token { get; set; }

        [XmlElement(Order = 1)]
        public ReceiverConfiguration Configuration { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Mode, media URI and stream setup of a receiver (tt:ReceiverConfiguration).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ReceiverConfiguration
    {
        [XmlElement(Order = 0)]
        public ReceiverMode Mode { get; set; }

        [XmlElement(DataType = "anyURI", Order = 1)]
        public string MediaUri { get; set; }

        [XmlElement(Order = 2)]
        public StreamSetup StreamSetup { get; set; }

        [XmlAnyElement(Order = 3)]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// Connection modes of a receiver (tt:ReceiverMode).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public enum ReceiverMode
    {
        AutoConnect,
        AlwaysConnect,
        NeverConnect,
        Unknown,
    }

    /// <summary>
    /// Connection state of a receiver (tt:ReceiverStateInformation).
    /// </summary>
    [XmlType(Namespace = OnvifNamespaces.Schema)]
    public class ReceiverStateInformation
    {
        [XmlElement(Order = 0)]
        public string State { get; set; }

        [XmlElement(Order = 1)]
        public bool AutoCreated { get; set; }

        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any { get; set; }
    }
}
