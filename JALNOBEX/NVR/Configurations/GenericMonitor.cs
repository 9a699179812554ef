/*
 * Checks whether a generic device is operational by requesting stream data for the first stored
 * video source and the first stored audio source, using the connection's credentials. The stream
 * URIs come from the create data that DBDevice stores under deviceId. If either request returns
 * null, a communication-failure error is thrown. Unless the check is forced, it is skipped while
 * StreamOracle reports an active stream to the device's host.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Gateway.NVR.Stream;
using JALNOBEX.Log;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.SyncManager;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Configurations
{
    class GenericMonitor : ConnectionMonitor
    {
        /// <summary>
        /// Used both as the key for the stored create data and as the id string passed to
        /// GetStreamData.
        /// </summary>
        private readonly Guid deviceId;

        private SourceType sourceType => SourceType.Device;

        private readonly DBDevice dbDevice = new DBDevice();
        private readonly Guid providerStrategyId;
        private readonly StreamOracle streamOracle;

        public GenericMonitor(Guid deviceId, ConnectionData connectionData, Guid providerStrategyId)
               : base(connectionData)
        {
            this.deviceId = deviceId;
            this.providerStrategyId = providerStrategyId;
            // Resolved once per monitor instance and then used only for the active-stream test.
            streamOracle = TenantLocator.Resolve<StreamOracle>();

        }

        /// <summary>
        /// The method is not async, so GetStreamData runs inline and any exception it throws
        /// reaches the caller directly rather than through a faulted task.
        /// </summary>
        protected override Task CheckIsOperational(bool forceCheckOperational)
        {
            log.Verbose("GenericMonitor - CheckIsOperational");
            //Don't check if device is streaming live
            if (!forceCheckOperational && streamOracle.ContainActiveStream(connectionData.EndPoint.Host))
                return Task.CompletedTask;
            var genericCreateData = dbDevice.GetCreateData<GenericCreatedData>(deviceId);
            if (genericCreateData.VideoSources != null && genericCreateData.VideoSources.Any())
            {
                var videoSource = genericCreateData.VideoSources?.FirstOrDefault();
                // Only the first URI of the first source is probed. A missing or empty URI skips
                // the video check without raising an error.
                string uri = videoSource?.StreamsUri?.FirstOrDefault();
                if (!String.IsNullOrEmpty(uri))
                {
                    var controlSessionInfo = GenericDeviceData.GetStreamData(
                        new User() 
                        { 
                            Name = connectionData.Username, 
                            Password = connectionData.Password 
                        }, 
                        deviceId.ToString(), 
                        uri, 
                        MediaType.InVideo, 
                        providerStrategyId);
                    // A null session result is taken as the device not answering, and the check
                    // stops before the audio source is tried.
                    if (controlSessionInfo == null)
                    {
                        throw ErrorException.CommunicationFailure();
                    }
                }

            }

            // Audio is checked on its own, so when both kinds of source have URIs, both requests
            // must return data.
            if (genericCreateData.AudioSources != null && genericCreateData.AudioSources.Any())
            {
                var audioSource = genericCreateData.AudioSources?.FirstOrDefault();
                string uri = audioSource?.StreamsUri?.FirstOrDefault();
                if (!String.IsNullOrEmpty(uri))
                {
                    var controlSessionInfo = GenericDeviceData.GetStreamData(
                        new User() 
                        { 
                            Name = connectionData.Username, 
                            Password =connectionData.Password,
                        }, 
                        deviceId.ToString(), 
                        uri, 
                        MediaType.InAudio,
                        providerStrategyId);
                    if (controlSessionInfo == null)
                    {
                        throw ErrorException.CommunicationFailure();
                    }
                }
            }

          
           
                return Task.CompletedTask;
        }



    }
}
