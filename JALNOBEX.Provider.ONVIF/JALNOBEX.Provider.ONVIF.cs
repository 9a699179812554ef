/*
 * Receives ONVIF Notify calls for one target device over WCF and publishes them as system events.
 * NotificationHost_CreateService works out a callback address from the local IP that reaches the
 * device and the configured HTTP or HTTPS port. It then opens a ServiceHost on this instance,
 * creates a new bounded queue and starts the HandelMessages consumer. NotifyAsync only enqueues
 * message arrays. The consumer dequeues them, runs each message through EventParser with the
 * included-types filter, and publishes every non-null result. NotificationHost_release closes the
 * host and clears the address, the host flag and the queue, so the service can be created again
 * later.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel.Composition;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Utilities;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Common.Events;
using JALNOBEX.Onvif.Contract.Events;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Common.Net;
using JALNOBEX.Onvif.WCF;
using System.Threading.Tasks;
using System.Threading;
using EndPoint = JALNOBEX.Common.Types.EndPoint;

namespace JALNOBEX.Provider.ONVIF
{

    /// <summary>
    /// Exported through MEF so the gateway can discover this factory. Each created provider
    /// receives the logger passed in.
    /// </summary>
    [Export(typeof(BaseProviderFactory<IEventProvider>))]
    public class EventProviderFactory : BaseProviderFactory<IEventProvider>
    {
        public override IEventProvider ProviderCreate(Guid Id, ILogger log)
        {
            return new ONVIFEventProvider() { log = log };
        }
    }

    /// <summary>
    /// A single instance with single concurrency means WCF delivers calls one at a time to this
    /// object. The throttling behaviour added later also limits it to one call at a time.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Single, InstanceContextMode = InstanceContextMode.Single)]
    public class NotificationService: INotificationConsumer
    {
        private ServiceHost _host;
        private string address =null;
        /// <summary>
        /// 0/1 flag, set with Interlocked, so that only one host creation runs until release resets
        /// it.
        /// </summary>
        int hostLock = 0;
        public static string EventUriPrefix = "Event";
        public DateTime LastNotifyRecive { get; private set; }
        private EventParser eventParser;
        IEventPublisher eventPublisher;
        Guid targetId;
        EventType[] includedTypes;
        /// <summary>
        /// Holds up to MaxQueue batches. It is replaced each time the host is created.
        /// </summary>
        AsyncProducerOneConsumer<NotificationMessageHolderType[]> eventsQueue;
        object locker = new object();
        private const int MaxQueue = 5000;
        private ILogger log;
        /// <summary>
        /// 0/1 flag that keeps HandelMessages down to one running loop.
        /// </summary>
        private int massagesLock;
        bool firstEvent = true;
        public SystemEvent? LastEvent { get; private set; } = null;
        public bool Succeed { get; private set; } 

        public NotificationService(EventParser eventParser ,IEventPublisher eventPublisher ,Guid targetId, EventType[] includedTypes)
        {
            this.eventParser = eventParser;
            this.eventPublisher = eventPublisher;
            this.targetId = targetId;
            this.includedTypes = includedTypes;
            log = TenantLocator.ResolveLog("Common.Events");
        }

        /// <summary>
        /// The single consumer loop. A second start while one is running returns at once. It runs
        /// while a host exists. A null batch is skipped with a warning, and a failing GetAsync ends
        /// the loop. An exception while parsing or publishing skips the rest of that batch but
        /// keeps the loop going. On exit it clears its flag and, if the host still exists, starts
        /// itself again.
        /// </summary>
        private async Task HandelMessages()
        {
            if (Interlocked.CompareExchange(ref massagesLock, 1, 0) == 1)
            {
                return;
            }
            log.Write(LogLevel.Debug, $"NotificationService - HandelMessages, Start {address}.");
            while (_host != null)
            {
                try
                {
                    NotificationMessageHolderType[] massages;
                    try
                    {
                        massages = await eventsQueue.GetAsync();
                        if(massages == null)
                        {
                            log.Write(LogLevel.Warning, $"{nameof(NotificationService)} {nameof(HandelMessages)} - HandelMessages, NotificationMessage in Notify request is empty {address}.");
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        log.Write(LogLevel.Verbose, $"{nameof(NotificationService)} {nameof(HandelMessages)}- GetAsync {e.Message} {address}. ");
                        break;
                    }
                    // Set once the first batch is dequeued. It stays true afterwards.
                    Succeed = true; 
                    foreach (var notification in massages)
                    {
                        SystemEvent? systemEvent = eventParser.Parse(targetId, notification, ContainsEvent);
                        if (systemEvent != null)
                        {
                            LastEvent = systemEvent;
                            eventPublisher.Publish(systemEvent.Value);
                        }
                    }

                }
                catch (Exception e)
                {
                    log.Write(LogLevel.Fatal, $"{nameof(NotificationService)} {nameof(HandelMessages)} - HandelMessages, Error {address} {e}.");
                }
            }
            Interlocked.Exchange(ref massagesLock, 0);
            if (_host != null)
                SystemTask.FireAndForget(HandelMessages);
            else
                log.Write(LogLevel.Debug, $"NotificationService - HandelMessages, stopped {address}.");
        }

        /// <summary>
        /// Returns a completed task at once, so the device's call never waits for parsing. A null
        /// NotificationMessage is still enqueued and the consumer warns about it. When Add fails,
        /// the batch is logged and lost.
        /// </summary>
        public Task NotifyAsync(Notify1 request)
        {
            if (firstEvent)
            {
                firstEvent = false;
                log.Verbose($"{nameof(NotificationService)} - Notify- {address} got first events {request.Notify.NotificationMessage?.Length}.");
            }
            LastNotifyRecive = DateTime.UtcNow;
            if (!eventsQueue.Add(request.Notify.NotificationMessage))
            {
                log.Write(LogLevel.Fatal, $"{nameof(NotificationService)} - NotifyAsync, Error adding notification message to queue {address}.");
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// A null includedTypes list accepts every event type.
        /// </summary>
        private bool ContainsEvent(EventType eventType)
        {
            if (includedTypes == null)
                return true;
            return includedTypes.Any(x => x == eventType);
            
        }

        /// <summary>
        /// Double-checked locking builds the address once and caches it until release. A TCP
        /// connection to the device shows which local IP the device can reach. The port comes from
        /// network settings and depends on client.Secured. The path is the device id without
        /// dashes, for example 32 hex characters.
        /// </summary>
        internal string GetNotifyServiceBaseAddress(Guid deviceId, EndPoint client)
        {
            if (string.IsNullOrEmpty(address))
            {
                lock (locker)
                {
                    if (string.IsNullOrEmpty(address))
                    {
                        using (var socket = new Socket(client.Host.GetIpVersion() == IPVersion.IPv4 ? AddressFamily.InterNetwork : AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp))
                        {
                            // Connect throws when it fails. The Connected check is a further guard
                            // that throws with the client in the message.
                            socket.Connect(client.Host, client.Port);
                            if (!socket.Connected)
                            {
                                throw new Exception($"{nameof(NotificationService)} - GetNotifyServiceBaseAddress, Error connect to client:{client}");
                            }
                            string ip = ((IPEndPoint)socket.LocalEndPoint).Address.ToString();

                            var networkSettings = TenantInstance<NetworkSettingsFile>.Instance.Get().ResultUnwrapped();
                            int port = client.Secured ? networkSettings.Https.Port : networkSettings.Http.Port;


                            string baseAddress = new UriBuilder(client.Secured ? "https" : "http",
                                ip, port, $"/{deviceId.ToString().Replace("-", "")}").ToString();
                            address = baseAddress;
                        }
                    }
                }
            }
            return address;
        }

        /// <summary>
        /// A second call while the flag is set does nothing. If building the address throws, the
        /// flag is reset before rethrowing so the caller can try again. The endpoint is served at
        /// EventUriPrefix relative to the base address. The old queue is closed before the new one
        /// is created, and the consumer starts only after the host has opened.
        /// </summary>
        internal void NotificationHost_CreateService(EndPoint client)
        {
            if (Interlocked.Exchange(ref hostLock, 1) == 1)
                return;

            Uri baseAddress;
            try
            {
                baseAddress = new Uri(GetNotifyServiceBaseAddress(targetId, client));
            }
            catch
            {
                Interlocked.Exchange(ref hostLock, 0);
                throw;
            }

            _host = new ServiceHost(this, baseAddress);

            _host.AddServiceEndpoint(typeof(INotificationConsumer), OnvifHelper.CreateEventServerBinding(client.Secured), EventUriPrefix);
            _host.Description.Behaviors.Add(new ServiceThrottlingBehavior()
            {
                MaxConcurrentCalls = 1
            });

            foreach (var e in _host.Description.Endpoints)
            {
                // MustUnderstandBehavior(false) stops WCF from rejecting messages whose SOAP
                // headers are marked mustUnderstand.
                e.Behaviors.Add(new MustUnderstandBehavior(false));
            }

            eventsQueue?.Close();
            eventsQueue = new AsyncProducerOneConsumer<NotificationMessageHolderType[]>(MaxQueue, false);
            _host.Open();
            
            SystemTask.FireAndForget(HandelMessages);
           
        }


        /// <summary>
        /// Closes the host only when it is created, opening or opened. The finally block clears the
        /// host, the host flag, the cached address and the queue even if Close throws, so creation
        /// can run again.
        /// </summary>
        internal void NotificationHost_release()
        {
            if (_host == null)
                return;
            try
            {
                if (_host.State == CommunicationState.Opened ||
                    _host.State == CommunicationState.Opening ||
                    _host.State == CommunicationState.Created)
                {
                    _host.Close();
                }
            }
            finally
            {
                _host = null;
                Interlocked.Exchange(ref hostLock, 0);
                address = null;
                eventsQueue.Close();
            }
        }

        /// <summary>
        /// Returns false when no address is cached yet. Otherwise it returns true when the cached
        /// address's scheme, https or not, differs from client.Secured. It locks on the same object
        /// used when the address is built.
        /// </summary>
        public bool IsClientSchemeChanged(EndPoint client)
        {
            lock (locker)
            {
                if(string.IsNullOrEmpty(address))
                    return false;
                var uri = new Uri(address);
                return !((uri.Scheme == Uri.UriSchemeHttps) == client.Secured);
            }
        }
    }

}
