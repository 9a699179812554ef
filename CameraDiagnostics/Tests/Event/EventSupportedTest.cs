/*
 * Optional test that checks the device produces an event-subscription-created system event after
 * subscribing to its events. StartTest subscribes OnEvent on the resolved pub-sub before
 * registering the device, so an early event is not missed. It then waits, with the timeout given
 * to TimeoutAfter, on a TaskCompletionSource that OnEvent completes. Afterwards it unregisters the
 * device and the handler whether or not the wait succeeded.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Event
{

    public class EventSupportedTest : ITest
    {

        public string Name { get { return "Event Supported"; } }

        public bool Succeeded { get; private set; }

        public bool Mandatory { get { return false; } }

        public string Error { get; private set; }

        private TaskCompletionSource<bool> taskCompletionSource;

        private SystemEventPubSub pubSub;

        /// <summary>
        /// Holds 0 until the first matching event flips it to 1, so the completion source is
        /// resolved at most once.
        /// </summary>
        private int locker;

        public async Task<bool> StartTest(Device device)
        {
            pubSub = TenantLocator.Resolve<SystemEventPubSub>();
            var id = Guid.NewGuid();
            pubSub.Subscribe(OnEvent);

            try
            {
                taskCompletionSource = new TaskCompletionSource<bool>();
                device.RegisterToEvents(EventModes.Subscribe);
                // If no matching event arrives before the timeout, the exception message from
                // TimeoutAfter is stored in Error.
                await taskCompletionSource.Task.TimeoutAfter(30000, "Wait for event");
                Succeeded = true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            device.UnregisterEvents();
            pubSub.Unsbscribe(OnEvent);
            return Succeeded;
        }


        private void OnEvent(SystemEvent sysEvent)
        {
            // Interlocked.Exchange returns the previous value, so only the first
            // EventSubscriptionCreated event sees 0 and calls SetResult. Later events see 1 and
            // are ignored, which avoids the exception that setting a result twice would raise.
            if (sysEvent.EventType == EventType.EventSubscriptionCreated && Interlocked.Exchange(ref locker, 1) == 0)
            {
                taskCompletionSource.SetResult(true);
            }
        }

        public string GetData()
        {
            return string.Empty;
        }
    }
}
