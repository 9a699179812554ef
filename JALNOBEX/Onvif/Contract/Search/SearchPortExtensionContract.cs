/*
 * Declares a task-based service contract for the recorder's search extension. Each method is bound
 * to a fixed Action URI, and its Task completes with the reply. The calls fall into per-source
 * recording lookups, one playback-size query, and three two-step searches. In each search a Find
 * call returns only a string, and a matching Get…Results call takes the shared
 * GetSearchResultsRequest type. The interface keeps no state of its own, so any order between
 * calls is left to the implementation behind it.
 */
namespace JALNOBEX.Onvif.Contract.Search
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using JALNOBEX.WCF.Common.Dispatch;

    /// <summary>
    /// Service contract of the recorder's search extension: recording summaries and infos per
    /// source, playback size, and the find/get-results searches for recordings, thumbnails and
    /// episodes. The Action URIs are the names on the wire.
    /// </summary>
    [ServiceContract(ConfigurationName = "ISearchServiceExtension", Namespace = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl")]
    [DispatchBySoapBody]
    public interface SearchPortExtensionContract
    {
        /// <summary>
        /// Source identifiers come back as Guid values, while every per-source operation below
        /// takes a string sourceToken. Nothing in this contract converts between the two forms.
        /// </summary>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetRecordingsSourceIds", ReplyAction = "")]
        System.Threading.Tasks.Task<System.Guid[]> GetRecordingsSourceIds();

        /// <summary>
        /// Returns an array of summaries covering all sources at once. GetSourceRecordingSummaries
        /// below returns a single summary for one token instead.
        /// </summary>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetAllRecordingSummaries", ReplyAction = "")]
        System.Threading.Tasks.Task<JALNOBEX.NVR.Types.SourceRecordingsSummary[]> GetAllRecordingSummaries();

        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetSourceRecordingSummaries", ReplyAction = "")]
        System.Threading.Tasks.Task<JALNOBEX.NVR.Types.SourceRecordingsSummary> GetSourceRecordingSummaries(string sourceToken);

        /// <summary>
        /// The InRange variants narrow by MediaType as well as by time. Start and end are plain
        /// DateTime values here, so both must always be supplied.
        /// </summary>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetSourceRecordingSummariesInRange", ReplyAction = "")]
        System.Threading.Tasks.Task<JALNOBEX.NVR.Types.SourceRecordingsSummary> GetSourceRecordingSummariesInRange(JALNOBEX.Common.Types.MediaType type, string sourceToken, System.DateTime start, System.DateTime end);

        /// <summary>
        /// Takes the same MediaType, token and range inputs as the summary call above, but yields
        /// per-track TrackRecordingInfo entries instead of one summary.
        /// </summary>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetSourceRecordingInfosInRange", ReplyAction = "")]
        System.Threading.Tasks.Task<JALNOBEX.Common.Types.TrackRecordingInfo[]> GetSourceRecordingInfosInRange(JALNOBEX.Common.Types.MediaType type, string sourceToken, System.DateTime start, System.DateTime end);

        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetAllRecordingsAsync", ReplyAction = "")]
        System.Threading.Tasks.Task<JALNOBEX.Common.Types.TrackRecordingInfo[]> GetAllRecordingsAsync();

        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetSourceRecordingAsync", ReplyAction = "")]
        System.Threading.Tasks.Task<JALNOBEX.Common.Types.TrackRecordingInfo[]> GetSourceRecordingAsync(string sourceToken);

        /// <summary>
        /// Only end is Nullable&lt;DateTime&gt;, so a caller may send no end time but must always
        /// send a start. The size comes back as a plain int.
        /// </summary>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetPlaybackMegabyteSizeAsync", ReplyAction = "")]
        System.Threading.Tasks.Task<int> GetPlaybackMegabyteSizeAsync(string sourceToken, System.DateTime start, System.Nullable<System.DateTime> end);

        /// <summary>
        /// Returns only a string. Results are fetched through GetRecordingSearchResultsAsync, whose
        /// request type is shared with the thumbnail and episode searches.
        /// </summary>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/FindRecordingAsync", ReplyAction = "")]
        System.Threading.Tasks.Task<string> FindRecordingAsync(JALNOBEX.Common.Types.Search.RecordingSearchRequest request);

        /// <summary>
        /// Uses the same GetSearchResultsRequest type as the thumbnail and episode result calls.
        /// Only the reply type tells the three apart.
        /// </summary>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetRecordingSearchResultsAsync", ReplyAction = "")]
        System.Threading.Tasks.Task<JALNOBEX.Common.Types.Search.RecordingSearchResult> GetRecordingSearchResultsAsync(JALNOBEX.Common.Types.GetSearchResultsRequest request);

        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/FindThumbnailsAsync", ReplyAction = "")]
        System.Threading.Tasks.Task<string> FindThumbnailsAsync(JALNOBEX.Common.Types.Search.ThumbnailSearchRequest request);

        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetThumbnailSearchResultsAsync", ReplyAction = "")]
        System.Threading.Tasks.Task<JALNOBEX.Common.Types.Search.ThumbnailSearchResult> GetThumbnailSearchResultsAsync(JALNOBEX.Common.Types.GetSearchResultsRequest request);

        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/FindEpisodeAsync", ReplyAction = "")]
        System.Threading.Tasks.Task<string> FindEpisodeAsync(JALNOBEX.Common.Types.Search.EpisodeSearchRequest request);

        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/SearchEx/wsdl/GetEpisodeSearchResultsAsync", ReplyAction = "")]
        System.Threading.Tasks.Task<JALNOBEX.Common.Types.Search.EpisodeSearchResult> GetEpisodeSearchResultsAsync(JALNOBEX.Common.Types.GetSearchResultsRequest request);
    }
}
