/*
 * Owns one event subscription client per device and chooses between push notifications and
 * pull-point polling. Initialize stores the channel, translator, publisher and mode, and must run
 * before Register. Register creates and subscribes a client once, guarded by workerOn. In the
 * auto-switch modes it also starts a one-shot timer that closes a client which has not succeeded
 * and subscribes with the other mechanism. Unregister resets workerOn, disposes that timer and
 * closes the client. EventMode is the requested mode; currentEventMode records which mechanism the
 * live client uses.
 */
using JALNOBEX.Common.Events;
using JALNOBEX.Configurations;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.Provider.ONVIF.Event;
using JALNOBEX.WCF.Common;
using Timer = System.Timers.Timer;

namespace JALNOBEX.Provider.ONVIF
{
    public class ONVIFEventProvider : IEventProvider
    {
        private Guid _deviceId;
        private EventModes currentEventMode;
        private EventClientBase _subscriptionClient;
        private ConnectionData _connectionData;
        private IEventPublisher eventPublisher;
        /// <summary>
        /// 0 when idle and 1 while registered. It changes only through Interlocked.CompareExchange,
        /// so concurrent Register or Unregister calls take effect once.
        /// </summary>
        private int workerOn = 0;
        private OriginType originType;
        private EventType[] includedTypes;
        private Timer firstEventTimer;
        private ISourceTranslator sourceTranslator;
        private DeviceWCFClient wcfClient;
        private ILogger _log = new NullLog();
        /// <summary>
        /// Allows the switch timer to be re-armed once. After the first switch it is false, so the
        /// mechanisms change at most twice.
        /// </summary>
        private bool trySwitchAgain = true;
        public ILogger log
        {
            private get => _log;
            set => _log = value;
        }

        public EventModes EventMode { get; private set; }

        public void Initialize(IConnectionChannel connectionChannel, Guid deviceId, ISourceTranslator sourceTranslator, ConnectionData connectionData, IEventPublisher eventPublisher, EventModes eventMode, EventType[] includedTypes)
        {
            if(deviceId==Guid.Empty)
                throw new Exception("ONVIFEventProvider.Initialize - Error device ID is 0");
            // The channel must be a DeviceWCFClient; any other implementation throws
            // InvalidCastException here.
            wcfClient = (DeviceWCFClient)connectionChannel;
            this.includedTypes = includedTypes;
            this.sourceTranslator = sourceTranslator;
            originType = sourceTranslator.TranslatorOrigin;
            this.eventPublisher = eventPublisher;
            _deviceId = deviceId;
            _connectionData = connectionData;
            // Both fields start as the requested mode. CreateSubscriptionClient then narrows
            // currentEventMode: AutoSwitch becomes Subscribe and AutoSwitchPull becomes PullPoint.
            currentEventMode = EventMode = eventMode;
        }

        private EventClientBase CreateSubscriptionClient(EventModes eventMode)
        {
            EventClientBase subscriptionClientInst = null;
            // Every client gets a new parser built on the shared source translator.
            var translator = new EventParser(sourceTranslator);
            switch (eventMode)
            {
                case EventModes.Subscribe:
                case EventModes.AutoSwitch:
                    // The logger is assigned by the initializer after the constructor runs, so it
                    // is unset inside the client's constructor.
                    subscriptionClientInst = new NotificationSubscriptionClient(wcfClient, _connectionData, translator, eventPublisher, originType, _deviceId, includedTypes) {log = log};
                    currentEventMode = EventModes.Subscribe;
                    break;
                case EventModes.PullPoint:
                case EventModes.AutoSwitchPull:
                    subscriptionClientInst = new PullPointSubscriptionClient(wcfClient, _connectionData, translator, eventPublisher, originType, _deviceId, includedTypes)
                    {log = log};
                    currentEventMode = EventModes.PullPoint;
                    break;
                default: throw new ArgumentException($"ONVIFEventProvider - CreateSubscriptionClient, Error unknown event type:{eventMode}");
            }
            return subscriptionClientInst;
        }

