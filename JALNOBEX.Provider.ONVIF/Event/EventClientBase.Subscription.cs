/*
 * Keeps an event subscription to a device alive. Subscribe starts a single background loop that
 * calls SubscribeInternal every five seconds until it returns true or dispose is set, and
 * publishes connection state changes through NotifyState. If a renewal fails, RenewSubscription
 * falls back to Resubscribe, which unsubscribes, waits and calls Subscribe again. Close sets
 * dispose once and unsubscribes, and the retry loop stops at its next check of dispose.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Onvif.WCF;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.Provider.ONVIF.Event
{
    abstract partial class EventClientBase : ISubscriptionClient
    {
        private int inSubscribe;
        private const int RECONNECT_DELAY_IN_SECONDS = 5;
        /// <summary>
        /// The last published connection state. It is null until the first NotifyState, so the
        /// first call always publishes.
        /// </summary>
        private bool? currState;

        public void Subscribe()
        {
            // Only the caller that changes the flag from 0 to 1 starts the loop. The flag returns
            // to 0 only after the loop exits, so a Subscribe call made while the loop runs is
            // ignored.
            if (Interlocked.CompareExchange(ref inSubscribe, 1, 0) == 1)
            {
                return; // inside a  subscribe
            }

            string eventType = this is PullPointSubscriptionClient ? "PullPoint" : "BaseNotification";
            Task.Run(async () =>
            {
                while (dispose == 0)
                {
                    try
                    {
                        // NotifyState filters this call, so an event is published only on the
                        // first attempt or after a connected state.
                        NotifyState(false);
                        log.Info($"EventClientBase - Subscribe - {eventType} - try to subscribe {connectionData.EndPoint.Host}:{connectionData.EndPoint.Port}");
                        if (await SubscribeInternal())
                        {
                            NotifyState(true);
                            log.Info($"EventClientBase - Subscribe - {eventType} - subscribe success {connectionData.EndPoint.Host}:{connectionData.EndPoint.Port}");
                            break; // subscribe succeeded
                        }
                    }
                    catch (System.ServiceModel.Security.MessageSecurityException ms)
                    {
                        log.Warn($"EventClientBase - Subscribe - {eventType} - Device {connectionData.EndPoint} return security header, header will be removed ex:{ms.Message}");
                    }
                    catch (Exception ex)
                    {
                        var operationEx = OperationFaultException.Create($"EventClientBase - Subscribe - {eventType} -{connectionData.EndPoint.Host}:{connectionData.EndPoint.Port} failed.", ex);
                        // Device-not-responding errors are logged at Debug level because the loop
                        // keeps retrying. All other errors are logged at Error level.
                        log.Write(operationEx.ErrorCode == JALNOBEX.Common.Errors.ErrorCodes.DeviceNotResponding ? LogLevel.Debug : LogLevel.Error, operationEx.Message);
                    }
                    // This runs only after an attempt throws or returns false, since success
                    // breaks out first. 5 * 1000 gives 5000 ms between attempts.
                    await Task.Delay(RECONNECT_DELAY_IN_SECONDS * 1000);
                }

                Interlocked.Exchange(ref inSubscribe, 0);
            });
        }

        private async Task UnSubscribe()
        {
            log.Write(LogLevel.Trace, $"EventClientBase - {nameof(UnSubscribe)} - UnSubscribe for {connectionData.EndPoint.Host}:{connectionData.EndPoint.Port}");
            await UnSubscribeInternal();
        }

        protected async Task RenewSubscription()
        {
            if(dispose == 1)
            {
                return;
            }

            try
            {
                await RenewSubscriptionInternal();
            }
            catch(Exception ex)
            {
                log.Write(LogLevel.Error, $"EventClientBase - {nameof(RenewSubscription)}, Error to renew subscription to events {connectionData.EndPoint.Host}:{connectionData.EndPoint.Port} ex:{ex.Message}");
                // A failed renewal falls back to a full unsubscribe, delay and new Subscribe.
                await Resubscribe();
            }
        }

        protected async Task Resubscribe()
        {
            historyDump.UpdateHistoryDump(nameof(Resubscribe));
            // Errors from unsubscribing are swallowed so the resubscribe still goes ahead.
            try
            {
                await UnSubscribe();
            }
            catch (Exception) { }
            await Task.Delay(RECONNECT_DELAY_IN_SECONDS*1000);
            Subscribe();
        }

        public void NotifyState(bool isSuccess)
        {
            // The call is skipped after Close or when the state is unchanged, so repeated failures
            // publish Disconnected only once.
            if (dispose == 1 || (currState.HasValue && currState.Value == isSuccess))
            {
                return;
            }

            currState = isSuccess;
            // KeepLastState is true only for Disconnected events, and SourceType follows
            // originType.
            eventPublisher.Publish(new SystemEvent()
            {
                EventMode = EventMode.StateChange,
                EventType = EventType.ConnectionState,
                KeepLastState = isSuccess ? false : true,
                Operation = EventOperation.New,
                SourceType = originType == OriginType.ManagedEntity ? SourceType.ManagedEntity : SourceType.Entity,
                SourceId = targetId,
                EventState = isSuccess ? EventState.Connected : EventState.Disconnected,
                Time = DateTime.UtcNow,
                OriginType = OriginType.INTERNAL
            });
        }

        public async Task Close()
        {
            // Only the first Close proceeds; later calls return without unsubscribing again.
            if (Interlocked.CompareExchange(ref dispose, 1, 0) == 1)
            {
                return;
            }

            historyDump.UpdateHistoryDump(nameof(Close));

            await UnSubscribe();
        }
    }
}
