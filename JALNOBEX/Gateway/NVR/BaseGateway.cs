using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Text.RegularExpressions;
using JALNOBEX.Log;
using JALNOBEX.Common;
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.Configurations;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Collections;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Gateway.NVR.Event;
using JALNOBEX.Common.Events;
using JALNOBEX.Gateway.Providers;

namespace JALNOBEX.Gateway.NVR
{
    /// <summary>
    /// Base class for the NVR gateway.
    /// </summary>
    public class BaseGateway
    {
        /// <summary>
        /// NVR Gateway Stream Handlers Pool. One instance of the handler linked to stream key for each stream (streamkey is part of stream token).
        /// </summary>
        private SmartPointerDictionary<string, StreamHandler> streamHandlers;
        /// <summary>
        /// List of the capabilities we support for each connection data.
        /// </summary>
        private Dictionary<Guid, ModelCapability> providers;

        /// <summary>
        /// Get the list of the capabilities we support for each connection data.
        /// </summary>
        public Dictionary<Guid, ModelCapability> ProviderCapabilities
        {
            get
            {
                // Built lazily on first read and cached for the life of the gateway; provider
                // models added to the locator afterwards are not seen. The null check has no lock,
                // so two first readers can each build the map.
                if (providers == null)
                {
                    var map = new Dictionary<Guid, ModelCapability>();
                    // Each capability adds its flag to the models that support it, so a model
                    // found under several interfaces ends up as one entry with several flags.
                    foreach (eCapabilities capability in Enum.GetValues(typeof(eCapabilities)))
                    {
                        GetSuportedModels(capability, ref map);
                    }
                    System.Threading.Volatile.Write(ref providers, map);
                }
                return providers;
            }
        }

        /// <summary>
        /// Logging.
        /// </summary>
        private ILogger logger = new NullLog();

        /// <summary>
        /// Performance counters wrapper.
        /// </summary>
        PerfCountersBase perfWrap { get; set; }

        /// <summary>
        /// Event publisher.
        /// </summary>
        private readonly IEventPublisher eventPublisher;

        /// <summary>
        /// Device event publisher.
        /// </summary>
        private readonly IEventPublisher deviceEventPublisher;

        #region Public Methods

        /// <summary>
        /// Resolves tenant services at construction, so a gateway must be built where the tenant
        /// locator is already set up.
        /// </summary>
        public BaseGateway()
        {
            logger = TenantLocator.ResolveLog("NVR.Gateway");
            perfWrap = TenantLocator.Resolve<PerfCountersInStream>();
            eventPublisher = new EventPublisher();

            // Device events go through the plain publisher unless a positive minimum interval is
            // configured; stream handler events always use the plain one.
            deviceEventPublisher = eventPublisher;
            // Seconds between repeated device events, 5 by default. Zero or a negative value turns
            // suppression off.
            Int32 supporessTimeBetween = Configuration.Get("Configuration/NVR/Events/MinTimeBetweenEvents", 5);
            if (supporessTimeBetween > 0)
            {
                var suppress = TimeSpan.FromSeconds(supporessTimeBetween);
                deviceEventPublisher = new SupressedEventPublisher(eventPublisher, suppress, logger);
            }

            streamHandlers = new SmartPointerDictionary<string, StreamHandler>();
        }

