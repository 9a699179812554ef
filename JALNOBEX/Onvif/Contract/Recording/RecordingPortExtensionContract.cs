namespace JALNOBEX.Onvif.Contract.Recording
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using JALNOBEX.Common.Types;
    using JALNOBEX.NVR.Types;
    using JALNOBEX.WCF.Common;
    using JALNOBEX.WCF.Common.Dispatch;

    /// <summary>
    /// The known types listed on the interface apply to every operation in this contract, so the
    /// volume, profile, mode and schedule types can be sent wherever a base or object-typed member
    /// is declared. Removing one would stop values of that type from being serialized or
    /// deserialized in any operation. The namespace and each Action URI are the names on the wire,
    /// so changing them breaks existing clients. Some Actions end in "Async" and some do not; the
    /// wire names must be kept exactly as written, whatever the C# method names are. Each operation
    /// returns a Task, so the service can finish the work asynchronously while the message exchange
    /// stays request and reply. TimeSpan parameters, such as the retention values, are exchanged as
    /// durations. The return message parameter on GetRecordingStorageAsync renames the reply
    /// element to "RecordingVolumeData". This differs from the returned type's name, so both sides
    /// must agree on that element name.
    /// </summary>
    [ServiceContract(ConfigurationName = "IRecordingControlServiceExtension",
        Namespace = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl")]
    [ServiceKnownType(typeof(RecordingVolumeData))]
    [ServiceKnownType(typeof(ProfileRecordingConfiguration))]
    [ServiceKnownType(typeof(RecordingMode))]
    [ServiceKnownType(typeof(RecordingSchedule))]
    /// <summary>
    /// The RecordingPortExtensionContract contract defines the supported web service operations, messages, and faults.
    /// </summary>
    [DispatchBySoapBodyAttribute()]
    public interface RecordingPortExtensionContract

    {

        /// <summary>
        /// Adds a new volume to the system to store recordings.  This is usually a hdd partition.
        /// </summary>
        /// <param name="root">The volume root path.</param>
        /// <param name="storageSize">The size of the volume</param>
        /// <returns>An asynchronous add volume response. </returns>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/AddRecordingStorage",
            ReplyAction = "")]
        Task AddRecordingStorageAsync(string root, long storageSize);

        /// <summary>
        /// Updates a volume used by the system to store recordings.  This is usually a hdd partition.
        /// </summary>
        /// <param name="volumeId">The uid for the volume to update.</param>
        /// <param name="storageSize">The size of the volume</param>
        /// <returns>An asynchronous update volume response. </returns>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/UpdateRecordingStorage",
            ReplyAction = "")]
        Task UpdateRecordingStorageAsync(Guid volumeId, long storageSize);

        /// <summary>
        /// Removes a volume from the system to store new recordings. This is usually a hdd partition.
        /// </summary>
        /// <param name="volumeId">The volume id.</param>
        /// <returns>An asynchronous remove volume response. </returns>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/RemoveRecordingStorage",
            ReplyAction = "")]
        Task RemoveRecordingStorageAsync(Guid volumeId);

        /// <summary>
        /// Gets the volumes the system uses to store recordings.
        /// </summary>
        /// <returns>An asynchronous recording storage response. </returns>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/GetRecordingStorage",
            ReplyAction = "")]
        [return: MessageParameter(Name = "RecordingVolumeData")]
        Task<RecordingStorageData> GetRecordingStorageAsync();

        /// <summary>
        /// Sets an individual recording specification on a given source. A recording specification is unique per source.
        /// </summary>
        /// <param name="info"> The recording specification.</param>
        /// <returns>An asynchronous SetRecordingSettings response.</returns>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/SetRecordingSettingsAsync",
            ReplyAction = "")]
        Task SetRecordingSettingsAsync(SourceRecordingSettings info);

        /// <summary>
        /// Sets the global retention.
        /// </summary>
        /// <param name="maxRetention">The maximum retention.</param>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/SetGlobalRetention",
            ReplyAction = "")]
        Task SetGlobalRetentionAsync(TimeSpan maxRetention);

        /// <summary>
        /// Sets the estimated retention in days.
        /// </summary>
        /// <param name="estimatedRetention">The estimated retention in days.</param>
        /// <returns>An asynchronous SetEstimatedRetention response.</returns>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/SetEstimatedRetention",
            ReplyAction = "")]
        Task SetEstimatedRetention(TimeSpan estimatedRetention);

        /// <summary>
        /// Removes the specification recording source. This will cause the system to use the system defaults.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>An asynchronous RemoveRecording response.</returns>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/RemoveRecordingSettingsAsync",
            ReplyAction = "")]
        Task RemoveRecordingSettingsAsync(Guid source);

        /// <summary>
        /// Gets all recording settings.
        /// </summary>
        /// <returns>An asynchronous Data set for the source recording settings.</returns>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/GetAllRecordingSettingsAsync",
            ReplyAction = "")]
        Task<SourceRecordingSettings[]> GetAllRecordingSettingsAsync();

        /// <summary>
        /// Gets the recording settings.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>An asynchronous Data set for the source recording settings.</returns>
        [OperationContract(Action = "http://www.nvr-vendor.example/ver1/RecordingEx/wsdl/GetRecordingSettingsAsync",
            ReplyAction = "")]
        Task<SourceRecordingSettings> GetRecordingSettingsAsync(Guid source);
    }
}
