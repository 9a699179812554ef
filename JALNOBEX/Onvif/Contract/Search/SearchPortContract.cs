namespace JALNOBEX.Onvif.Contract.Search
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using JALNOBEX.Onvif.Contract.Types;

    [JALNOBEX.WCF.Common.Dispatch.DispatchBySoapBodyAttribute]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="SearchPort", Namespace="http://www.onvif.org/ver10/search/wsdl")]
    public interface SearchPortContract
    {
        [OperationContractAttribute(Action="*")]
        Message UnrecognizedMessageHandler(Message msg);

        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetServiceCapabilities")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Capabilities")]
        Capabilities GetServiceCapabilities();
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetRecordingSummary")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Summary")]
        RecordingSummary GetRecordingSummary();
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetRecordingInformation")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="RecordingInformation")]
        RecordingInformation GetRecordingInformation(string RecordingToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetMediaAttributes")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="MediaAttributes")]
        GetMediaAttributesResponse GetMediaAttributes(GetMediaAttributesRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/FindRecordings")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="SearchToken")]
        FindRecordingsResponse FindRecordings(FindRecordingsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetRecordingSearchResults")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="ResultList")]
        GetRecordingSearchResultsResponse GetRecordingSearchResults(GetRecordingSearchResultsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/FindEvents")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="SearchToken")]
        FindEventsResponse FindEvents(FindEventsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetEventSearchResults")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="ResultList")]
        GetEventSearchResultsResponse GetEventSearchResults(GetEventSearchResultsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/FindPTZPosition")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="SearchToken")]
        FindPTZPositionResponse FindPTZPosition(FindPTZPositionRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetPTZPositionSearchResults")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="ResultList")]
        GetPTZPositionSearchResultsResponse GetPTZPositionSearchResults(GetPTZPositionSearchResultsRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetSearchState")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="State")]
        SearchState GetSearchState(string SearchToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/EndSearch")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="Endpoint")]
        System.DateTime EndSearch(string SearchToken);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/FindMetadata")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="SearchToken")]
        FindMetadataResponse FindMetadata(FindMetadataRequest request);
        
        [OperationContractAttribute(Action="http://www.onvif.org/ver10/search/wsdl/GetMetadataSearchResults")]
        [XmlSerializerFormatAttribute()]
        [ServiceKnownType(typeof(MessageDescription))]
        [ServiceKnownType(typeof(ConfigurationEntity))]
        [ServiceKnownType(typeof(DeviceEntity))]
        [return: MessageParameter(Name="ResultList")]
        GetMetadataSearchResultsResponse GetMetadataSearchResults(GetMetadataSearchResultsRequest request);
    }
}