        /// <summary>
        /// Merges one capability into the map passed in. Known models keep their flags and gain
        /// this one; unknown models are added with only this flag.
        /// </summary>
        internal void GetSuportedModels(eCapabilities type, ref Dictionary<Guid, ModelCapability> modelsCapabilities)
        {
            ProviderLocator providerLocator = TenantInstance<ProviderLocator>.Instance;
            List<ModelInfo> providerModels = null;
            ModelCapability item;

            switch (type)
            {
                case eCapabilities.InStream:
                    providerModels = providerLocator.GetProviderModels<JALNOBEX.Gateway.Providers.Contract.IStreamProvider>();
                    break;
                case eCapabilities.OutStream:
                    providerModels = providerLocator.GetProviderModels<JALNOBEX.Gateway.Providers.Contract.IAudioOutProvider>();
                    break;
                case eCapabilities.Events:
                    providerModels = providerLocator.GetProviderModels<JALNOBEX.Gateway.Providers.Contract.IEventProvider>();
                    break;
                case eCapabilities.Device:
                    providerModels = providerLocator.GetProviderModels<JALNOBEX.Gateway.Providers.Contract.IDeviceProvider>();
                    break;
                case eCapabilities.PTZ:
                    providerModels = providerLocator.GetProviderModels<JALNOBEX.Gateway.Providers.Contract.IPTZProvider>();
                    break;
                case eCapabilities.Serial:
                    providerModels = providerLocator.GetProviderModels<JALNOBEX.Gateway.Providers.Contract.ISerialProvider>();
                    break;
                default:
                    // A capability with no provider interface here, such as a combined or zero
                    // flag value, leaves the map unchanged.
                    return;
            }

            foreach (var model in providerModels)
            {
                if (!modelsCapabilities.ContainsKey(model.Id))
                {
                    item = new ModelCapability() { Id = model.Id, Name = model.Name };
                }
                else
                {
                    item = modelsCapabilities[model.Id];
                }

                // ModelCapability is read, changed and written back, so this works whether it is a
                // class or a struct.
                item.Capabilities |= type;
                modelsCapabilities[model.Id] = item;
            }
        }

        /// <summary>
        /// Get the list of connection data that supports the required capability
        /// </summary>
        /// <param name="type">Required capability.</param>
        /// <returns>Models supporting the capability.</returns>
        public ModelCapability[] GetSuportedModels(eCapabilities type)
        {
            // HasFlag with a combined value matches only models that have every flag in it.
            return ProviderCapabilities.Where(p => p.Value.Capabilities.HasFlag(type)).Select(p => p.Value).ToArray();
        }

        public ModelCapability[] GetSuportedModels()
        {
            return ProviderCapabilities.Values.ToArray();
        }


        /// <summary>
        /// Shutdown stream handlers and release pools.
        /// </summary>
        public void Shutdown()
        {
            // Destroy all stream handlers
            foreach (SmartReference<StreamHandler> handler in streamHandlers.Values)
            {
                // Disposes every pooled handler whatever its reference count. Tokens handed out
                // earlier no longer resolve to a live stream after this.
                handler.Value.Dispose();
            }

            // Destroy event publisher
            ((IDisposable)eventPublisher).Dispose();
        }
        public Task<DeviceHandler> CreateDeviceHandler(ConnectionData connectionData, Guid providerStrategyId)
        {
            // Uses the device publisher, which may throttle repeated events.
            return CreateDeviceHandler(connectionData, providerStrategyId, deviceEventPublisher);
        }

