#pragma warning disable 1591

namespace JALNOBEX.Onvif.Contract.Recording {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", ConfigurationName="RecordingPort")]
    public interface AsyncRecordingPortContract {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/GetServiceCapabilities")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Capabilities")]
        System.Threading.Tasks.Task<Capabilities> GetServiceCapabilities();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/CreateRecording")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="RecordingToken")]
        string CreateRecording(JALNOBEX.Onvif.Contract.Types.RecordingConfiguration RecordingConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/DeleteRecording")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task DeleteRecording(string RecordingToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordings")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="RecordingItem")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRecordingsResponse> GetRecordings(JALNOBEX.Onvif.Contract.Types.GetRecordingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/SetRecordingConfiguration")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task SetRecordingConfiguration(string RecordingToken, JALNOBEX.Onvif.Contract.Types.RecordingConfiguration RecordingConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingConfiguration")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="RecordingConfiguration")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RecordingConfiguration> GetRecordingConfiguration(string RecordingToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingOptions")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RecordingOptions> GetRecordingOptions(string RecordingToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/CreateTrack")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="TrackToken")]
        string CreateTrack(string RecordingToken, JALNOBEX.Onvif.Contract.Types.TrackConfiguration TrackConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/DeleteTrack")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task DeleteTrack(string RecordingToken, string TrackToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/GetTrackConfiguration")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="TrackConfiguration")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.TrackConfiguration> GetTrackConfiguration(string RecordingToken, string TrackToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/SetTrackConfiguration")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task SetTrackConfiguration(string RecordingToken, string TrackToken, JALNOBEX.Onvif.Contract.Types.TrackConfiguration TrackConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/CreateRecordingJob")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.CreateRecordingJobResponse> CreateRecordingJob(JALNOBEX.Onvif.Contract.Types.CreateRecordingJobRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/DeleteRecordingJob")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task DeleteRecordingJob(string JobToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingJobs")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobItem")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRecordingJobsResponse> GetRecordingJobs(JALNOBEX.Onvif.Contract.Types.GetRecordingJobsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/SetRecordingJobConfiguration")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetRecordingJobConfigurationResponse> SetRecordingJobConfiguration(JALNOBEX.Onvif.Contract.Types.SetRecordingJobConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingJobConfiguration")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="JobConfiguration")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RecordingJobConfiguration> GetRecordingJobConfiguration(string JobToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/SetRecordingJobMode")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task SetRecordingJobMode(string JobToken, string Mode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/GetRecordingJobState")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="State")]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.RecordingJobStateInformation> GetRecordingJobState(string JobToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/ExportRecordedData")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.ExportRecordedDataResponse> ExportRecordedData(JALNOBEX.Onvif.Contract.Types.ExportRecordedDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/StopExportRecordedData")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.StopExportRecordedDataResponse> StopExportRecordedData(JALNOBEX.Onvif.Contract.Types.StopExportRecordedDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/recording/wsdl/GetExportRecordedDataState")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JALNOBEX.Onvif.Contract.Types.DeviceEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetExportRecordedDataStateResponse> GetExportRecordedDataState(JALNOBEX.Onvif.Contract.Types.GetExportRecordedDataStateRequest request);
    }
}
#pragma warning restore 1591
