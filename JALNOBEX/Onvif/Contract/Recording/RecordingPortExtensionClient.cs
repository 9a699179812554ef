/*
 * Gives callers a typed proxy to the recording extension service. Each method forwards its
 * arguments unchanged to the channel that ClientBase builds for RecordingPortExtensionContract and
 * returns that channel's task. Storage volumes are added by root path and size, then updated or
 * removed by volume Guid. Per-source recording settings are set, read or removed by source Guid.
 * No state is held here beyond the channel, so ordering and validation are left to the service.
 */
namespace JALNOBEX.Onvif.Contract.Recording
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Threading.Tasks;
    using JALNOBEX.Common.Types;
    using JALNOBEX.NVR.Types;
    
    
    public class RecordingPortExtensionClient : System.ServiceModel.ClientBase<RecordingPortExtensionContract>, RecordingPortExtensionContract {

        /// <summary>
        /// Uses the endpoint configured for the contract in the application configuration. The
        /// other constructors name a configuration, override its address, or supply a binding and
        /// address in code.
        /// </summary>
        public RecordingPortExtensionClient() {
        }

        public RecordingPortExtensionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public RecordingPortExtensionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public RecordingPortExtensionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public RecordingPortExtensionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public System.Threading.Tasks.Task AddRecordingStorageAsync(string root, long storageSize) {
            return base.Channel.AddRecordingStorageAsync(root, storageSize);
        }

        public System.Threading.Tasks.Task UpdateRecordingStorageAsync(System.Guid volumeId, long storageSize) {
            return base.Channel.UpdateRecordingStorageAsync(volumeId, storageSize);
        }
        
        public System.Threading.Tasks.Task RemoveRecordingStorageAsync(System.Guid volumeId) {
            return base.Channel.RemoveRecordingStorageAsync(volumeId);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Common.Types.RecordingStorageData> GetRecordingStorageAsync() {
            return base.Channel.GetRecordingStorageAsync();
        }
        
        public System.Threading.Tasks.Task SetRecordingSettingsAsync(JALNOBEX.NVR.Types.SourceRecordingSettings info) {
            return base.Channel.SetRecordingSettingsAsync(info);
        }
        
        public System.Threading.Tasks.Task SetGlobalRetentionAsync(System.TimeSpan maxRetention) {
            return base.Channel.SetGlobalRetentionAsync(maxRetention);
        }
        
        /// <summary>
        /// Unlike its neighbours, this name has no Async suffix, yet it also returns the channel's
        /// task. Await it to observe completion or faults.
        /// </summary>
        public System.Threading.Tasks.Task SetEstimatedRetention(System.TimeSpan estimatedRetention) {
            return base.Channel.SetEstimatedRetention(estimatedRetention);
        }
        
        public System.Threading.Tasks.Task RemoveRecordingSettingsAsync(System.Guid source) {
            return base.Channel.RemoveRecordingSettingsAsync(source);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.NVR.Types.SourceRecordingSettings[]> GetAllRecordingSettingsAsync() {
            return base.Channel.GetAllRecordingSettingsAsync();
        }
        
        /// <summary>
        /// Returns one source's settings, while GetAllRecordingSettingsAsync above returns every
        /// source in one array.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.NVR.Types.SourceRecordingSettings> GetRecordingSettingsAsync(System.Guid source) {
            return base.Channel.GetRecordingSettingsAsync(source);
        }
    }
}
