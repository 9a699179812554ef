/*
 * Defines the request and reply bodies for recording service calls in the ver10 recording
 * namespace: listing recordings and jobs, creating and reconfiguring recording jobs, and exporting
 * recorded data. The export classes form a sequence. ExportRecordedDataResponse carries an
 * OperationToken, the same field that StopExportRecordedDataRequest and
 * GetExportRecordedDataStateRequest send, and both of those replies hold the same Progress and
 * FileProgressStatus pair. Jobs follow the same shape: CreateRecordingJobResponse returns a
 * JobToken, and SetRecordingJobConfigurationRequest sends a JobToken together with a new
 * configuration. In every wrapped class, the fields become child elements in the sequence given by
 * Order.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the recording service GetRecordings operation (trc:GetRecordings).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordings", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class GetRecordingsRequest
    {
    }

    /// <summary>
    /// Reply of the recording service GetRecordings operation (trc:GetRecordingsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingsResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class GetRecordingsResponse
    {
        /// <summary>
        /// Each item is written as its own RecordingItem element. An empty array and a null array
        /// both give a reply wrapper with no children.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RecordingItem")]
        public GetRecordingsResponseItem[] RecordingItem;

        public GetRecordingsResponse()
        {
        }

        public GetRecordingsResponse(GetRecordingsResponseItem[] RecordingItem)
        {
            this.RecordingItem = RecordingItem;
        }
    }

    /// <summary>
    /// Request of the recording service CreateRecordingJob operation (trc:CreateRecordingJob).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRecordingJob", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class CreateRecordingJobRequest
    {
        /// <summary>
        /// The entire job setup travels as one JobConfiguration element, the only child of the
        /// request wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public RecordingJobConfiguration JobConfiguration;

        public CreateRecordingJobRequest()
        {
        }

        public CreateRecordingJobRequest(RecordingJobConfiguration JobConfiguration)
        {
            this.JobConfiguration = JobConfiguration;
        }
    }

    /// <summary>
    /// Reply of the recording service CreateRecordingJob operation (trc:CreateRecordingJobResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRecordingJobResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class CreateRecordingJobResponse
    {
        /// <summary>
        /// JobToken identifies the created job, and it is the value that
        /// SetRecordingJobConfigurationRequest sends as its own JobToken. The reply also carries a
        /// JobConfiguration of its own, separate from the object that was sent in the request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string JobToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public RecordingJobConfiguration JobConfiguration;

        public CreateRecordingJobResponse()
        {
        }

        public CreateRecordingJobResponse(string JobToken, RecordingJobConfiguration JobConfiguration)
        {
            this.JobToken = JobToken;
            this.JobConfiguration = JobConfiguration;
        }
    }

    /// <summary>
    /// Request of the recording service SetRecordingJobConfiguration operation (trc:SetRecordingJobConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetRecordingJobConfiguration", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class SetRecordingJobConfigurationRequest
    {
        /// <summary>
        /// JobToken comes first, at Order 0, and names the job to change. The new JobConfiguration
        /// follows at Order 1.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string JobToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public RecordingJobConfiguration JobConfiguration;

        public SetRecordingJobConfigurationRequest()
        {
        }

        public SetRecordingJobConfigurationRequest(string JobToken, RecordingJobConfiguration JobConfiguration)
        {
            this.JobToken = JobToken;
            this.JobConfiguration = JobConfiguration;
        }
    }

    /// <summary>
    /// Reply of the recording service SetRecordingJobConfiguration operation (trc:SetRecordingJobConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetRecordingJobConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class SetRecordingJobConfigurationResponse
    {
        /// <summary>
        /// This reply carries a configuration back instead of being empty. Read it here rather than
        /// assuming the request's object was applied unchanged.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public RecordingJobConfiguration JobConfiguration;

        public SetRecordingJobConfigurationResponse()
        {
        }

        public SetRecordingJobConfigurationResponse(RecordingJobConfiguration JobConfiguration)
        {
            this.JobConfiguration = JobConfiguration;
        }
    }

    /// <summary>
    /// Request of the recording service GetRecordingJobs operation (trc:GetRecordingJobs).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingJobs", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class GetRecordingJobsRequest
    {
    }

    /// <summary>
    /// Reply of the recording service GetRecordingJobs operation (trc:GetRecordingJobsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRecordingJobsResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class GetRecordingJobsResponse
    {
        /// <summary>
        /// Each job is written as its own JobItem element directly inside the reply wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("JobItem")]
        public GetRecordingJobsResponseItem[] JobItem;

        public GetRecordingJobsResponse()
        {
        }

        public GetRecordingJobsResponse(GetRecordingJobsResponseItem[] JobItem)
        {
            this.JobItem = JobItem;
        }
    }

    /// <summary>
    /// Request of the recording service ExportRecordedData operation (trc:ExportRecordedData).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ExportRecordedData", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class ExportRecordedDataRequest
    {
        /// <summary>
        /// StartPoint is a value type, so it always holds some DateTime. StartPointSpecified
        /// decides whether it is written at all; its value does not.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public System.DateTime StartPoint;

        /// <summary>
        /// Follows the XmlSerializer "Specified" naming rule. XmlIgnore keeps the flag itself out
        /// of the XML, and when the flag is false StartPoint is left out, so a default DateTime is
        /// never sent as a real start time. Set it to true whenever StartPoint is assigned;
        /// otherwise the time is dropped without any error.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartPointSpecified;

        /// <summary>
        /// Works the same way as StartPoint: EndPoint is written only when EndPointSpecified is
        /// true.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=2)]
        public System.DateTime EndPoint;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndPointSpecified;

        /// <summary>
        /// The Specified flags take the Order 1 and 3 slots but write no elements. The resulting
        /// sequence is StartPoint, EndPoint, SearchScope, FileFormat, StorageDestination, with the
        /// two time points present only when their flags are set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=4)]
        public SearchScope SearchScope;

        /// <summary>
        /// FileFormat is plain text. Nothing in this class limits it to particular values.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=5)]
        public string FileFormat;

        /// <summary>
        /// The storage destination is a single element of type StorageReferencePath, at Order 6,
        /// the last in the body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=6)]
        public StorageReferencePath StorageDestination;

        public ExportRecordedDataRequest()
        {
        }

        /// <summary>
        /// Example: passing StartPointSpecified true and EndPointSpecified false sends only the
        /// start time. The EndPoint argument then never reaches the wire, whatever it holds.
        /// </summary>
        public ExportRecordedDataRequest(System.DateTime StartPoint, bool StartPointSpecified, System.DateTime EndPoint, bool EndPointSpecified, SearchScope SearchScope, string FileFormat, StorageReferencePath StorageDestination)
        {
            this.StartPoint = StartPoint;
            this.StartPointSpecified = StartPointSpecified;
            this.EndPoint = EndPoint;
            this.EndPointSpecified = EndPointSpecified;
            this.SearchScope = SearchScope;
            this.FileFormat = FileFormat;
            this.StorageDestination = StorageDestination;
        }
    }

    /// <summary>
    /// Reply of the recording service ExportRecordedData operation (trc:ExportRecordedDataResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ExportRecordedDataResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class ExportRecordedDataResponse
    {
        /// <summary>
        /// OperationToken is the handle that the stop and state requests in this file send back to
        /// refer to this export.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string OperationToken;

        /// <summary>
        /// Each output file name is written as its own FileNames element, one per string, in array
        /// order.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("FileNames")]
        public string[] FileNames;

        public ExportRecordedDataResponse()
        {
        }

        public ExportRecordedDataResponse(string OperationToken, string[] FileNames)
        {
            this.OperationToken = OperationToken;
            this.FileNames = FileNames;
        }
    }

    /// <summary>
    /// Request of the recording service StopExportRecordedData operation (trc:StopExportRecordedData).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="StopExportRecordedData", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class StopExportRecordedDataRequest
    {
        /// <summary>
        /// The token taken from ExportRecordedDataResponse that names the export to stop. It is the
        /// only body element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string OperationToken;

        public StopExportRecordedDataRequest()
        {
        }

        public StopExportRecordedDataRequest(string OperationToken)
        {
            this.OperationToken = OperationToken;
        }
    }

    /// <summary>
    /// Reply of the recording service StopExportRecordedData operation (trc:StopExportRecordedDataResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="StopExportRecordedDataResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class StopExportRecordedDataResponse
    {
        /// <summary>
        /// Progress is a float with no Specified partner, so it is always written, even when it is
        /// 0. This class applies no range check to it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public float Progress;

        /// <summary>
        /// FileProgressStatus is one element of type ArrayOfFileProgress rather than repeated
        /// elements, because the field is not an array and has no XmlElement name.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public ArrayOfFileProgress FileProgressStatus;

        public StopExportRecordedDataResponse()
        {
        }

        public StopExportRecordedDataResponse(float Progress, ArrayOfFileProgress FileProgressStatus)
        {
            this.Progress = Progress;
            this.FileProgressStatus = FileProgressStatus;
        }
    }

    /// <summary>
    /// Request of the recording service GetExportRecordedDataState operation (trc:GetExportRecordedDataState).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetExportRecordedDataState", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class GetExportRecordedDataStateRequest
    {
        /// <summary>
        /// Sends the same kind of token as StopExportRecordedDataRequest, here to ask for state
        /// instead of stopping.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public string OperationToken;

        public GetExportRecordedDataStateRequest()
        {
        }

        public GetExportRecordedDataStateRequest(string OperationToken)
        {
            this.OperationToken = OperationToken;
        }
    }

    /// <summary>
    /// Reply of the recording service GetExportRecordedDataState operation (trc:GetExportRecordedDataStateResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetExportRecordedDataStateResponse", WrapperNamespace="http://www.onvif.org/ver10/recording/wsdl", IsWrapped=true)]
    public class GetExportRecordedDataStateResponse
    {
        /// <summary>
        /// The reply has the same two fields, types and order as StopExportRecordedDataResponse.
        /// Only the wrapper element name differs, so one routine can read the Progress and
        /// FileProgressStatus pair from either reply.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=0)]
        public float Progress;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", Order=1)]
        public ArrayOfFileProgress FileProgressStatus;

        public GetExportRecordedDataStateResponse()
        {
        }

        public GetExportRecordedDataStateResponse(float Progress, ArrayOfFileProgress FileProgressStatus)
        {
            this.Progress = Progress;
            this.FileProgressStatus = FileProgressStatus;
        }
    }
}
