/*
 * Publishes system events asynchronously: SubmitItem queues each event, and a loop started in the
 * constructor dequeues them one at a time and hands each to the base PubSub delivery in queue
 * order.
 */
using System.Threading.Tasks;
using JALNOBEX.Common.Collections;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Events
{
    public class SystemEventPubSub : PubSub<SystemEvent>
    {
        private readonly AsyncQueue<SystemEvent> eventsQueue = new AsyncQueue<SystemEvent>();

        public SystemEventPubSub()
        {
            Task.Run(() => MessagesWorker()).LogIfFault(LogLevel.Warn, nameof(SystemEventPubSub) + " - ctor");
        }


        public override void SubmitItem(SystemEvent item)
        {
            // SystemEvent is a struct, so stamping an unset time with UTC now changes only the
            // queued copy.
            if (item.Time == System.DateTime.MinValue)
                item.Time = System.DateTime.UtcNow;
            eventsQueue.Enqueue(item);
        }


        private async Task MessagesWorker()
        {
            while (true)
            {
                var item = await eventsQueue.DequeueAsync();
                base.SubmitItem(item);
            }
        }
    }
}