        public void Register()
        {
            // Only the caller that moves workerOn from 0 to 1 continues; repeated calls return
            // without creating a second client.
            if (0 != Interlocked.CompareExchange(ref workerOn, 1, 0))
                return;

            _subscriptionClient = CreateSubscriptionClient(EventMode);
            if (_subscriptionClient == null)
                return;

            _subscriptionClient.Subscribe();
            // The timer depends on EventMode, so a mode set through SetEventMode before Register
            // decides whether it starts.
            if (EventMode==EventModes.AutoSwitch || EventMode == EventModes.AutoSwitchPull)
            {
                int waitTime = Configuration.Get("Configuration/NVR/Timers/FirstEventWaitTime", 40);
                // The configured value is in seconds: the default 40 gives a 40000 ms one-shot
                // timer.
                firstEventTimer = new Timer(waitTime*1000);
                firstEventTimer.Elapsed += (sender, e) => OnSwitchTimerElapsed();
                firstEventTimer.AutoReset = false;
                firstEventTimer.Start();
            }
        }

        public object DumpStatus()
        {
            if(_subscriptionClient==null)
                return new { State = "No client"};
            return _subscriptionClient.DumpStatus();
        }

        public Task SetEventMode(EventModes mode)
        {
            // Only records the requested mode and does not replace the running client. The next
            // Register and the switch-timer check read it.
            log.Info($"ONVIFEventProvider - SetEventMode, Host:{_connectionData.EndPoint} old mode:{EventMode} new mode:{mode}");
            EventMode = mode;
            return Task.CompletedTask;
        }

        private void OnSwitchTimerElapsed()
        {
            // Nothing to do if auto-switch was turned off or the client succeeded. A missing
            // client counts as success.
            if((EventMode!=EventModes.AutoSwitchPull && EventMode!=EventModes.AutoSwitch) || (_subscriptionClient?.Succeed ?? true))
                return;

            // Re-arm for the new client only on the first switch, and only if the old client's
            // subscribe request completed. For example, a device that accepted the subscription
            // but produced nothing may be switched back once; one whose subscribe failed is not.
            var waitForFirstMessage = trySwitchAgain && _subscriptionClient.EventWasRecived;
            trySwitchAgain = false;
            log.Warn($"ONVIFEventProvider - SwitchMode, Switch event mode Host:{_connectionData.EndPoint}");
            try
            {
                // Close failures are only logged so the switch still proceeds.
                _subscriptionClient?.Close().WaitForFinish();
            }
            catch (Exception ex)
            {
                log.Error($"ONVIFEventProvider - SwitchMode, Faild to UnSubscribe, Host:{_connectionData.EndPoint} ex:{ex.Message}");
            }

            try
            {
                // currentEventMode names the mechanism of the client just closed, so the opposite
                // one is created.
                if (currentEventMode == EventModes.Subscribe)
                {
                    _subscriptionClient = CreateSubscriptionClient(EventModes.PullPoint);
                }
                else
                {
                    _subscriptionClient = CreateSubscriptionClient(EventModes.Subscribe);
                }
                
                _subscriptionClient.Subscribe();
                if(waitForFirstMessage)
                    firstEventTimer.Start();
            }
            catch (Exception ex)
            {
                log.Error($"ONVIFEventProvider - SwitchMode, Faild to Subscribe, Host:{_connectionData.EndPoint} ex:{ex.Message}");
            }
        }

        public async Task Unregister()
        {
            try
            {
                // Only the caller that moves workerOn from 1 to 0 continues; when not registered
                // it returns at once.
                if (0==Interlocked.CompareExchange(ref workerOn, 0, 1))
                    return;
                // Disposing the switch timer before closing the client stops further switch
                // attempts.
                firstEventTimer?.Dispose();
                if (_subscriptionClient != null)
                {
                    await _subscriptionClient.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not propagated, so Unregister completes normally.
                log.Error($"ONVIFEventProvider - Unregister, Error Host:{_connectionData.EndPoint} ex:{ex.Message}");
            }
        }
    }
}
