using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace JALNOBEX.Utilities
{
    /// <summary>
    /// Runs queued items one at a time on a single background loop; at most one loop is active, and
    /// the lock in Dispatch keeps enqueue and the isActive flip atomic against the loop's exit
    /// check.
    /// </summary>
    public class AsyncConsumerQueue<T>
    {
        private readonly object locker = new object();
        private readonly Action<T> consumerAction;
        private readonly ConcurrentQueue<T> itemsQ;

        private volatile bool isActive;

        public AsyncConsumerQueue(Action<T> consumerAction, ConcurrentQueue<T> itemsQ = null)
        {
            this.consumerAction = consumerAction;
            this.itemsQ = itemsQ ?? new ConcurrentQueue<T>();
        }

        public void Dispatch(T item)
        {
            lock (locker)
            {
                this.itemsQ.Enqueue(item);
                if (this.isActive == false)
                {
                    this.isActive = true;
                    // Only the caller that flips isActive from false starts a loop; later
                    // dispatches just enqueue for the running loop to pick up.
                    this.Execute();
                }
            }
        }

        private void Execute()
        {
            SystemTask.FireAndForget(() =>
            {
                while (true)
                {
                    // pop queued item without locking
                    if (this.itemsQ.Count == 0)
                    {
                        // The loop may only stop under the same lock Dispatch takes, so an item
                        // enqueued between the first empty check and exit is not stranded.
                        lock (this.locker)
                        {
                            // consider following situation:
                            // - hasQ check pass (!isEmtpy)
                            // - then quickly- bg thread pops the items and runs-empty, ending loop
                            // - main threads pushes item, and starts new thread task!  
                            // to prevent above- double check item is there
                            if (this.itemsQ.Count == 0)
                            {
                                this.isActive = false;
                                break;
                            }
                        }
                    }
                    
                    // TryDequeue can still fail if another consumer shares a queue passed to the
                    // constructor; the loop then just re-checks.
                    if (this.itemsQ.TryDequeue(out var item))
                    {
                        try
                        { 
                            // A throwing consumer must not end the loop, or isActive would stay
                            // true and no later Dispatch would start a new one.
                            this.consumerAction(item);
                        }
                        catch
                        {
                            // swallow single item failure!
                        }
                    }
                }
                return Task.FromResult<Object>(null);

            });
        }
    }
}
