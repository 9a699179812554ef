using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace JALNOBEX.Common.Collections
{
    /// <summary>
    /// Unbounded FIFO queue whose readers wait asynchronously: DequeueAsync completes with the
    /// oldest item as soon as there is one.
    /// </summary>
    public class AsyncQueue<T>
    {
        private readonly ConcurrentQueue<T> items = new ConcurrentQueue<T>();
        private readonly SemaphoreSlim available = new SemaphoreSlim(0);

        public int Count
        {
            get { return items.Count; }
        }

        public void Enqueue(T item)
        {
            items.Enqueue(item);
            available.Release();
        }

        public async Task<T> DequeueAsync()
        {
            await available.WaitAsync().ConfigureAwait(false);
            T item;
            items.TryDequeue(out item);
            return item;
        }
    }
}
