/*
 * Receives device events by polling a pull-point subscription. SubscribeInternal checks
 * capabilities for subscription-policy support, creates the subscription, and points the
 * pull-point and subscription manager clients at the returned address. It then starts
 * PullMessagesLoop without awaiting it. The loop pulls batches, publishes parsed events that pass
 * the included-type filter, and renews when the device reports under a minute left. On a pull
 * error the loop adopts any limits carried in the fault, stops and calls Resubscribe, and arranges
 * for the next loop to start a renew timer. UnSubscribeInternal sets the terminate flag so the
 * loop ends without resubscribing.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Onvif.Contract.Events;
using JALNOBEX.Utilities;
using JALNOBEX.WCF.Common;
using PullMessagesRequest = JALNOBEX.Onvif.Contract.Events.PullMessagesRequest;
using EndpointReferenceType = JALNOBEX.Onvif.Contract.Events.EndpointReferenceType;
using Timer = System.Timers.Timer;

namespace JALNOBEX.Provider.ONVIF
{
    class PullPointSubscriptionClient : Event.EventClientBase
    {
        /// <summary>
        /// Address and reference parameters returned by CreatePullPointSubscription. Here it is
        /// used only in log messages once the clients are initialized.
        /// </summary>
        private EndpointReferenceType subscriptionClientEndpoint;
        /// <summary>
        /// Two-minute ISO 8601 lifetime, requested on create and on every renew.
        /// </summary>
        const string subscriptionTimeOut = "PT2M";
        /// <summary>
        /// Set by the loop's error handler when it breaks to resubscribe. The next loop starts the
        /// renew timer once and clears this flag.
        /// </summary>
        private bool startRenewTimer = false;
        private readonly Timer renewTimer;
        private readonly EventType[] includedTypes;
        private ILogger _suppressRepeatLogger;
        /// <summary>
        /// Set true by UnSubscribeInternal and false by SubscribeInternal. It ends the loop, stops
        /// the timer from being re-armed and keeps a pull error from triggering a resubscribe.
        /// </summary>
        private volatile bool terminateMessageLoop = false;
        /// <summary>
        /// Incremented at each loop start. A loop runs only while its own number is current, so a
        /// newer loop retires older ones at their next condition check.
        /// </summary>
        private volatile int sessionCount = 0;
        private DateTime lastSuccessPullTime;
        private SystemEvent? lastEvent = null;
        /// <summary>
        /// Built on first use because log is assigned after construction; building it in the
        /// constructor would wrap an unset logger. It uses a 10-minute window.
        /// </summary>
        private ILogger suppressRepeatLogger => _suppressRepeatLogger ?? (_suppressRepeatLogger=new SuppressRepeatLogger(log, TimeSpan.FromMinutes(10)));

        /// <summary>
        /// Becomes true when any non-empty batch arrives and is not reset in this class.
        /// </summary>
        public override bool Succeed { get; protected set; }
        public override bool EventWasRecived { get; protected set; }

        #region WCF Client Methods

        protected async Task Unsubscribe()
        {
            await wcfClient.SubscriptionManagerEventDispatchAsync(async dispatcher => {await dispatcher.Unsubscribe(new Unsubscribe()); }, "Unsubscribe");
        }
        
        protected async Task SetSynchronizationPoint()
        {
            await wcfClient.PullPointEventDispatchAsync(async dispatcher => {await dispatcher.SetSynchronizationPointAsync(); }, "SetSynchronizationPointAsync");
        }

        protected async Task Renew(Renew renewRequest)
        {
            await wcfClient.SubscriptionManagerEventDispatchAsync(async dispatcher =>
            {
                await dispatcher.Renew(renewRequest); 
            }, "Renew");
        }

        protected async Task<Capabilities> GetServiceCapabilities()
        {
            Capabilities cap = null;
            // A null result or a missing flag is treated as no subscription-policy support.
            await wcfClient.EventDispatchAsync(async dispatcher => {cap = await dispatcher.GetServiceCapabilitiesAsync(); }, "PullPoint GetServiceCapabilities");
            return cap;
        }

        protected async Task InitializePullPointSubscriptionClient(string subscriptionTimeOut, bool supportSubscriptionPolicy)
        {
            EventWasRecived = false;
            EndpointReferenceType _subscriptionClientEndpoint = null;
            await wcfClient.EventDispatchAsync(async dispatcher =>
            {
                _subscriptionClientEndpoint = await dispatcher.CreatePullPointSubscriptionAsync(subscriptionTimeOut, supportSubscriptionPolicy);
                // fix SELECTIVE_STREAMING invalid request exception
                _subscriptionClientEndpoint.Address.Value = _subscriptionClientEndpoint.Address.Value.RemoveUrlIpv6ScopeId();
            }, "PullPoint CreatePullPointSubscription");
            subscriptionClientEndpoint = _subscriptionClientEndpoint;

            // The pull-point and subscription manager clients share the returned address, so
            // pulls, sync points, renews and unsubscribes all go there.
            wcfClient.InitializePullPointSubscriptionClient(new DeviceWCFClient.EventSubscribeData(subscriptionClientEndpoint.Address.Value, subscriptionClientEndpoint.ReferenceParameters));
            wcfClient.InitializeSubscriptionManagerClient(new DeviceWCFClient.EventSubscribeData(subscriptionClientEndpoint.Address.Value, subscriptionClientEndpoint.ReferenceParameters));
            EventWasRecived = true;
        }

        protected async Task<PullMessagesResponse> PullMessagesAsync(PullMessagesRequest request)
        {
            PullMessagesResponse response = null;
            await wcfClient.PullPointEventDispatchAsync(async dispatcher => {response = await dispatcher.PullMessagesAsync(request); }, "PullMessagesAsync");
            return response;
        }

        #endregion

        public PullPointSubscriptionClient(DeviceWCFClient wcfClient, ConnectionData connectionData, EventParser eventParser, IEventPublisher eventPublisher, OriginType originType, Guid targetId, EventType[] includedTypes) : base(wcfClient, connectionData, eventParser, eventPublisher, originType, targetId)
        {
            this.includedTypes = includedTypes;
            // XmlConvert parses PT2M as 120000 ms; subtracting 20000 gives 100000 ms, a renewal 20
            // seconds before expiry. AutoReset is off, so each elapse re-arms explicitly.
            renewTimer = new Timer(XmlConvert.ToTimeSpan(subscriptionTimeOut).TotalMilliseconds - 20000) { AutoReset = false };
            renewTimer.Elapsed += RenewTimerElapsed;
        }

        /// <summary>
        /// The async void handler catches everything itself, since an exception escaping it would
        /// not return to any caller. RenewSubscriptionInternal logs its own failures, so re-arming
        /// continues unless the loop was terminated.
        /// </summary>
        private async void RenewTimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                await RenewSubscriptionInternal();
                if (!terminateMessageLoop)
                {
                    renewTimer.Start();
                }
            }
            catch (Exception ex)
            {
                log.Warn($"PullPointSubscriptionClient - RenewTimerElapsed, Error {connectionData.EndPoint} ex:{ex.Message}");
            }
        }
        protected override async Task<bool> SubscribeInternal()
        {
            historyDump.UpdateHistoryDump("Subscribe");
            bool supportSubscriptionPolicy = false;
            // The capability lookup is optional; on failure the subscription is created without
            // policy support.
            try
            {
                Capabilities cap = await GetServiceCapabilities();
                if (cap != null && cap.WSSubscriptionPolicySupportSpecified)
                {
                    supportSubscriptionPolicy = cap.WSSubscriptionPolicySupport;
                }
            }
            catch (Exception ex)
            {
                log.Error($"PullPointSubscriptionClient - SubscribeInternal, Error GetServiceCapabilitiesAsync {connectionData.EndPoint} ex:{ex.Message}");
            }
            await InitializePullPointSubscriptionClient(subscriptionTimeOut, supportSubscriptionPolicy);

            // Cleared after the subscription exists, so an earlier unsubscribe does not stop the
            // new loop.
            terminateMessageLoop = false;
            LastSubscribeTime = DateTime.UtcNow;
            SystemTask.FireAndForget(PullMessagesLoop);
            return true;
        }

        /// <summary>
        /// Start at a 30-second timeout and 50 messages. These may be overwritten from a fault's
        /// MaxTimeout and MaxMessageLimit, which affects every later request.
        /// </summary>
        private string pullMessagesTimeout = "PT30S";
        private int pullMessagesMessageLimit = 50;
        /// <summary>
        /// The loop renews when the device reports less than this one minute of remaining lifetime.
        /// </summary>
        private readonly TimeSpan eventRenewBeforDoTime = new TimeSpan(0, 1, 0);
        private async Task PullMessagesLoop()
        {
            bool firstEvent = true;
            // Records this loop's session number. The while condition compares it with
            // sessionCount so only the newest loop continues.
            int localCount = Interlocked.Increment(ref sessionCount);
            log.Warn($"{nameof(PullPointSubscriptionClient)} {nameof(PullMessagesLoop)} Pull Point - start messages loop for {connectionData.EndPoint.Host}");

            bool reSubscribe = false;
            while (!terminateMessageLoop &&  localCount == sessionCount && dispose == 0)
            {
                try
                {
                    // True only on the first pass of a loop that follows a pull error.
                    if (startRenewTimer)
                    {
                        renewTimer.Start();
                        startRenewTimer = false;
                    }
                    var startDate = DateTime.Now;
                    var pullMessagesRequest = new PullMessagesRequest {Timeout = pullMessagesTimeout, MessageLimit = pullMessagesMessageLimit};
                    var response = await PullMessagesAsync(pullMessagesRequest);
                    // The first pull of a session is checked on its own. If it is empty,
                    // SetSynchronizationPoint asks the device for current states, and the loop
                    // pulls again without checking lifetime.
                    if (firstEvent)
                    {
                        firstEvent = false;
                        if ((response.NotificationMessage?.Length ?? 0) == 0)
                        {
                            log.Warn($"PullPointSubscriptionClient - Notify,  {subscriptionClientEndpoint?.Address?.Value} got no initialize events.");
                            await SetSyncPoint();
                            continue;
                        }
                        log.Verbose($"PullPointSubscriptionClient - Notify,  {subscriptionClientEndpoint?.Address?.Value} got first events {response.NotificationMessage.Length}.");
                    }

                    // Both times come from the device, so clock skew does not matter. For example,
                    // 45 s left is under one minute, so this pass renews.
                    var timeDiff = response.TerminationTime - response.CurrentTime;
                    lastSuccessPullTime = DateTime.UtcNow;
                    if (timeDiff < eventRenewBeforDoTime)
                    {
                        await RenewSubscriptionInternal();
                    }

                    if(response.NotificationMessage!=null && response.NotificationMessage.Any())
                    {
                        Succeed = true;
                        foreach (var item in response.NotificationMessage)
                        {
                            // The parser receives ContainsEvent as its filter. A null result means
                            // the message is dropped and not published.
                            var eventData = eventParser.Parse(targetId, item,ContainsEvent);
                            if (eventData != null)
                            {
                                lastEvent = eventData;
                                eventPublisher.Publish(eventData.Value);
                            }
                        }
                    }
                    //Analog cameras such as MF8237-M8 sends null when no motion is detected
                    if (response.NotificationMessage == null || response.NotificationMessage.Length == 0)
                    {
                        // Elapsed milliseconds of this pull. For example, an empty reply after 200
                        // ms is under 1000, so the loop waits a second instead of spinning against
                        // a device that answers at once.
                        var diff = Math.Abs(DateTime.Now.Ticks - startDate.Ticks) / TimeSpan.TicksPerMillisecond;
                        if (diff < 1000)
                        {
                            suppressRepeatLogger.Error($"PullPointSubscriptionClient - PullMessagesLoop, Client retun response after less then 1 sec with no notifications. {subscriptionClientEndpoint?.Address?.Value}");
                            await Task.Delay(1000);
                        }            
                    }
                }
                catch (Exception ex)
                {
                    historyDump.UpdateHistoryDump($"Error pull massage {ex.Message}");
                    // A pull failure while running ends this loop and resubscribes. During
                    // unsubscribe the error is expected, and the while condition simply exits.
                    reSubscribe = !terminateMessageLoop;
                    if (!terminateMessageLoop)
                        suppressRepeatLogger.Error($"{nameof(PullPointSubscriptionClient)} {nameof(PullMessagesLoop)}, Error  {connectionData.EndPoint.Host}:{connectionData.EndPoint.Port} ex:{ex.Message}");
                    startRenewTimer = reSubscribe;
                    // A fault may carry the device's maximum timeout and message limit, which are
                    // adopted before the next pull.
                    CheckIsPullMessagesFaultResponse(ex);
                }

                if (reSubscribe)
                {
                    break;
                }
            }
            historyDump.UpdateHistoryDump("Pull messages loop stopped");
            // Stops the renew timer however the loop ended. On the error path, startRenewTimer
            // stays set for the next loop.
            renewTimer.Stop();
            suppressRepeatLogger.Error($"{nameof(PullPointSubscriptionClient)} {nameof(PullMessagesLoop)} Pull messages loop stopped for {connectionData.EndPoint.Host}");
            if (reSubscribe)
            {
                await Resubscribe();
            }
        }
        
        private void CheckIsPullMessagesFaultResponse(Exception ex)
        {
            try
            {
                // Only a FaultException held as the inner exception yields a detail reader;
                // anything else leaves the limits unchanged.
                var detalle = (ex.InnerException as FaultException)?.CreateMessageFault()?.GetReaderAtDetailContents();
                if (detalle != null)
                {
                    var node = XElement.Load(detalle.ReadSubtree());
                    // Elements are looked up in the detail root's default namespace. A missing
                    // MaxTimeout is ignored, and a missing or unparsable MaxMessageLimit fails
                    // TryParse and is ignored.
                    string maxTimeOut = node.Element(XName.Get("MaxTimeout", node.GetDefaultNamespace().ToString()))?.Value;
                    string maxMassageLimit = node.Element(XName.Get("MaxMessageLimit", node.GetDefaultNamespace().ToString()))?.Value;
                    if (!string.IsNullOrEmpty(maxTimeOut))
                    {
                        pullMessagesTimeout = maxTimeOut;
                    }

                    if (int.TryParse(maxMassageLimit, out var mml))
                    {
                        pullMessagesMessageLimit = mml;
                    }
                }
            }
            catch (Exception exception)
            {
                // Parsing problems are logged verbosely only, so the loop's error path continues.
                suppressRepeatLogger.Verbose($"PullPointSubscriptionClient - CheckIsPullMessagesFaultResponse, Error {connectionData.EndPoint.Host} ex:{exception}");
            }
        }

        protected override async Task UnSubscribeInternal()
        {
            try
            {
                historyDump.UpdateHistoryDump("UnSubscribe");
                // The flag and timer stop are set before the remote call, so the loop and renew
                // handler stop even if Unsubscribe fails. That failure is logged, not rethrown.
                terminateMessageLoop = true;
                renewTimer.Stop();
                await Unsubscribe();
                log.Info($"{nameof(PullPointSubscriptionClient)} {nameof(UnSubscribeInternal)} UnSubscribe {connectionData.EndPoint.Host} Success");
            }
            catch (Exception)
            {
                log.Info($"{nameof(PullPointSubscriptionClient)} {nameof(UnSubscribeInternal)} UnSubscribe {connectionData.EndPoint.Host} fail(pull)");
            }
        }

        private async Task SetSyncPoint()
        {
            try
            {
                historyDump.UpdateHistoryDump("SetSyncPoint");
                log.Info($"{nameof(PullPointSubscriptionClient)} {nameof(SetSyncPoint)} PullPointSubscriptionClient - SetSyncPoint, {connectionData.EndPoint}");
                await SetSynchronizationPoint();
            }
            catch (Exception ex)
            {
                log.Error($"{nameof(PullPointSubscriptionClient)} {nameof(SetSyncPoint)} PullPointSubscriptionClient - SetSyncPoint, Error {connectionData.EndPoint} ex:{ex.Message}");
            }
        }

        protected override async Task RenewSubscriptionInternal()
        {
            try {
                historyDump.UpdateHistoryDump("RenewSubscription");
                // Requests a fresh two-minute lifetime and ignores the response. Errors are only
                // logged, so the loop and timer callers keep going.
                Renew req = new Renew { TerminationTime = subscriptionTimeOut };
                await Renew(req);
            }
            catch (Exception e) {
                log.Error($"{nameof(PullPointSubscriptionClient)} {nameof(RenewSubscriptionInternal)} , Error {connectionData.EndPoint} ex:{e.Message}");
            }
        }

        private bool ContainsEvent(EventType eventType)
        {
            // Null includedTypes means no filter, so every type passes.
            return includedTypes == null || includedTypes.Any(x=> x==eventType);
        }
        
        public override string ToString()
        {
            return "PullPointSubscription";
        }

        public override object DumpStatus()
        {
            // Anonymous diagnostic snapshot with host, last successful pull time, subscribe time,
            // last published event and history dump.
            return new { Type = "Pull Point", host = connectionData.EndPoint, LastSuccess = lastSuccessPullTime, SubscribeTime = LastSubscribeTime, LastEvent = lastEvent, LastState = historyDump.Dump()};
        }
    }
}
