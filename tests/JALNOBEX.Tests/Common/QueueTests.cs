/*
 * Exercises the in-process queues of the common collections through their public calls: ordered
 * hand-off to one consumer and wake-up of a reader already waiting, the two full-queue policies,
 * closing and disposal, bulk reads with a timeout, publish-subscribe fan-out, a queue that keeps
 * one value per key, and the timed flush queue. Each test builds its own queue, so no state is
 * shared between tests. The asynchronous tests rely on a read made on an empty queue returning a
 * pending task that a later Add or Enqueue completes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Utilities;
using Xunit;

namespace JALNOBEX.Tests.Common
{
    public class QueueTests
    {
        [Fact]
        public async Task ProducerConsumerQueueGivesItemsInOrderAndWaitsForTheNext()
        {
            var queue = new AsyncProducerOneConsumer<int>(10);
            queue.Add(1);
            queue.Add(2);

            Assert.Equal(1, await queue.GetAsync());
            Assert.Equal(2, await queue.GetAsync());

            // The queue is empty here, so GetAsync must hand back a task that is still pending;
            // only the Add that follows completes it with 3.
            var waiting = queue.GetAsync();
            Assert.False(waiting.IsCompleted);
            queue.Add(3);
            Assert.Equal(3, await waiting);
        }

        [Fact]
        public async Task AFullQueueRefusesOrDropsTheOldestAsConfigured()
        {
            // With capacity 2 and the second argument false, a third Add is refused and returns
            // false, while Add with true as its second argument is taken beyond the capacity, so
            // the count is 3, holding 1, 2 and 4.
            var refusing = new AsyncProducerOneConsumer<int>(2, false);
            Assert.True(refusing.Add(1));
            Assert.True(refusing.Add(2));
            Assert.False(refusing.Add(3));
            Assert.True(refusing.Add(4, true));
            Assert.Equal(3, refusing.Count);

            // Under the default policy the full queue takes 3 by dropping its oldest item, so
            // after 1, 2, 3 the head is 2.
            var dropping = new AsyncProducerOneConsumer<int>(2);
            dropping.Add(1);
            dropping.Add(2);
            Assert.True(dropping.Add(3));
            Assert.Equal(2, await dropping.GetAsync());
        }

        [Fact]
        public async Task ClosingTheQueueEndsTheWaitingConsumer()
        {
            var queue = new AsyncProducerOneConsumer<int>(10);
            // The read starts before Close, so the test covers a consumer already waiting as well
            // as one that calls GetAsync after the close.
            var waiting = queue.GetAsync();

            queue.Close();

            await Assert.ThrowsAsync<ObjectDisposedException>(() => waiting);
            await Assert.ThrowsAsync<ObjectDisposedException>(() => queue.GetAsync());
        }

        [Fact]
        public async Task BulkQueueHandsOutAtMostTheBulkAndKeepsTheNewestWhenFull()
        {
            // Capacity 3 with items 1 to 5 keeps the newest three, 3, 4 and 5; each GetAsync
            // writes at most 2 items into the buffer and returns how many it wrote, so the reads
            // give 2, then 1, then 0 once the short timeout runs out on the empty queue.
            var queue = new AsyncProducerOneConsumerBulkItems<int>(maxQueueMessagesCount: 3);
            for (var i = 1; i <= 5; i++)
                queue.Add(i);

            var buffer = new int[2];
            Assert.Equal(2, await queue.GetAsync(buffer, 2, TimeSpan.FromSeconds(1)));
            Assert.Equal(new[] { 3, 4 }, buffer);
            Assert.Equal(1, await queue.GetAsync(buffer, 2, TimeSpan.FromSeconds(1)));
            Assert.Equal(5, buffer[0]);
            Assert.Equal(0, await queue.GetAsync(buffer, 2, TimeSpan.FromMilliseconds(50)));

            queue.Dispose();
            await Assert.ThrowsAsync<ObjectDisposedException>(() => queue.GetAsync(buffer, 2, TimeSpan.FromSeconds(1)));
        }

        [Fact]
        public async Task AsyncQueueReleasesReadersInOrder()
        {
            var queue = new AsyncQueue<string>();
            // The reader waits before any item exists; it must receive the first value enqueued,
            // and the second value stays queued for the next DequeueAsync.
            var first = queue.DequeueAsync();

            queue.Enqueue("a");
            queue.Enqueue("b");

            Assert.Equal("a", await first);
            Assert.Equal("b", await queue.DequeueAsync());
        }

        [Fact]
        public void PubSubDeliversToEverySubscriberUntilUnsubscribed()
        {
            var pubSub = new PubSub<int>();
            int a = 0, b = 0;
            Action<int> onA = i => a += i;
            pubSub.Subscribe(onA);
            // The throwing subscriber sits between the other two, so b reaching 5 shows SubmitItem
            // still reaches later subscribers and does not throw; a stops at 2 because onA is
            // removed before 3 is submitted.
            pubSub.Subscribe(i => { throw new InvalidOperationException(); });
            pubSub.Subscribe(i => b += i);

            pubSub.SubmitItem(2);
            pubSub.Unsbscribe(onA);
            pubSub.SubmitItem(3);

            Assert.Equal(2, a);
            Assert.Equal(5, b);
        }

        [Fact]
        public void SafeDictionaryQueueKeepsOneValuePerKeyInArrivalOrder()
        {
            var queue = new SafeDictionaryQueue<string, int>();
            queue.Push("x", 1);
            queue.Push("y", 2);
            // Pushing x again replaces its value with 3 but keeps its place ahead of y, so Size is
            // 2 and the pops give 3, then 2, then 0, the int default, once the queue is empty.
            queue.Push("x", 3);

            Assert.Equal(2, queue.Size);
            Assert.Equal(3, queue.tryPop());
            Assert.Equal(2, queue.tryPop());
            Assert.Equal(0, queue.tryPop());
        }

        [Fact]
        public async Task FlushQueueFlushesItemsThatCameWhileTheLastFlushWasStillRunning()
        {
            var queue = new FlushQueue<int>(100, TimeSpan.FromMilliseconds(100));
            var firstFlushRunning = new TaskCompletionSource<bool>();
            var releaseFirstFlush = new TaskCompletionSource<bool>();
            var secondFlush = new TaskCompletionSource<int[]>();
            // The handler tells the flushes apart by content: the batch holding 1 blocks until
            // released, and any later batch is recorded for the assertion.
            queue.OnFlush += async items =>
            {
                if (items.Contains(1))
                {
                    firstFlushRunning.SetResult(true);
                    await releaseFirstFlush.Task;
                }
                else
                {
                    secondFlush.TrySetResult(items.ToArray());
                }
            };

            queue.Enqueue(1);
            await firstFlushRunning.Task;
            // The timeout of the second item passes while the first flush still runs.
            queue.Enqueue(2);
            // The 300 ms wait is three times the 100 ms interval given at construction; after the
            // release the test allows two seconds for a batch holding only 2.
            await Task.Delay(300);
            releaseFirstFlush.SetResult(true);

            Assert.Same(secondFlush.Task, await Task.WhenAny(secondFlush.Task, Task.Delay(2000)));
            Assert.Equal(new[] { 2 }, secondFlush.Task.Result);
        }
    }
}
