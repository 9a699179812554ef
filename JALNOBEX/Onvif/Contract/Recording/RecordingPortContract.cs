namespace JALNOBEX.Onvif.Contract.Recording
{
    using System.ServiceModel;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel.Channels;
    using JALNOBEX.Onvif.Contract.Types;
    using JALNOBEX.WCF.Common.Dispatch;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="RecordingPort", Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [DispatchBySoapBodyAttribute()]
    public interface RecordingPortContract
    {
        
        [OperationContract(Action="*")]
        System.ServiceModel.Channels.Message UnrecognizedMessageHandler(System.ServiceModel.Channels.Message msg);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/GetServiceCapabilities")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Capabilities")]
        Capabilities GetServiceCapabilities();
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/CreateRecording")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="RecordingToken")]
        string CreateRecording(JALNOBEX.Onvif.Contract.Types.RecordingConfiguration RecordingConfiguration);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/DeleteRecording")]
        [XmlSerializerFormat()]
        void DeleteRecording(string RecordingToken);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordings")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="RecordingItem")]
        JALNOBEX.Onvif.Contract.Types.GetRecordingsResponse GetRecordings(JALNOBEX.Onvif.Contract.Types.GetRecordingsRequest request);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/SetRecordingConfiguration")]
        [XmlSerializerFormat()]
        void SetRecordingConfiguration(string RecordingToken, JALNOBEX.Onvif.Contract.Types.RecordingConfiguration RecordingConfiguration);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingConfiguration")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="RecordingConfiguration")]
        JALNOBEX.Onvif.Contract.Types.RecordingConfiguration GetRecordingConfiguration(string RecordingToken);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingOptions")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="Options")]
        JALNOBEX.Onvif.Contract.Types.RecordingOptions GetRecordingOptions(string RecordingToken);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/CreateTrack")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="TrackToken")]
        string CreateTrack(string RecordingToken, JALNOBEX.Onvif.Contract.Types.TrackConfiguration TrackConfiguration);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/DeleteTrack")]
        [XmlSerializerFormat()]
        void DeleteTrack(string RecordingToken, string TrackToken);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/GetTrackConfiguration")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="TrackConfiguration")]
        JALNOBEX.Onvif.Contract.Types.TrackConfiguration GetTrackConfiguration(string RecordingToken, string TrackToken);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/SetTrackConfiguration")]
        [XmlSerializerFormat()]
        void SetTrackConfiguration(string RecordingToken, string TrackToken, JALNOBEX.Onvif.Contract.Types.TrackConfiguration TrackConfiguration);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/CreateRecordingJob")]
        [XmlSerializerFormat()]
        JALNOBEX.Onvif.Contract.Types.CreateRecordingJobResponse CreateRecordingJob(JALNOBEX.Onvif.Contract.Types.CreateRecordingJobRequest request);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/DeleteRecordingJob")]
        [XmlSerializerFormat()]
        void DeleteRecordingJob(string JobToken);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingJobs")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="JobItem")]
        JALNOBEX.Onvif.Contract.Types.GetRecordingJobsResponse GetRecordingJobs(JALNOBEX.Onvif.Contract.Types.GetRecordingJobsRequest request);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/SetRecordingJobConfiguration")]
        [XmlSerializerFormat()]
        JALNOBEX.Onvif.Contract.Types.SetRecordingJobConfigurationResponse SetRecordingJobConfiguration(JALNOBEX.Onvif.Contract.Types.SetRecordingJobConfigurationRequest request);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingJobConfiguration")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="JobConfiguration")]
        JALNOBEX.Onvif.Contract.Types.RecordingJobConfiguration GetRecordingJobConfiguration(string JobToken);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/SetRecordingJobMode")]
        [XmlSerializerFormat()]
        void SetRecordingJobMode(string JobToken, string Mode);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingJobState")]
        [XmlSerializerFormat()]
        [return: MessageParameter(Name="State")]
        JALNOBEX.Onvif.Contract.Types.RecordingJobStateInformation GetRecordingJobState(string JobToken);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/ExportRecordedData")]
        [XmlSerializerFormat()]
        JALNOBEX.Onvif.Contract.Types.ExportRecordedDataResponse ExportRecordedData(JALNOBEX.Onvif.Contract.Types.ExportRecordedDataRequest request);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/StopExportRecordedData")]
        [XmlSerializerFormat()]
        JALNOBEX.Onvif.Contract.Types.StopExportRecordedDataResponse StopExportRecordedData(JALNOBEX.Onvif.Contract.Types.StopExportRecordedDataRequest request);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [OperationContract(Action="http://www.onvif.org/ver10/recording/wsdl/GetExportRecordedDataState")]
        [XmlSerializerFormat()]
        JALNOBEX.Onvif.Contract.Types.GetExportRecordedDataStateResponse GetExportRecordedDataState(JALNOBEX.Onvif.Contract.Types.GetExportRecordedDataStateRequest request);
    }
}