        /// <summary>
        /// Create a new device handler.
        /// </summary>
        /// <param name="connectionData">Connection data.</param>
        /// <param name="providerStrategyId">Provider strategy id.</param>
        /// <param name="publisher">Event publisher.</param>
        /// <returns>Async task.</returns>
        public async Task<DeviceHandler> CreateDeviceHandler(ConnectionData connectionData, Guid providerStrategyId, IEventPublisher publisher)
        {
            DeviceHandler deviceHandler = null;
            try
            {
                deviceHandler = new DeviceHandler(TenantInstance<ProviderLocator>.Instance, connectionData, providerStrategyId, publisher);
                deviceHandler.log = TenantLocator.ResolveLog("NVR.Gateway");
                // If Initialize fails, the half-built handler is disposed before the exception is
                // rethrown, so no connection is left open.
                await deviceHandler.Initialize();
                return deviceHandler;
            }
            catch (Exception)
            {
                deviceHandler?.Dispose();
                throw;
            }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Extract the stream key from a stream token.
        /// </summary>
        /// <param name="token">Stream token.</param>
        /// <param name="streamkey">Receiver the extracted stream key.</param>
        /// <param name="clientKey">Receiver the extracted client key.</param>
        /// <returns>True if succeeded.</returns>
        private bool ExtuctStreamKeys(string token, out string streamkey, out string clientKey)
        {
            // On a failed match both keys stay empty strings, and the caller then searches the
            // pool under an empty key.
            clientKey = streamkey = "";
            // Not anchored, so it matches the first "a/b" pair found anywhere in the token.
            // Leading whitespace is skipped, and any text after the client key is ignored.
            Match match = Regex.Match(token, @"\s*(?<ST>[^/]+)/(?<CK>[^/]+)");
            if (match.Success)
            {
                streamkey = match.Groups["ST"].Value;
                clientKey = match.Groups["CK"].Value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Create a stream token from a stream key.
        /// </summary>
        /// <param name="streamkey">Stream key.</param>
        /// <returns>Stream token.</returns>
        private string GenerateStreamToken(string streamkey, string clientKey)
        {
            // Token layout is "streamKey/clientKey". The parser splits on '/', so a stream key
            // containing '/' cannot be read back.
            return String.Format("{0}/{1}", streamkey, clientKey);
        }

        /// <summary>
        /// Create a new stream handler.
        /// </summary>
        /// <param name="receiver">The receiver for this handler.</param>
        /// <param name="trackType">Track type.</param>
        /// <returns></returns>
        private StreamHandler CreateStream(Receiver receiver, MediaType trackType, Guid providerStrategyId)
        {
            StreamHandler handler = new StreamHandler(TenantInstance<ProviderLocator>.Instance, perfWrap, receiver, trackType, providerStrategyId);
            // RemoveStream detaches this same delegate before disposing the handler.
            handler.onEvent += eventPublisher.Publish;
            return handler;
        }

        private StreamHandler GetStreamHandler(string streamToken, out string streamkey, out string clientKey)
        {
            // The parse result is ignored; a malformed token shows up as the not-found exception
            // below.
            ExtuctStreamKeys(streamToken, out streamkey, out clientKey);
            StreamHandler handler;
            if (!streamHandlers.TryGetValue(streamkey, out handler))
            {
                // Unknown keys throw rather than return null, so the null-conditional calls in the
                // public methods never see a null handler from here.
                throw new EntryPointNotFoundException(string.Format("Stream Not Found {0}", streamToken));
            }

            return handler;
        }

        private StreamHandler GetStreamHandler(string streamToken, out string clientKey)
        {
            string streamKey;
            return GetStreamHandler(streamToken, out streamKey, out clientKey);
        }

        private StreamHandler GetStreamHandler(string streamToken)
        {
            string streamKey;
            string clientKey;
            return GetStreamHandler(streamToken, out streamKey, out clientKey);
        }

        /// <summary>
        /// Add a new stream.
        /// </summary>
        /// <param name="receiver">Receiver.</param>
        /// <param name="mediaType">Media type.</param>
        /// <param name="onDescribe">On describe callback.</param>
        /// <returns>Stream token.</returns>
        public String AddStream(Receiver receiver, MediaType mediaType, Action<StreamDescribeData> onDescribe, Guid providerStrategyId)
        {
            // Receivers with an empty unique id are rejected, because every receiver with that id
            // would share one pooled stream.
            if (receiver.uniqueId() == string.Empty)
            {
                logger.Write(LogLevel.WARNING, "Create new stream {0}", receiver.uniqueId());
                throw new EntryPointNotFoundException("Receiver token is empty");
            }

            // The stream key is the receiver's unique id, so receivers with the same id share a
            // single handler. The client key is new for each call and only tells callers apart.
            string streamKey = receiver.uniqueId();
            string clientKey = Guid.NewGuid().ToString();

            StreamHandler handler;
            // The factory runs only when the key is not yet pooled. Otherwise the live handler is
            // returned and, going by the log messages, the pool takes one more reference;
            // mediaType and providerStrategyId from this call are then ignored.
            if (streamHandlers.TryAddValue(streamKey, () => { return CreateStream(receiver, mediaType, providerStrategyId); }, out handler))
            {
                logger.Write(LogLevel.DEBUG, "AddStream : Start new stream {0} {1}", streamKey, receiver.MediaUri);
            }
            else
            {
                logger.Write(LogLevel.DEBUG, "AddStream : Stream is active {0}", streamKey);
            }

            // Add the subscriber
            if (onDescribe != null && handler != null)
            {
                // Every caller adds its own describe callback to the shared handler. It must pass
                // the same delegate to RemoveStream to detach it.
                handler.onDescribe += onDescribe;
            }

            return GenerateStreamToken(streamKey, clientKey);
        }

        /// <summary>
        /// Removes the stream.
        /// </summary>
        /// <param name="streamToken">Stream token.</param>
        /// <param name="onDescribe">Subscriber to remove.</param>
        public void RemoveStream(String streamToken, Action<StreamDescribeData> onDescribe)
        {
            string streamKey;
            string clientKey;
            StreamHandler handler = GetStreamHandler(streamToken, out streamKey, out clientKey);

            if (handler != null && onDescribe != null)
            {
                handler.onDescribe -= onDescribe;
            }

            // The handler is disposed only when this release drops the last reference. Each
            // AddStream must be matched by exactly one RemoveStream, or the shared stream is
            // closed too early or never.
            if (streamHandlers.TryRelease(streamKey))
            {
                logger.Write(LogLevel.DEBUG, "RemoveStream :  Stream {0} {1}", streamKey, handler.MediaUri);
                // Unhooked before Dispose so the publisher stops holding the handler.
                handler.onEvent -= eventPublisher.Publish;
                handler.Dispose();
            }
            else
            {
                logger.Write(LogLevel.DEBUG, "RemoveStream : Stream is active {0}", handler.MediaUri);
            }
        }

        /// <summary>
        /// Restarts the stream.
        /// </summary>
        /// <param name="trackType">Track type.</param>
        /// <param name="profileId">Profile id.</param>
        public void RestartStream(MediaType trackType, String profileId)
        {
            // Matches by substring of the stream key, so one profile id can restart several
            // streams, but only those of the given media type.
            foreach (StreamHandler handler in streamHandlers.Find(key => key.Contains(profileId)))
            {
                if (handler.Receiver.mediaType == trackType)
                {
                    handler?.RestartStream();
                }
            }
        }

        /// <summary>
        /// Starts the stream.
        /// </summary>
        /// <returns>The stream.</returns>
        /// <param name="streamToken">Stream token.</param>
        public FramePubSub StartStream(String streamToken)
        {
            string clientKey;
            StreamHandler handler = GetStreamHandler(streamToken, out clientKey);
            // The client key from the token is passed to Start and Stop, so each client can start
            // and stop independently on the shared handler.
            return handler?.Start(clientKey);
        }

        /// <summary>
        /// Stops the stream.
        /// </summary>
        /// <param name="streamToken">Stream token.</param>
        public void StopStream(String streamToken)
        {
            string clientKey;
            StreamHandler handler = GetStreamHandler(streamToken, out clientKey);
            handler?.Stop(clientKey);
        }

        /// <summary>
        /// Gets the receiver.
        /// </summary>
        /// <returns>The receiver.</returns>
        /// <param name="streamToken">Stream token.</param>
        public Receiver GetReceiver(String streamToken)
        {
            StreamHandler handler = GetStreamHandler(streamToken);
            return handler?.Receiver;
        }

        /// <summary>
        /// Sets the frame recording pool size.
        /// </summary>
        /// <param name="streamToken">Stream token.</param>
        /// <param name="size">Size.</param>
        public void SetFrameRecordingPoolSize(String streamToken, Int32 size)
        {
            StreamHandler handler = GetStreamHandler(streamToken);
            handler?.SetFrameRecordingPoolSize(size);
        }

        /// <summary>
        /// Sets the frame live pool size.
        /// </summary>
        /// <param name="streamToken">Stream token.</param>
        /// <param name="size">Size.</param>
        public void SetFrameLivePoolSize(String streamToken, Int32 size)
        {
            StreamHandler handler = GetStreamHandler(streamToken);
            handler?.SetFrameLivePoolSize(size);
        }

        /// <summary>
        /// Gets the receiver connection session.
        /// </summary>
        /// <returns>The receiver session parameters.</returns>
        /// <param name="streamToken">Stream token.</param>
        public ControlSessionInfo GetSessionParameters(string streamToken)
        {
            StreamHandler handler = GetStreamHandler(streamToken);
            return handler?.GetSessionParameters();
        }

        public FramePubSub GetFrameStreamPubSub(string streamToken)
        {
            StreamHandler handler = GetStreamHandler(streamToken);
            return handler?.framePubSub;
        }

        /// <summary>
        /// Updates the receiver of the stream.
        /// </summary>
        /// <param name="streamToken">Stream token.</param>
        /// <param name="reciver">Reciver.</param>
        public void UpdateReceiver(string streamToken, Receiver reciver)
        {
            StreamHandler handler = GetStreamHandler(streamToken);
            // Only the fields listed here count as a change. Any other receiver difference is
            // ignored and the stream keeps running.
            if (handler != null && (handler.Receiver.MediaUri != reciver.MediaUri || 
                handler.Receiver.user.Name != reciver.user.Name ||
                handler.Receiver.user.Password != reciver.user.Password ||
                handler.Receiver.transportInfo.ProtocolType != reciver.transportInfo.ProtocolType ||
                handler.Receiver.transportInfo.MulticastAddress != reciver.transportInfo.MulticastAddress ||
                handler.Receiver.transportInfo.MulticastPort != reciver.transportInfo.MulticastPort ||
                handler.Receiver.transportInfo.PortRange.Minimum != reciver.transportInfo.PortRange.Minimum ||
                handler.Receiver.transportInfo.PortRange.Maximum != reciver.transportInfo.PortRange.Maximum))
            {
                logger.Write(LogLevel.WARNING, $"{nameof(BaseGateway)}{nameof(UpdateReceiver)} : Stream reciver was modified for {handler.Receiver.MediaUri}");
                // The new receiver applies to every client sharing this stream key, not only the
                // caller.
                handler.Receiver = reciver;
                handler.RestartStream();
            }
        }

        /// <summary>
        /// Dump the status of the NVR Gateway.
        /// </summary>
        /// <returns>Status object.</returns>
        public object DumpStatus()
        {
            List<Object> statusList = new List<Object>();
            foreach (SmartReference<StreamHandler> handler in streamHandlers.Values)
            {
                statusList.Add(new
                {
                    Counter = handler?.GetCount,
                    Data = handler?.Value?.DumpStatus()
                });
            }

            return new
            {
                Pool = PacketPool.Resolve().DumpStatus(),
                StreamHandlers = statusList.ToArray()
            };
        }

        /// <summary>
        /// Create a new NVR handler.
        /// </summary>
        /// <param name="connectionData">Connection data.</param>
        /// <param name="providerStrategyId">Provider strategy id.</param>
        /// <param name="eventPublisher">Event publisher.</param>
        /// <param name="isBigMassageSize">Whether big message sizes are used.</param>
        /// <returns>Async task.</returns>
        public async Task<NVRHandler> CreateNVRHandler(ConnectionData connectionData, Guid providerStrategyId, IEventPublisher eventPublisher, bool isBigMassageSize)
        {
            NVRHandler nvrHandler = null;
            try
            {
                nvrHandler = new NVRHandler(TenantInstance<ProviderLocator>.Instance, connectionData, providerStrategyId, eventPublisher);
                nvrHandler.log = TenantLocator.ResolveLog("NVR.Gateway");
                // Same pattern as CreateDeviceHandler: on failure the handler is disposed and the
                // exception rethrown. This overload uses the publisher passed in, not the
                // gateway's.
                await nvrHandler.Initialize(isBigMassageSize);
                return nvrHandler;
            }
            catch (Exception)
            {
                nvrHandler?.Dispose();
                throw;
            }
        }
        #endregion
    }
}
