/*
 * Typed proxy for the ONVIF search service. Every method forwards to the ClientBase channel for
 * AsyncSearchPortContract and returns the channel's task unawaited. Recording summary and
 * information calls answer directly, while searches run in steps. A Find call with a request
 * object starts a recording, event, PTZ position or metadata search, and the matching
 * Get...SearchResults call fetches results. GetSearchState and EndSearch act on a search token.
 * The client keeps no search state, so callers carry the token between calls.
 */
namespace JALNOBEX.Onvif.Contract.Search
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Threading.Tasks;
    using JALNOBEX.Onvif.Contract.Types;
    
    
    public class SearchPortClient : System.ServiceModel.ClientBase<AsyncSearchPortContract>, AsyncSearchPortContract {

        /// <summary>
        /// Builds from the contract's default endpoint in configuration. The other constructors
        /// take a configuration name, an address, or a binding.
        /// </summary>
        public SearchPortClient() {
        }

        public SearchPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public SearchPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public SearchPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public SearchPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Returns the search service's own Capabilities type, not the recording service's type of
        /// the same name.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Search.Capabilities> GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RecordingSummary> GetRecordingSummary() {
            return base.Channel.GetRecordingSummary();
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RecordingInformation> GetRecordingInformation(string RecordingToken) {
            return base.Channel.GetRecordingInformation(RecordingToken);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetMediaAttributesResponse> GetMediaAttributes(JALNOBEX.Onvif.Contract.Types.GetMediaAttributesRequest request) {
            return base.Channel.GetMediaAttributes(request);
        }

        /// <summary>
        /// Like the other Find methods, this takes a full request object built by the caller and
        /// sends it unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.FindRecordingsResponse> FindRecordings(JALNOBEX.Onvif.Contract.Types.FindRecordingsRequest request) {
            return base.Channel.FindRecordings(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRecordingSearchResultsResponse> GetRecordingSearchResults(JALNOBEX.Onvif.Contract.Types.GetRecordingSearchResultsRequest request) {
            return base.Channel.GetRecordingSearchResults(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.FindEventsResponse> FindEvents(JALNOBEX.Onvif.Contract.Types.FindEventsRequest request) {
            return base.Channel.FindEvents(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetEventSearchResultsResponse> GetEventSearchResults(JALNOBEX.Onvif.Contract.Types.GetEventSearchResultsRequest request) {
            return base.Channel.GetEventSearchResults(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.FindPTZPositionResponse> FindPTZPosition(JALNOBEX.Onvif.Contract.Types.FindPTZPositionRequest request) {
            return base.Channel.FindPTZPosition(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetPTZPositionSearchResultsResponse> GetPTZPositionSearchResults(JALNOBEX.Onvif.Contract.Types.GetPTZPositionSearchResultsRequest request) {
            return base.Channel.GetPTZPositionSearchResults(request);
        }

        /// <summary>
        /// Takes the token of a running search, and the service reports its state as a SearchState
        /// value.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SearchState> GetSearchState(string SearchToken) {
            return base.Channel.GetSearchState(SearchToken);
        }

        /// <summary>
        /// Returns the DateTime given by the service, and the client adds no conversion of time
        /// zone or kind.
        /// </summary>
        public System.Threading.Tasks.Task<System.DateTime> EndSearch(string SearchToken) {
            return base.Channel.EndSearch(SearchToken);
        }
        
        /// <summary>
        /// This is explicitly implemented, so FindMetadata and GetMetadataSearchResults below can
        /// be called only through an AsyncSearchPortContract reference.
        /// </summary>
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.FindMetadataResponse> AsyncSearchPortContract.FindMetadata(JALNOBEX.Onvif.Contract.Types.FindMetadataRequest request) {
            return base.Channel.FindMetadata(request);
        }
        
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetMetadataSearchResultsResponse> AsyncSearchPortContract.GetMetadataSearchResults(JALNOBEX.Onvif.Contract.Types.GetMetadataSearchResultsRequest request) {
            return base.Channel.GetMetadataSearchResults(request);
        }
    }
}
