/*
 * Message contracts for the search service, all wrapped in elements of the search WSDL namespace.
 * Each Find request (recordings, events, PTZ positions, metadata) sends a scope, a filter and
 * limits, and its reply holds only a SearchToken. That token goes into the matching
 * Get...SearchResults request, together with MinResults, MaxResults and WaitTime, to fetch a
 * result list. GetMediaAttributes stands apart: it takes recording tokens and a time and returns
 * media attributes directly. Optional integers and the optional EndPoint are paired with a bool
 * Specified flag that must be true for the XmlSerializer to write the value.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the search service GetMediaAttributes operation (tse:GetMediaAttributes).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMediaAttributes", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetMediaAttributesRequest
    {
        /// <summary>
        /// XmlElement on the array flattens it, so each token becomes its own RecordingTokens
        /// element directly in the body, with no container element; a null or empty array writes no
        /// token elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RecordingTokens")]
        public string[] RecordingTokens;

        /// <summary>
        /// DateTime is a value type with no Specified flag, so Time is always sent; a field never
        /// set goes out as DateTime.MinValue rather than being left out.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public System.DateTime Time;

        public GetMediaAttributesRequest()
        {
        }

        /// <summary>
        /// The parameters share the field names, so the this. prefix is what assigns the fields;
        /// the array reference is stored as given.
        /// </summary>
        public GetMediaAttributesRequest(string[] RecordingTokens, System.DateTime Time)
        {
            this.RecordingTokens = RecordingTokens;
            this.Time = Time;
        }
    }

    /// <summary>
    /// Reply of the search service GetMediaAttributes operation (tse:GetMediaAttributesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMediaAttributesResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetMediaAttributesResponse
    {
        /// <summary>
        /// This array is flattened like the request tokens, so each entry arrives as a separate
        /// MediaAttributes element with no container element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("MediaAttributes")]
        public MediaAttributes[] MediaAttributes;

        public GetMediaAttributesResponse()
        {
        }

        public GetMediaAttributesResponse(MediaAttributes[] MediaAttributes)
        {
            this.MediaAttributes = MediaAttributes;
        }
    }

    /// <summary>
    /// Request of the search service FindRecordings operation (tse:FindRecordings).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindRecordings", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindRecordingsRequest
    {
        /// <summary>
        /// Scope is written first; it is a reference type, so a null Scope writes no element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public SearchScope Scope;

        /// <summary>
        /// With the XmlSerializer, MaxMatches is written only when MaxMatchesSpecified is true, so
        /// the default 0 is not sent unless the flag is set; on a read, the flag records whether
        /// the element was present.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public int MaxMatches;

        /// <summary>
        /// XmlIgnore keeps the flag itself off the wire even though it is a body member. The
        /// parameterless constructor leaves it false, so a caller who only sets MaxMatches = 10
        /// sends no MaxMatches element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxMatchesSpecified;

        /// <summary>
        /// Held as a string typed xs:duration, so the caller supplies the lexical form, for example
        /// PT10S for ten seconds; no TimeSpan conversion happens here, and a null value writes no
        /// element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string KeepAliveTime;

        public FindRecordingsRequest()
        {
        }

        /// <summary>
        /// The value and its flag are separate arguments: passing (scope, 5, false, "PT10S") keeps
        /// the 5 in the object but drops it from the message.
        /// </summary>
        public FindRecordingsRequest(SearchScope Scope, int MaxMatches, bool MaxMatchesSpecified, string KeepAliveTime)
        {
            this.Scope = Scope;
            this.MaxMatches = MaxMatches;
            this.MaxMatchesSpecified = MaxMatchesSpecified;
            this.KeepAliveTime = KeepAliveTime;
        }
    }

    /// <summary>
    /// Reply of the search service FindRecordings operation (tse:FindRecordingsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindRecordingsResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindRecordingsResponse
    {
        /// <summary>
        /// Handle returned by the device for this search; copy it into
        /// GetRecordingSearchResultsRequest.SearchToken to fetch the matching recordings.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;

        public FindRecordingsResponse()
        {
        }

        public FindRecordingsResponse(string SearchToken)
        {
            this.SearchToken = SearchToken;
        }
    }

    /// <summary>
    /// Request of the search service GetRecordingSearchResults operation (tse:GetRecordingSearchResults).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingSearchResults", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetRecordingSearchResultsRequest
    {
        /// <summary>
        /// Must carry the SearchToken from a FindRecordingsResponse; nothing else in this request
        /// ties it to the earlier search.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;

        /// <summary>
        /// MinResults and MaxResults each use the Specified flag after them, so leaving a flag
        /// false leaves that bound out of the message.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public int MinResults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinResultsSpecified;

        /// <summary>
        /// Example: MinResults = 1 with MinResultsSpecified = true, and MaxResults = 20 with
        /// MaxResultsSpecified = false, sends only the MinResults element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        public int MaxResults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=4)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxResultsSpecified;

        /// <summary>
        /// A duration string in the same form as KeepAliveTime, for example PT5S; it is the last
        /// element of the body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string WaitTime;

        public GetRecordingSearchResultsRequest()
        {
        }

        /// <summary>
        /// Each bool argument follows the int it governs, so the order is value, flag, value, flag.
        /// </summary>
        public GetRecordingSearchResultsRequest(string SearchToken, int MinResults, bool MinResultsSpecified, int MaxResults, bool MaxResultsSpecified, string WaitTime)
        {
            this.SearchToken = SearchToken;
            this.MinResults = MinResults;
            this.MinResultsSpecified = MinResultsSpecified;
            this.MaxResults = MaxResults;
            this.MaxResultsSpecified = MaxResultsSpecified;
            this.WaitTime = WaitTime;
        }
    }

    /// <summary>
    /// Reply of the search service GetRecordingSearchResults operation (tse:GetRecordingSearchResultsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingSearchResultsResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetRecordingSearchResultsResponse
    {
        /// <summary>
        /// A single result-list object rather than an array; when the reply has no ResultList
        /// element, this stays null.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public FindRecordingResultList ResultList;

        public GetRecordingSearchResultsResponse()
        {
        }

        public GetRecordingSearchResultsResponse(FindRecordingResultList ResultList)
        {
            this.ResultList = ResultList;
        }
    }

    /// <summary>
    /// Request of the search service FindEvents operation (tse:FindEvents).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindEvents", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindEventsRequest
    {
        /// <summary>
        /// StartPoint has no Specified flag and is always sent; only the end of the time window is
        /// optional.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public System.DateTime StartPoint;

        /// <summary>
        /// EndPoint is written only when EndPointSpecified is true, so an open-ended search keeps
        /// the flag false and may leave this field at its default.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public System.DateTime EndPoint;

        /// <summary>
        /// Setting EndPoint without also setting this flag to true drops the end bound from the
        /// message.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndPointSpecified;

        /// <summary>
        /// Same SearchScope type as in the other Find requests; a null reference writes no Scope
        /// element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        public SearchScope Scope;

        /// <summary>
        /// The event filter takes Order 4; FindPTZPositionRequest and FindMetadataRequest put their
        /// own filter types in the same slot.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=4)]
        public EventFilter SearchFilter;

        /// <summary>
        /// A plain bool with no Specified flag, so false is written explicitly rather than omitted.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=5)]
        public bool IncludeStartState;

        /// <summary>
        /// The Order values give this element sequence on the wire: StartPoint, EndPoint, Scope,
        /// SearchFilter, IncludeStartState, MaxMatches, KeepAliveTime; the ignored flags take Order
        /// slots but write nothing.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=6)]
        public int MaxMatches;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=7)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxMatchesSpecified;

        /// <summary>
        /// Duration string in xs:duration form, for example PT1M; it is the last element of the
        /// body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string KeepAliveTime;

        public FindEventsRequest()
        {
        }

        /// <summary>
        /// The nine parameters follow body order, and each Specified argument decides whether the
        /// value just before it is sent.
        /// </summary>
        public FindEventsRequest(System.DateTime StartPoint, System.DateTime EndPoint, bool EndPointSpecified, SearchScope Scope, EventFilter SearchFilter, bool IncludeStartState, int MaxMatches, bool MaxMatchesSpecified, string KeepAliveTime)
        {
            this.StartPoint = StartPoint;
            this.EndPoint = EndPoint;
            this.EndPointSpecified = EndPointSpecified;
            this.Scope = Scope;
            this.SearchFilter = SearchFilter;
            this.IncludeStartState = IncludeStartState;
            this.MaxMatches = MaxMatches;
            this.MaxMatchesSpecified = MaxMatchesSpecified;
            this.KeepAliveTime = KeepAliveTime;
        }
    }

    /// <summary>
    /// Reply of the search service FindEvents operation (tse:FindEventsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindEventsResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindEventsResponse
    {
        /// <summary>
        /// Handle for this event search; it is the value to pass in
        /// GetEventSearchResultsRequest.SearchToken.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;

        public FindEventsResponse()
        {
        }

        public FindEventsResponse(string SearchToken)
        {
            this.SearchToken = SearchToken;
        }
    }

    /// <summary>
    /// Request of the search service GetEventSearchResults operation (tse:GetEventSearchResults).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEventSearchResults", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetEventSearchResultsRequest
    {
        /// <summary>
        /// Carries the SearchToken returned in FindEventsResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;

        /// <summary>
        /// Written only when MinResultsSpecified is true; with the flag false, the default 0 is not
        /// sent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public int MinResults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinResultsSpecified;

        /// <summary>
        /// Written only when MaxResultsSpecified is true, so MaxResults = 50 with the flag false
        /// sends no MaxResults element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        public int MaxResults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=4)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxResultsSpecified;

        /// <summary>
        /// Duration string such as PT5S; a null value writes no WaitTime element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string WaitTime;

        public GetEventSearchResultsRequest()
        {
        }

        public GetEventSearchResultsRequest(string SearchToken, int MinResults, bool MinResultsSpecified, int MaxResults, bool MaxResultsSpecified, string WaitTime)
        {
            this.SearchToken = SearchToken;
            this.MinResults = MinResults;
            this.MinResultsSpecified = MinResultsSpecified;
            this.MaxResults = MaxResults;
            this.MaxResultsSpecified = MaxResultsSpecified;
            this.WaitTime = WaitTime;
        }
    }

    /// <summary>
    /// Reply of the search service GetEventSearchResults operation (tse:GetEventSearchResultsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEventSearchResultsResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetEventSearchResultsResponse
    {
        /// <summary>
        /// The returned events are held in one FindEventResultList object, which stays null when
        /// the reply carries no ResultList element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public FindEventResultList ResultList;

        public GetEventSearchResultsResponse()
        {
        }

        public GetEventSearchResultsResponse(FindEventResultList ResultList)
        {
            this.ResultList = ResultList;
        }
    }

    /// <summary>
    /// Request of the search service FindPTZPosition operation (tse:FindPTZPosition).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindPTZPosition", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindPTZPositionRequest
    {
        /// <summary>
        /// The layout matches FindEventsRequest without IncludeStartState, so MaxMatches sits at
        /// Order 5 and KeepAliveTime at Order 7.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public System.DateTime StartPoint;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public System.DateTime EndPoint;

        /// <summary>
        /// EndPoint is written only when this is true; the parameterless constructor leaves it
        /// false.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndPointSpecified;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        public SearchScope Scope;

        /// <summary>
        /// The PTZ position filter fills the filter slot at Order 4; a null filter writes no
        /// element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=4)]
        public PTZPositionFilter SearchFilter;

        /// <summary>
        /// Under the XmlSerializer, this is sent only together with MaxMatchesSpecified = true.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=5)]
        public int MaxMatches;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=6)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxMatchesSpecified;

        /// <summary>
        /// Duration string in xs:duration form, passed through unchanged.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string KeepAliveTime;

        public FindPTZPositionRequest()
        {
        }

        /// <summary>
        /// The arguments follow body order, and EndPointSpecified must be true for EndPoint to
        /// reach the message.
        /// </summary>
        public FindPTZPositionRequest(System.DateTime StartPoint, System.DateTime EndPoint, bool EndPointSpecified, SearchScope Scope, PTZPositionFilter SearchFilter, int MaxMatches, bool MaxMatchesSpecified, string KeepAliveTime)
        {
            this.StartPoint = StartPoint;
            this.EndPoint = EndPoint;
            this.EndPointSpecified = EndPointSpecified;
            this.Scope = Scope;
            this.SearchFilter = SearchFilter;
            this.MaxMatches = MaxMatches;
            this.MaxMatchesSpecified = MaxMatchesSpecified;
            this.KeepAliveTime = KeepAliveTime;
        }
    }

    /// <summary>
    /// Reply of the search service FindPTZPosition operation (tse:FindPTZPositionResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindPTZPositionResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindPTZPositionResponse
    {
        /// <summary>
        /// Handle for this position search, passed on in
        /// GetPTZPositionSearchResultsRequest.SearchToken.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;

        public FindPTZPositionResponse()
        {
        }

        public FindPTZPositionResponse(string SearchToken)
        {
            this.SearchToken = SearchToken;
        }
    }

    /// <summary>
    /// Request of the search service GetPTZPositionSearchResults operation (tse:GetPTZPositionSearchResults).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPTZPositionSearchResults", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetPTZPositionSearchResultsRequest
    {
        /// <summary>
        /// Carries the SearchToken returned in FindPTZPositionResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;

        /// <summary>
        /// MinResults is written only when MinResultsSpecified is true; the flag itself never
        /// appears on the wire.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public int MinResults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinResultsSpecified;

        /// <summary>
        /// Same rule for MaxResults, which depends on MaxResultsSpecified.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        public int MaxResults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=4)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxResultsSpecified;

        /// <summary>
        /// Duration string such as PT2S, written as the last body element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string WaitTime;

        public GetPTZPositionSearchResultsRequest()
        {
        }

        /// <summary>
        /// The arguments are in body order, and each flag directly follows the int it controls.
        /// </summary>
        public GetPTZPositionSearchResultsRequest(string SearchToken, int MinResults, bool MinResultsSpecified, int MaxResults, bool MaxResultsSpecified, string WaitTime)
        {
            this.SearchToken = SearchToken;
            this.MinResults = MinResults;
            this.MinResultsSpecified = MinResultsSpecified;
            this.MaxResults = MaxResults;
            this.MaxResultsSpecified = MaxResultsSpecified;
            this.WaitTime = WaitTime;
        }
    }

    /// <summary>
    /// Reply of the search service GetPTZPositionSearchResults operation (tse:GetPTZPositionSearchResultsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPTZPositionSearchResultsResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetPTZPositionSearchResultsResponse
    {
        /// <summary>
        /// One FindPTZPositionResultList object, which stays null if the reply has no ResultList
        /// element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public FindPTZPositionResultList ResultList;

        public GetPTZPositionSearchResultsResponse()
        {
        }

        public GetPTZPositionSearchResultsResponse(FindPTZPositionResultList ResultList)
        {
            this.ResultList = ResultList;
        }
    }

    /// <summary>
    /// Request of the search service FindMetadata operation (tse:FindMetadata).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindMetadata", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindMetadataRequest
    {
        /// <summary>
        /// StartPoint is always sent; together with the optional EndPoint it sets the time window
        /// of the metadata search.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public System.DateTime StartPoint;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public System.DateTime EndPoint;

        /// <summary>
        /// Until this is set to true, EndPoint is not written, whatever value it holds.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndPointSpecified;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        public SearchScope Scope;

        /// <summary>
        /// The field and its type share the name MetadataFilter; C# resolves each use by context,
        /// and the element is written as MetadataFilter at Order 4.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=4)]
        public MetadataFilter MetadataFilter;

        /// <summary>
        /// Sent only when MaxMatchesSpecified is true; the default 0 with the flag false writes
        /// nothing.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=5)]
        public int MaxMatches;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=6)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxMatchesSpecified;

        /// <summary>
        /// Duration string in xs:duration form, for example PT30S.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string KeepAliveTime;

        public FindMetadataRequest()
        {
        }

        /// <summary>
        /// Arguments in body order; the this. prefixes are required because each parameter hides
        /// the field of the same name.
        /// </summary>
        public FindMetadataRequest(System.DateTime StartPoint, System.DateTime EndPoint, bool EndPointSpecified, SearchScope Scope, MetadataFilter MetadataFilter, int MaxMatches, bool MaxMatchesSpecified, string KeepAliveTime)
        {
            this.StartPoint = StartPoint;
            this.EndPoint = EndPoint;
            this.EndPointSpecified = EndPointSpecified;
            this.Scope = Scope;
            this.MetadataFilter = MetadataFilter;
            this.MaxMatches = MaxMatches;
            this.MaxMatchesSpecified = MaxMatchesSpecified;
            this.KeepAliveTime = KeepAliveTime;
        }
    }

    /// <summary>
    /// Reply of the search service FindMetadata operation (tse:FindMetadataResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindMetadataResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class FindMetadataResponse
    {
        /// <summary>
        /// Handle for this metadata search, used as GetMetadataSearchResultsRequest.SearchToken.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;

        public FindMetadataResponse()
        {
        }

        public FindMetadataResponse(string SearchToken)
        {
            this.SearchToken = SearchToken;
        }
    }

    /// <summary>
    /// Request of the search service GetMetadataSearchResults operation (tse:GetMetadataSearchResults).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMetadataSearchResults", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetMetadataSearchResultsRequest
    {
        /// <summary>
        /// Carries the SearchToken returned in FindMetadataResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public string SearchToken;

        /// <summary>
        /// Written only when MinResultsSpecified is true.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=1)]
        public int MinResults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinResultsSpecified;

        /// <summary>
        /// Written only when MaxResultsSpecified is true; for example, MaxResults = 10 with the
        /// flag true sends a MaxResults element of 10.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=3)]
        public int MaxResults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=4)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxResultsSpecified;

        /// <summary>
        /// Duration string, last in the body; a null value writes no element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string WaitTime;

        public GetMetadataSearchResultsRequest()
        {
        }

        public GetMetadataSearchResultsRequest(string SearchToken, int MinResults, bool MinResultsSpecified, int MaxResults, bool MaxResultsSpecified, string WaitTime)
        {
            this.SearchToken = SearchToken;
            this.MinResults = MinResults;
            this.MinResultsSpecified = MinResultsSpecified;
            this.MaxResults = MaxResults;
            this.MaxResultsSpecified = MaxResultsSpecified;
            this.WaitTime = WaitTime;
        }
    }

    /// <summary>
    /// Reply of the search service GetMetadataSearchResults operation (tse:GetMetadataSearchResultsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMetadataSearchResultsResponse", WrapperNamespace="http://www.onvif.org/ver10/search/wsdl", IsWrapped=true)]
    public class GetMetadataSearchResultsResponse
    {
        /// <summary>
        /// One FindMetadataResultList object, which stays null when the reply carries no ResultList
        /// element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", Order=0)]
        public FindMetadataResultList ResultList;

        public GetMetadataSearchResultsResponse()
        {
        }

        public GetMetadataSearchResultsResponse(FindMetadataResultList ResultList)
        {
            this.ResultList = ResultList;
        }
    }
}
