/*
 * Typed proxy for the vendor search extension. Each method forwards to the ClientBase channel for
 * SearchPortExtensionContract and returns the channel's task unawaited. Summary and recording info
 * queries filter by source token, and the range variants also filter by media type and a start and
 * end time. Recording, thumbnail and episode searches come in pairs. A Find...Async call taking a
 * kind-specific request returns a string, and a Get...SearchResultsAsync call taking the shared
 * GetSearchResultsRequest type returns that kind's result.
 */
namespace JALNOBEX.Onvif.Contract.Search
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Threading.Tasks;
    using JALNOBEX.Common.Types;
    using JALNOBEX.Common.Types.Search;
    using JALNOBEX.NVR.Types;
    
    
    public class SearchPortExtentionClient : System.ServiceModel.ClientBase<SearchPortExtensionContract>, SearchPortExtensionContract {

        /// <summary>
        /// Uses the default endpoint for the contract from configuration. The overloads choose a
        /// named configuration, an address, or a binding.
        /// </summary>
        public SearchPortExtentionClient() {
        }

        public SearchPortExtentionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public SearchPortExtentionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public SearchPortExtentionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public SearchPortExtentionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Returns a Guid for each source, whereas the summary calls below identify a source by
        /// string token instead.
        /// </summary>
        public System.Threading.Tasks.Task<System.Guid[]> GetRecordingsSourceIds() {
            return base.Channel.GetRecordingsSourceIds();
        }

        public System.Threading.Tasks.Task<JALNOBEX.NVR.Types.SourceRecordingsSummary[]> GetAllRecordingSummaries() {
            return base.Channel.GetAllRecordingSummaries();
        }

        public System.Threading.Tasks.Task<JALNOBEX.NVR.Types.SourceRecordingsSummary> GetSourceRecordingSummaries(string sourceToken) {
            return base.Channel.GetSourceRecordingSummaries(sourceToken);
        }

        /// <summary>
        /// Start and end are forwarded as given, with no check here that start comes before end or
        /// on their DateTime kind.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.NVR.Types.SourceRecordingsSummary> GetSourceRecordingSummariesInRange(JALNOBEX.Common.Types.MediaType type, string sourceToken, System.DateTime start, System.DateTime end) {
            return base.Channel.GetSourceRecordingSummariesInRange(type, sourceToken, start, end);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Common.Types.TrackRecordingInfo[]> GetSourceRecordingInfosInRange(JALNOBEX.Common.Types.MediaType type, string sourceToken, System.DateTime start, System.DateTime end) {
            return base.Channel.GetSourceRecordingInfosInRange(type, sourceToken, start, end);
        }

        /// <summary>
        /// Returns every track recording with no source filter. GetSourceRecordingAsync below
        /// narrows this to one source token.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Common.Types.TrackRecordingInfo[]> GetAllRecordingsAsync() {
            return base.Channel.GetAllRecordingsAsync();
        }

        public System.Threading.Tasks.Task<JALNOBEX.Common.Types.TrackRecordingInfo[]> GetSourceRecordingAsync(string sourceToken) {
            return base.Channel.GetSourceRecordingAsync(sourceToken);
        }

        /// <summary>
        /// A null end is forwarded as null rather than replaced here. The result comes back as an
        /// int.
        /// </summary>
        public System.Threading.Tasks.Task<int> GetPlaybackMegabyteSizeAsync(string sourceToken, System.DateTime start, System.Nullable<System.DateTime> end) {
            return base.Channel.GetPlaybackMegabyteSizeAsync(sourceToken, start, end);
        }

        /// <summary>
        /// All three Find...Async calls share one shape: a kind-specific request goes in and a
        /// string comes out.
        /// </summary>
        public System.Threading.Tasks.Task<string> FindRecordingAsync(JALNOBEX.Common.Types.Search.RecordingSearchRequest request) {
            return base.Channel.FindRecordingAsync(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Common.Types.Search.RecordingSearchResult> GetRecordingSearchResultsAsync(JALNOBEX.Common.Types.GetSearchResultsRequest request) {
            return base.Channel.GetRecordingSearchResultsAsync(request);
        }

        public System.Threading.Tasks.Task<string> FindThumbnailsAsync(JALNOBEX.Common.Types.Search.ThumbnailSearchRequest request) {
            return base.Channel.FindThumbnailsAsync(request);
        }

        /// <summary>
        /// Uses the same GetSearchResultsRequest type as the recording and episode result calls, so
        /// one request shape serves all three result kinds.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Common.Types.Search.ThumbnailSearchResult> GetThumbnailSearchResultsAsync(JALNOBEX.Common.Types.GetSearchResultsRequest request) {
            return base.Channel.GetThumbnailSearchResultsAsync(request);
        }

        public System.Threading.Tasks.Task<string> FindEpisodeAsync(JALNOBEX.Common.Types.Search.EpisodeSearchRequest request) {
            return base.Channel.FindEpisodeAsync(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Common.Types.Search.EpisodeSearchResult> GetEpisodeSearchResultsAsync(JALNOBEX.Common.Types.GetSearchResultsRequest request) {
            return base.Channel.GetEpisodeSearchResultsAsync(request);
        }
    }
}
