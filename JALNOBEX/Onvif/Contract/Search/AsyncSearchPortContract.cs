namespace JALNOBEX.Onvif.Contract.Search
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading.Tasks;
    using JALNOBEX.Onvif.Contract.Types;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="SearchPort", Namespace="http://www.onvif.org/ver10/search/wsdl")]
    public interface AsyncSearchPortContract
    {
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetServiceCapabilities")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Capabilities")]
        Task<Capabilities> GetServiceCapabilities();
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetRecordingSummary")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Summary")]
        Task<RecordingSummary> GetRecordingSummary();
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetRecordingInformation")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="RecordingInformation")]
        Task<RecordingInformation> GetRecordingInformation(string RecordingToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetMediaAttributes")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="MediaAttributes")]
        Task<GetMediaAttributesResponse> GetMediaAttributes(GetMediaAttributesRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/FindRecordings")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="SearchToken")]
        Task<FindRecordingsResponse> FindRecordings(FindRecordingsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetRecordingSearchResults")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="ResultList")]
        Task<GetRecordingSearchResultsResponse> GetRecordingSearchResults(GetRecordingSearchResultsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/FindEvents")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="SearchToken")]
        Task<FindEventsResponse> FindEvents(FindEventsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetEventSearchResults")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="ResultList")]
        Task<GetEventSearchResultsResponse> GetEventSearchResults(GetEventSearchResultsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/FindPTZPosition")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="SearchToken")]
        Task<FindPTZPositionResponse> FindPTZPosition(FindPTZPositionRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetPTZPositionSearchResults")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="ResultList")]
        Task<GetPTZPositionSearchResultsResponse> GetPTZPositionSearchResults(GetPTZPositionSearchResultsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetSearchState")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="State")]
        Task<SearchState> GetSearchState(string SearchToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/EndSearch")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Endpoint")]
        Task<System.DateTime> EndSearch(string SearchToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/FindMetadata")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="SearchToken")]
        Task<FindMetadataResponse> FindMetadata(FindMetadataRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetMetadataSearchResults")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="ResultList")]
        Task<GetMetadataSearchResultsResponse> GetMetadataSearchResults(GetMetadataSearchResultsRequest request);
    }
}
