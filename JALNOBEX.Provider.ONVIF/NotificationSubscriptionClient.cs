/*
 * Receives device events by push: it hosts a local notification endpoint through
 * NotificationService and subscribes the device to post to it. SubscribeInternal releases the host
 * if the endpoint scheme changed, creates the host and builds the listen address. It then
 * subscribes with a 60-second initial lifetime, points the subscription manager client at the
 * returned reference and arms a one-shot renew timer. Each renewal reschedules that timer to half
 * the remaining lifetime the device reports. UnSubscribeInternal disposes the timer and releases
 * the host, then sends Unsubscribe only when a subscription reference is held.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Timers;
using System.Xml;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Onvif.Contract.Events;
using JALNOBEX.Utilities;
using JALNOBEX.WCF.Common;
using EndpointReferenceType = JALNOBEX.Onvif.Contract.Events.EndpointReferenceType;
using TopicSetType = JALNOBEX.Onvif.Contract.Events.TopicSetType;

namespace JALNOBEX.Provider.ONVIF
{
    class NotificationSubscriptionClient : Event.EventClientBase
    {
        /// <summary>
        /// Created on each subscribe, then disposed and nulled on unsubscribe. It is volatile
        /// because the Elapsed callback runs on a thread-pool thread.
        /// </summary>
        private volatile Timer renewTimer;
        /// <summary>
        /// Reference returned by Subscribe. A non-null value marks a subscription that
        /// UnSubscribeInternal must cancel, and its finally block clears it.
        /// </summary>
        private EndpointReferenceType _ert;
        /// <summary>
        /// ISO 8601 duration of 60 seconds, used both as the initial termination time and on every
        /// renew.
        /// </summary>
        private const string _terminationTime = "PT60S";
        private NotificationService notificationService;
        private string listenAddress;
        public override bool Succeed
        {
            // Delegates to the notification service; false while it is missing. The setter ignores
            // assignments.
            get => notificationService?.Succeed ?? false;
            protected set {}
        }

        public override bool EventWasRecived { get; protected set; }

        protected async Task<SubscribeResponse> Subscribe(Subscribe sbscr)
        {
            // Stays false while the request is in flight and becomes true only if the dispatch
            // returns without throwing.
            EventWasRecived = false;
            SubscribeResponse resp = null;
            await wcfClient.EventDispatchAsync(async dispatcher => { resp = await dispatcher.Subscribe(sbscr); }, "Notification Subscribe");
            EventWasRecived = true;
            return resp;
        }

        protected async Task Unsubscribe()
        {
            // Goes through the subscription manager client, which SubscribeInternal points at the
            // subscription reference. It therefore depends on a prior successful subscribe.
            await wcfClient.SubscriptionManagerEventDispatchAsync(async dispatcher =>
            {
                await dispatcher.Unsubscribe(new Unsubscribe());
            }, "Unsubscribe");
        }

        protected async Task<RenewResponse> Renew(Renew req)
        {
            RenewResponse res = null;
            await wcfClient.SubscriptionManagerEventDispatchAsync(async dispatcher => { res = await dispatcher.Renew(req); },"Renew");
            return res;
        }
        
        public NotificationSubscriptionClient(DeviceWCFClient wcfClient, ConnectionData connectionData, EventParser eventParser, IEventPublisher eventPublisher, OriginType originType, Guid targetId, EventType[] includedTypes) : base(wcfClient, connectionData, eventParser, eventPublisher, originType, targetId)
        {
            notificationService = new NotificationService(eventParser, eventPublisher, targetId, includedTypes);
        }

        protected override async Task<bool> SubscribeInternal()
        {
            historyDump.UpdateHistoryDump("Subscribe");
            // A changed endpoint scheme means the existing host is released. Release failures are
            // only logged, so a new host is still created below.
            if (notificationService.IsClientSchemeChanged(connectionData.EndPoint))
            {
                try
                {
                    notificationService.NotificationHost_release();
                }
                catch (Exception ex)
                {
                    log.Verbose($"NotificationSubscriptionClient - SubscribeInternal, Error NotificationHost_release host:{connectionData.EndPoint} ", ex);
                }
            }

            notificationService.NotificationHost_CreateService(connectionData.EndPoint);

            // create notification listen address
            listenAddress = $"{notificationService.GetNotifyServiceBaseAddress(targetId, connectionData.EndPoint)}/{NotificationService.EventUriPrefix}";
            log.Info($"NotificationSubscriptionClient - Subscribe, Start listen for events on {listenAddress} for host:{connectionData.EndPoint.Host}");
            Subscribe sbscr = new Subscribe
            {
                InitialTerminationTime = _terminationTime,
                ConsumerReference = new EndpointReferenceType
                {
                    Address = new AttributedURIType
                    {
                        Value = listenAddress
                    }
                }
            };
            SubscribeResponse resp = await Subscribe(sbscr);
            if (resp == null)
                throw new Exception("NotificationSubscriptionClient - SubscribeInterrnal, Error invalid subscribe responce ");

            _ert = resp.SubscriptionReference;
            // Later Renew and Unsubscribe calls go to the address and reference parameters from
            // this response.
            wcfClient.InitializeSubscriptionManagerClient(new DeviceWCFClient.EventSubscribeData(_ert.Address.Value, _ert.ReferenceParameters));
            DateTime curTime = resp.CurrentTime;
            DateTime? terminationTime = resp.TerminationTime;
            // No renew delay can be computed without a termination time, so subscribe fails here
            // after the reference has already been stored.
            if (!terminationTime.HasValue)
                throw new Exception("NotificationSubscriptionClient - SubscribeInterrnal, Error TerminationTime is null ");

            // One-shot timer. For example, a termination 60 s after the device's current time
            // gives 30000 ms. Only RenewSubscriptionInternal re-arms it.
            renewTimer = new Timer(CalculateRenewTime(terminationTime.Value, curTime)) {AutoReset = false};
            renewTimer.Elapsed += RenewTimerElapsed;
            renewTimer.Start();
            LastSubscribeTime = DateTime.UtcNow;
            return true;
        }

        private void RenewTimerElapsed(object sender, ElapsedEventArgs e)
        {
            RenewSubscription().WaitForFinish();
        }

        protected override async Task RenewSubscriptionInternal()
        {
            // Once the client is flagged disposed, no renew is sent and the timer is not re-armed,
            // which ends the renew cycle.
            if(dispose == 1)
                return;

            historyDump.UpdateHistoryDump("RenewSubscription");
            Renew req = new Renew { TerminationTime = _terminationTime };
            RenewResponse resp = await Renew(req);
            DateTime curTime = resp.CurrentTime;
            DateTime? terminationTime = resp.TerminationTime;
            // If the device omits the termination time, the timer is not restarted and no further
            // renewal is scheduled.
            if (terminationTime.HasValue)
            {
                // Reschedules at half of the newly granted lifetime.
                renewTimer.Interval = CalculateRenewTime(terminationTime.Value, curTime);
                renewTimer?.Start();
            }
        }
        public override string ToString()
        {
            return "NotificationSubscription";
        }

        FilterType CreateFilter()
        {
            FilterType filter = new FilterType();
            XmlDocument doc = new XmlDocument();
            XmlElement expression = doc.CreateElement("wsnt", "TopicExpression", "http://docs.oasis-open.org/wsn/b-2");
            expression.SetAttribute("Dialect", "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet");
            expression.AppendChild(doc.CreateTextNode("tns1:VideoAnalytics"));
            filter.Any = new XmlElement[] { expression };
            return filter;
        }

        double CalculateRenewTime(DateTime terminationTime, DateTime curTime)
        {
            // Returns half the remaining lifetime in milliseconds, measured between two
            // device-supplied times, so clock skew between host and device does not matter. A
            // termination at or before the current time yields zero or less, which
            // System.Timers.Timer rejects with an ArgumentException.
            TimeSpan j = terminationTime - curTime;
            j = new TimeSpan(j.Ticks / 2);
            return j.TotalMilliseconds;
        }
        
        protected override async Task UnSubscribeInternal()
        {
            try
            {
                historyDump.UpdateHistoryDump("UnSubscribe");
                // The timer is disposed first so no renewal fires during teardown. The local host
                // is released before the device is told to unsubscribe.
                renewTimer?.Dispose();
                renewTimer = null;
                notificationService?.NotificationHost_release();
                log.Info($"NotificationSubscriptionClient - UnSubscribe, Stop listen for events on {listenAddress} for host:{connectionData.EndPoint.Host}");
                try
                {
                    // Unsubscribe is sent only when a reference exists. The finally block clears
                    // the reference either way, so a later call sends nothing.
                    if (_ert != null)
                    {
                        await Unsubscribe();
                        log.Info($"UnSubscribe {connectionData.EndPoint.Host} Success");
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionFactory.Create(ex, "UnSubscribe", connectionData.EndPoint.Host);
                }
            }
            catch (Exception ex)
            {
                throw ExceptionFactory.Create(ex, "UnSubscribe", connectionData.EndPoint.Host);
            }
            finally
            {
                _ert = null;
            }
        }

        /// <summary>
        /// Anonymous diagnostic snapshot combining listen address, host, notification-service
        /// timestamps and the history dump.
        /// </summary>
        public override object DumpStatus()
        {
            return new {
                Type = "Base Notification",
                Url = listenAddress,
                host = connectionData.EndPoint,
                LastNotifyRecive = notificationService.LastNotifyRecive, 
                LastSuccess = LastSubscribeTime, 
                lastEvent = notificationService.LastEvent, 
                LastState = historyDump.Dump()
            }; 
        }
        /// <summary>
        /// The finalizer queues Close on the thread pool without waiting; Close returns early if the client was already disposed.
        /// </summary>
        ~NotificationSubscriptionClient()
        {
            _ = Task.Run(() => Close());
        }
    }
}
