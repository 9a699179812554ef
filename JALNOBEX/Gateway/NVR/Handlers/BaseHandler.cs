/*
 * Shared base for device connection handlers: it keeps the connection data, a channel that
 * subclasses fill in, one lazily created event handler and a cache of PTZ providers keyed by node
 * id. CreateEventHandler and CreatePtzProvider both pass whatever connectionChannel holds at that
 * moment to what they build, so they belong after the subclass has set the channel.
 * UpdateTimeDelta copies the subclass's GetTimeDelta result onto ConnectionData. Dispose calls the
 * subclass CloseProvider at most once; in NVRHandler that hook releases the event handler and PTZ
 * providers before closing the channel.
 */
namespace JALNOBEX.Gateway.NVR.Handlers
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading;
    using System.Threading.Tasks;
    using Common;
    using Common.Types;
    using Common.Events;
    using JALNOBEX.Gateway.Providers;
    using JALNOBEX.Gateway.Providers.Contract;
    using Log;

    public abstract class BaseHandler : IDisposable
    {
        private ILogger _log = new NullLog();
        public ILogger log
        {
            protected get { return _log; }
            set { _log = value; }
        }


        /// <summary>
        /// Its isDisposed flag marks the event handler as released, and the object itself is the
        /// lock for ReleaseEventHandler.
        /// </summary>
        protected ProxyLocker proxyLocker;
        private readonly object locker = new object();

        /// <summary>
        /// Built once by CreateEventHandler and never reset, so IsEventInit stays true after
        /// release.
        /// </summary>
        private EventHandler eventHandler;
        public IEventPublisher EventPublisher { get; set; }


        protected IConnectionChannel connectionChannel;

        public ConnectionData ConnectionData { get; }
        private object eventLocker = new object();

        public bool IsEventInit => eventHandler !=null ;

        /// <summary>
        /// PTZ providers keyed by node id; AddPtzProvider guards its check-and-add with locker,
        /// while get, remove and release work on the dictionary directly.
        /// </summary>
        private ConcurrentDictionary<Guid, IPTZProvider> ptzProviders = new ConcurrentDictionary<Guid, IPTZProvider>();
        

        internal BaseHandler(ConnectionData connectionData, IEventPublisher eventPublisher)
        {
            ConnectionData = connectionData;

            proxyLocker = new ProxyLocker();          
            EventPublisher = eventPublisher;

        }


        public async Task UpdateTimeDelta()
        {
            ConnectionData.TimeDelta = await GetTimeDelta();
        }

        /// <summary>
        /// Returns the single event handler for this connection; later calls return the first one
        /// and ignore their own devId, translator, provider id, mode and types.
        /// </summary>
        public EventHandler CreateEventHandler(Guid devId, ISourceTranslator sourceTranslator, Guid providerId,EventModes? _eventMode, EventType[] includeTypes = null)
        {
            log.Write(LogLevel.Info, "BaseHandler : AddEventHandler for device {0}", ConnectionData.EndPoint.Host);
            // Fast path without the lock; the second check inside the lock below stops two racing
            // callers from each building a handler.
            if (eventHandler != null)
            {
                log.Write(LogLevel.Info, "Events Already exists {0}", ConnectionData.EndPoint.Host);
                return eventHandler;
            }

            // Checked only when a handler must still be built, so a missing publisher fails here
            // rather than inside EventHandler.
            if (EventPublisher == null)
                throw new Exception("BaseHandler - CreateEventHandler, Error EventPublisher is null for device " + ConnectionData.EndPoint.Host);
            
            if (eventHandler == null)
            {
                lock (eventLocker)
                {
                    if (eventHandler == null)
                    {
                        // A null mode falls back to pulling events.
                        var eventMode = _eventMode ?? EventModes.Pull;
                        eventHandler = new EventHandler(connectionChannel,
                            TenantInstance<ProviderLocator>.Instance, EventPublisher, devId, sourceTranslator, ConnectionData,
                            providerId, eventMode, includeTypes) {log = log};
                    }
                }
            }

            return eventHandler;

        }

        /// <summary>
        /// Unregisters the event handler at most once: the flag is checked outside and again inside
        /// the lock and is set before Unregister runs, so a failing Unregister is logged as a
        /// warning and never retried.
        /// </summary>
        public void ReleaseEventHandler()
        {
            if (!proxyLocker.isDisposed)
            {
                lock (proxyLocker)
                {
                    if (!proxyLocker.isDisposed)
                    {
                        proxyLocker.isDisposed = true;
                        try
                        {
                            eventHandler?.Unregister();
                        }
                        catch (Exception ex)
                        {
                            log.Write(LogLevel.Warning, "BaseHandler : DeleteHandler Unregister from events fail ex:{0}\nfor device {1}", ex.Message, ConnectionData.EndPoint.Host);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike CreateEventHandler, this accessor never builds the handler and throws
        /// NullProviderException until one exists.
        /// </summary>
        public EventHandler EventHandler
        {
            get
            {
                if (eventHandler == null)
                {
                    throw new NullProviderException("EventHandler is null");
                }
                return eventHandler;
            }
        }


        /// <summary>
        /// Create connection between the PTZ strategy given by the ProtocolProvider to the Node config
        /// </summary>
        /// <param name="nodeId"> Channel Config id</param>
        /// <param name="ptzProvider"> Configured PTZ Provider</param>
        /// <returns></returns>
        private IPTZProvider AddPtzProvider(Guid nodeId, IPTZProvider ptzProvider)
        {
            // Throws ArgumentException for a null provider before the lock is taken.
            if (ptzProvider == null)
                throw new ArgumentException($"DeviceHandler - AddPtz, Error {"ptzProvider"} is null");

            // The lock makes lookup and add one step among AddPtzProvider callers; when the node
            // already has a provider, that one is returned and the passed provider is not stored.
            lock (locker)
            {
                if (ptzProviders.TryGetValue(nodeId, out IPTZProvider provider))
                {
                    log.Write(LogLevel.Info, "PTZ provider already exists id {0}", nodeId);
                    return provider;
                }
                ptzProviders.TryAdd(nodeId, ptzProvider);
                log.Write(LogLevel.Verbos, "Add New PTZ, Config id {0}", nodeId);
                return ptzProvider;
            }
        }

        public IPTZProvider CreatePtzProvider(Guid nodeId, Guid protocolProviderStrategyId)
        {
            // Returns null, without touching the cache, when the locator yields no provider for
            // the strategy id.
            var provider = TenantInstance<ProviderLocator>.Instance.CreateProvider<IPTZProvider>(protocolProviderStrategyId);
            if (provider == null)
                return null;

            // The new provider is initialized with the current channel before it is cached, even
            // if the cache already holds one for this node.
            provider.Initialize(connectionChannel, ConnectionData);
            return AddPtzProvider(nodeId, provider);
        }


        /// <summary>
        /// Returns null for an unknown node id.
        /// </summary>
        public IPTZProvider GetPtzProvider(Guid nodeId)
        {
            ptzProviders.TryGetValue(nodeId, out IPTZProvider provider);
            return provider;
        }

      


        /// <summary>
        /// Disposes every cached provider, then empties the cache.
        /// </summary>
        public void ReleasePtzProviders()
        {
            foreach (var provider in ptzProviders)
                provider.Value.Dispose();
            ptzProviders.Clear();
        }

        /// <summary>
        /// Drops the entry only; this method does not dispose the removed provider.
        /// </summary>
        public void RemovePtzProvider(Guid nodeId)
        {
            ptzProviders.TryRemove(nodeId, out var provider);
        }

        private int dispose = 0;

        public abstract string GetEventUri();
        protected abstract void CloseProvider();
        protected abstract Task<TimeSpan> GetTimeDelta();
        
        public void Dispose()
        {
            // Interlocked.Exchange sets the flag and returns its old value atomically, so only the
            // first of any number of concurrent Dispose calls reaches CloseProvider.
            if (Interlocked.Exchange(ref dispose, 1) == 1)
                return;

            CloseProvider();
        }


    }
}
